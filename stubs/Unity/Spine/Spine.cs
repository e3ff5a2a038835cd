// Stand-in for the spine-csharp runtime: nothing is drawn or animated; the objects hold what is set. A skeleton without data has no bones.
namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        /// <summary>
        /// Nothing here raises Complete.
        /// </summary>
        public event CompleteDelegate Complete;
    }

    public class Skeleton
    {
        public Bone FindBone(string boneName) { return null; }
    }

    public class Bone
    {
        public Bone parent { get; }
        public float X { get; set; }
        public float Y { get; set; }
        public float scaleX { get; set; } = 1f;
        public float scaleY { get; set; } = 1f;
    }
}
