// Stand-in for the iTween asset: nothing animates here; ScaleFrom and ShakePosition end where the object already is, so they leave it as it is.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) { }
}
