// Stand-in for NGUI's containers (UIPanel, UIScrollView, UIGrid), bars (UIProgressBar, UISlider) and NGUITools: no layout, clipping or scrolling to compute.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    [field: SerializeField] public int depth { get; set; }
    [field: SerializeField] public Vector2 clipOffset { get; set; }
}

public class UIScrollView : MonoBehaviour
{
    // nothing is clipped or scrolled on a text screen
    public void ResetPosition() { }
    public void Scroll(float delta) { }
}

public class UIGrid : MonoBehaviour
{
    public void AddChild(Transform trans) { trans.parent = transform; }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar
{
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localScale = new Vector3(1, 1, 1);
        return go;
    }
}
