// Stand-in for the Unity engine's WWW and WWWForm over real HTTP. The WWW_SERVER setting
// (e.g. http://127.0.0.1:8080) replaces the scheme and host of every requested URL, so the game
// reaches the community server stand-in on this machine; unset, the game's own hosts are asked.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        byte[] bytesData;
        public string url { get; }
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;
        internal bool WaitDone() => task.Wait(TimeSpan.FromSeconds(15));
        public string text { get { task.Wait(); return bytesData == null ? "" : System.Text.Encoding.UTF8.GetString(bytesData); } }
        public Texture2D texture { get { task.Wait(); var t = new Texture2D(1, 1); t.LoadImage(bytesData); return t; } }

        public static string Redirect(string url)
        {
            var server = Environment.GetEnvironmentVariable("WWW_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            var u = new Uri(url);
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = Redirect(url);
            task = Run(form);
        }

        async Task Run(WWWForm form)
        {
            try
            {
                var response = form == null ? await client.GetAsync(url)
                                            : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                bytesData = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e) { error = e.GetBaseException().Message; if (string.IsNullOrEmpty(error)) error = "request failed"; }
        }
    }
}
