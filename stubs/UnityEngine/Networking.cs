// Stand-in for UnityEngine.Networking's UnityWebRequest: a real HTTP GET through HttpClient that a
// coroutine can yield on.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone => task.IsCompleted;
    }

    public class UnityWebRequest
    {
        readonly Uri uri;
        public int timeout;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(Uri uri) { this.uri = uri; }

        public static UnityWebRequest Get(Uri uri) => new UnityWebRequest(uri);
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(new Uri(uri));

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Send() };

        async Task Send()
        {
            using (HttpClient client = new HttpClient())
            {
                // With a timeout of 0, HttpClient's own 100-second limit still applies. In Unity,
                // 0 means no limit.
                if (timeout > 0) client.Timeout = TimeSpan.FromSeconds(timeout);
                try
                {
                    HttpResponseMessage response = await client.GetAsync(uri);
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    isHttpError = !response.IsSuccessStatusCode;
                    if (isHttpError) error = "HTTP/1.1 " + (int)response.StatusCode;
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
            }
        }
    }
}
