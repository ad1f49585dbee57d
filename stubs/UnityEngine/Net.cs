// Stand-in for Unity's networking: WWW, WWWForm and UnityWebRequest send real HTTP requests; GAME_SERVER redirects every host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        /// <summary>
        /// The encoding is dropped. The form is always sent through FormUrlEncodedContent, which
        /// writes the field as UTF-8, while Unity encodes the field with the Encoding it is given.
        /// </summary>
        public void AddField(string name, string value, Encoding e) { AddField(name, value); }
        public void AddField(string name, int i) { AddField(name, i.ToString()); }
    }

    /// <summary>One request, sent when made: the host part of an http(s) URL is replaced by GAME_SERVER; other URLs are files.</summary>
    internal sealed class Http
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] bytes = new byte[0];
        public string error;
        public long code;

        public static string Redirect(string url)
        {
            var server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server) || !(url.StartsWith("http://") || url.StartsWith("https://"))) return url;
            var rest = url.Substring(url.IndexOf("//") + 2);
            var slash = rest.IndexOf('/');
            return server.TrimEnd('/') + (slash < 0 ? "/" : rest.Substring(slash));
        }

        public Http(string url, string method, HttpContent content, Dictionary<string, string> headers)
        {
            if (!(url.StartsWith("http://") || url.StartsWith("https://")))
            {
                var path = url.StartsWith("file://") ? url.Substring(7) : url;
                if (File.Exists(path)) { bytes = File.ReadAllBytes(path); code = 200; }
                else error = "Couldn't open file " + path;
                return;
            }
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), Redirect(url)) { Content = content };
                if (headers != null)
                    foreach (var h in headers) if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && content != null) content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (var response = client.SendAsync(message).Result)
                {
                    code = (long)response.StatusCode;
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) error = code + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = "Cannot connect to destination host (" + (e.GetBaseException().Message) + ")";
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Http http;
        /// <summary>
        /// The request runs to completion inside the constructor and blocks the caller, which is
        /// why isDone is always true. Unity's WWW sends in the background, and its isDone stays
        /// false until the answer arrives.
        /// </summary>
        public WWW(string url) { http = new Http(url, "GET", null, null); }
        public WWW(string url, WWWForm form)
        {
            http = new Http(url, "POST", new FormUrlEncodedContent(form.fields), null);
        }
        public bool isDone { get { return true; } }
        public string error { get { return http.error; } }
        public byte[] bytes { get { return http.bytes; } }
        public string text { get { return Encoding.UTF8.GetString(http.bytes); } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes_value = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes_value); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Http http;
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url, "GET"); }
        public string url { get; set; }
        public string method { get; set; }
        /// <summary>
        /// Stored but never read, so HttpClient's own redirect rules apply instead of this limit.
        /// </summary>
        public int redirectLimit { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public bool isDone { get { return http != null; } }
        public bool isNetworkError { get { return http != null && http.code == 0; } }
        public string error { get { return http == null ? null : http.error; } }
        public long responseCode { get { return http == null ? 0 : http.code; } }
        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            http = new Http(url, method, null, headers);
            downloadHandler.bytes_value = http.bytes;
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
        public void Dispose() { }
    }
}
