// Stand-in for the spine-unity components: nothing is drawn or animated; they hold what is set.
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public Spine.Skeleton skeleton = new Spine.Skeleton();
}

public class SkeletonAnimation : SkeletonRenderer
{
    public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);

    public event UpdateBonesDelegate UpdateComplete;

    public bool loop;
    public float timeScale = 1f;
    public Spine.AnimationState state = new Spine.AnimationState();

    [SerializeField] string _animationName;

    public string AnimationName
    {
        get { return _animationName; }
        set { _animationName = value; }
    }

    // As Spine does: a new animation state (its listeners dropped).
    public virtual void Reset()
    {
        state = new Spine.AnimationState();
    }

    public virtual void Update()
    {
        if (UpdateComplete != null) { UpdateComplete(this); }
    }
}
