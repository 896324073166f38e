// Stand-ins for Unity's asset classes. Art is not shipped: Resources gives a blank object of the asked type,
// named after its placeholder file. TextAsset holds the text and bytes of its file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 64;
        public virtual int height { get; set; } = 64;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();
        /// <summary>
        /// Colours set here by name are kept apart from color, so SetColor("_Color", c) leaves
        /// color unchanged, unlike Unity.
        /// </summary>
        public void SetColor(string name, Color value) { colors[name] = value; }
    }
}
