// Stand-in for the Unity engine (not Unity's code): a web request that GETs a URL with HttpClient,
// and the scene-management namespace that the game's files name.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
    /// <summary>The scene manager: the game names its namespace and calls none of its members.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url); }

        /// <summary>Starts the request; the operation is done when the answer (or the error) has arrived.</summary>
        public AsyncOperation SendWebRequest()
        {
            var op = new AsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    downloadHandler.data = await client.GetByteArrayAsync(url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                op.isDone = true;
            });
            return op;
        }

        /// <summary>Releases the request; here the answer holds nothing beyond its bytes.</summary>
        public void Dispose() { }
    }
}
