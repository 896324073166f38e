// Stand-in for UnityEngine.Rect: a 2D rectangle by corner position and size.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        float rx, ry, rw, rh;

        public Rect(float x, float y, float width, float height) { rx = x; ry = y; rw = width; rh = height; }

        public float x { get { return rx; } set { rx = value; } }
        public float y { get { return ry; } set { ry = value; } }
        public float width { get { return rw; } set { rw = value; } }
        public float height { get { return rh; } set { rh = value; } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", rx, ry, rw, rh);
        }
    }
}
