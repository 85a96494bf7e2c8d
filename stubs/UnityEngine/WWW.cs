// Stand-in for Unity's UnityEngine.WWW: a real HTTP GET (HttpClient, also file:// urls) run in the
// background, so a coroutine can yield it; LoadFromCacheOrDownload keeps finished downloads by url and version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient Client = new HttpClient();
        static readonly Dictionary<(string, int), byte[]> Cache = new Dictionary<(string, int), byte[]>();
        static int cacheGeneration;

        static WWW()
        {
            Host.OnReset += () => { lock (Cache) { Cache.Clear(); cacheGeneration++; } };
        }

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        float progressValue;
        byte[] data = new byte[0];
        string errorText, textValue;
        AssetBundle bundle;

        readonly string url;
        public bool isDone => done;
        public float progress => done ? 1f : progressValue;
        public string error => done ? errorText : null;
        public override bool keepWaiting => !done;

        public string text
        {
            get
            {
                if (!done) return "";
                if (textValue == null)
                {
                    int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                    textValue = Encoding.UTF8.GetString(data, skip, data.Length - skip);
                }
                return textValue;
            }
        }

        // The downloaded bytes as a bundle (null while downloading or after an error).
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || errorText != null) return null;
                if (bundle == null)
                {
                    string name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
                    bundle = new AssetBundle(string.IsNullOrEmpty(name) ? url : name, data);
                }
                return bundle;
            }
        }

        public WWW(string url) : this(url, (Action<byte[]>)null) { }

        WWW(string url, byte[] cached) { this.url = url; Finish(cached, null); }

        WWW(string url, Action<byte[]> onSuccess)
        {
            this.url = url;
            if (string.IsNullOrEmpty(url)) { Finish(null, "Empty URL"); return; }
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ||
                (uri.Scheme != "http" && uri.Scheme != "https" && uri.Scheme != "file"))
            {
                Finish(null, "Invalid URL: " + url);
                return;
            }
            Task.Run(() => Download(uri, onSuccess));
        }

        async Task Download(Uri uri, Action<byte[]> onSuccess)
        {
            byte[] result = null;
            string message = null;
            try
            {
                if (uri.IsFile) result = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
                else
                {
                    using (HttpResponseMessage response = await Client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    using (Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token))
                    {
                        long? length = response.Content.Headers.ContentLength;
                        var body = new MemoryStream();
                        var buffer = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                        {
                            body.Write(buffer, 0, n);
                            if (length > 0) progressValue = Math.Min(0.99f, (float)body.Length / length.Value);
                        }
                        result = body.ToArray();
                        if (!response.IsSuccessStatusCode) message = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                message = e is OperationCanceledException ? "Aborted" : e.Message;
            }
            if (message == null) onSuccess?.Invoke(result); // cached before isDone turns true
            Finish(result, message);
        }

        void Finish(byte[] result, string message)
        {
            data = result ?? new byte[0];
            errorText = message;
            done = true;
        }

        /// <summary>
        /// Unity's LoadFromCacheOrDownload stores downloaded bundles in a cache on local storage
        /// that outlives the process, whereas this stub keeps the bytes only in the in-memory
        /// dictionary keyed by url and version, which is emptied whenever Host.OnReset fires.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            byte[] cached;
            int generation;
            lock (Cache)
            {
                Cache.TryGetValue((url, version), out cached);
                generation = cacheGeneration;
            }
            if (cached != null) return new WWW(url, cached);
            return new WWW(url, result =>
            {
                lock (Cache) { if (generation == cacheGeneration) Cache[(url, version)] = result; }
            });
        }

        public void Dispose()
        {
            if (!done) cancel.Cancel();
        }
    }
}
