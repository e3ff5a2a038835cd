// Stand-in for Unity's built-in components the game touches; nothing renders here, so they only keep their values.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [field: SerializeField] public float orthographicSize { get; set; }

        /// <summary>The first enabled camera of the active scene.</summary>
        public static Camera main
        {
            get
            {
                // No MainCamera tag check, unlike Unity: any enabled camera counts.
                foreach (Behaviour b in Engine.s_Live)
                    if (b is Camera && b.m_On) return (Camera)b;
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }

        /// <summary>A sprite renderer's sprite size; nothing else has a size here.</summary>
        public Bounds bounds
        {
            // Local sprite bounds; Unity gives world bounds.
            get { SpriteRenderer s = this as SpriteRenderer; return s != null && s.sprite != null ? s.sprite.bounds : new Bounds(); }
        }

        /// <summary>No camera draws here: everything counts as seen.</summary>
        public bool IsVisibleFrom(Camera camera) { return true; }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 offset { get; set; }
        [field: SerializeField] public Vector2 size { get; set; }
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }
}
