// Stand-in for UnityEngine.WWW without a network: a request is done at once; a file:// or local file is read,
// anything else fails with an error. The texture is a blank one, as art is not shipped.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            string path = url != null && url.StartsWith("file://") ? url.Substring(7) : url;
            if (!string.IsNullOrEmpty(path) && File.Exists(path)) bytes = File.ReadAllBytes(path);
            if (bytes == null) error = "Cannot connect to destination host";
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public Texture2D texture { get { return new Texture2D(8, 8); } }

        public void Dispose() { }
    }
}
