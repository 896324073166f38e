// Stand-in for Unity's renderers: they hold their materials and sprites and draw nothing. As in Unity, the first
// read of material gives the renderer its own copy of the shared material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool ownMaterial;

        public Material material
        {
            get
            {
                if (!ownMaterial && m_Material != null)
                {
                    m_Material = new Material(m_Material);
                    ownMaterial = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                ownMaterial = true;
            }
        }

        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    // Nothing is drawn.
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class RectTransformUtility
    {
        // Where the ray through the screen point (from the camera's fixed projection, along +z) meets the plane of
        // the rectangle; false when it runs parallel to the plane.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 origin = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f)) : new Vector3(screenPoint.x, screenPoint.y, 0f);
            Vector3 dir = Vector3.forward, normal = rect.rotation * Vector3.forward;
            float along = Vector3.Dot(dir, normal);
            worldPoint = Vector3.zero;
            if (Mathf.Abs(along) < 1e-6f) return false;
            worldPoint = origin + dir * (Vector3.Dot(rect.position - origin, normal) / along);
            return true;
        }
    }
}
