// Stand-in for the Unity engine's WWW download class: file:// URLs are read from disk and loopback
// http(s) URLs (127.0.0.1, localhost) are fetched at once; any other host fails as an offline phone
// would ("Cannot resolve destination host"). Done as soon as it is made.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly byte[] data;

        public WWW(string url)
        {
            try
            {
                data = Fetch(url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; private set; }
        public string text => data == null ? "" : Encoding.UTF8.GetString(data).TrimStart('\uFEFF');

        // Its size comes from the PNG it got; anything else gives Unity's 8x8 "?" texture.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(data);
                return t;
            }
        }

        public void Dispose() { }

        byte[] Fetch(string url)
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring(7));
                path = path.Length >= 3 && path[0] == '/' && path[2] == ':' ? path.Substring(1) : path.StartsWith("/") ? "/" + path.TrimStart('/') : path;
                // A relative path is read from the program's folder.
                if (!Path.IsPathRooted(path)) path = Path.Combine(AppContext.BaseDirectory, path);
                if (File.Exists(path)) return File.ReadAllBytes(path);
                error = "Couldn't open file " + path;
                return null;
            }
            if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                error = "Unsupported URL";
                return null;
            }
            if (!uri.IsLoopback)
            {
                error = "Cannot resolve destination host";
                return null;
            }
            try
            {
                using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
            catch (HttpRequestException)
            {
                error = "Cannot connect to destination host";
                return null;
            }
        }
    }
}
