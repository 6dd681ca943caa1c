// Stand-in for Plugin.DownloadManager (Xam.Plugins.DownloadManager): downloads each file over HTTP on a background task
// to PathNameForDownloadedFile(file), reporting Status and byte counts through PropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Plugin.DownloadManager.Abstractions;

namespace Plugin.DownloadManager
{
    public static class CrossDownloadManager
    {
        static readonly Lazy<IDownloadManager> current = new Lazy<IDownloadManager>(() => new DownloadManagerImplementation());

        public static IDownloadManager Current => current.Value;

        /// <summary>Where each file is saved; the app's MainApplication sets it. Unset: the temp folder.</summary>
        public static Func<IDownloadFile, string> PathNameForDownloadedFile { get; set; }
    }

    public class DownloadFile : IDownloadFile
    {
        DownloadFileStatus status = DownloadFileStatus.INITIALIZED;
        float totalBytesExpected, totalBytesWritten;

        internal CancellationTokenSource Cancel = new CancellationTokenSource();

        public DownloadFile(string url) { Url = url; }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Url { get; }

        public DownloadFileStatus Status
        {
            get => status;
            internal set { if (status != value) { status = value; Raise(nameof(Status)); } }
        }

        public float TotalBytesExpected
        {
            get => totalBytesExpected;
            internal set { if (totalBytesExpected != value) { totalBytesExpected = value; Raise(nameof(TotalBytesExpected)); } }
        }

        public float TotalBytesWritten
        {
            get => totalBytesWritten;
            internal set { if (totalBytesWritten != value) { totalBytesWritten = value; Raise(nameof(TotalBytesWritten)); } }
        }

        void Raise(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public class DownloadManagerImplementation : IDownloadManager
    {
        // Like the phone's download service, which is polled: a file's states are reported at least this far apart,
        // so a listener that reads Status a moment after a RUNNING change does not already see the final state.
        static readonly TimeSpan StatusSpacing = TimeSpan.FromMilliseconds(500);
        static readonly HttpClient http = new HttpClient();

        readonly List<DownloadFile> running = new List<DownloadFile>();

        public IDownloadFile CreateDownloadFile(string url) => new DownloadFile(url);

        /// <summary>
        /// mobileNetworkAllowed is ignored here; the plugin on Android limits the download to Wi-Fi
        /// when it is false.
        /// </summary>
        public void Start(IDownloadFile file, bool mobileNetworkAllowed = true)
        {
            var f = (DownloadFile)file;
            lock (running) running.Add(f);
            f.Status = DownloadFileStatus.PENDING;
            // The file is fetched in this process with HttpClient, whereas the plugin on Android
            // hands it to the system's download service, which keeps running outside the app.
            Task.Run(() => Run(f));
        }

        public void AbortAll()
        {
            List<DownloadFile> files;
            lock (running) { files = new List<DownloadFile>(running); running.Clear(); }
            foreach (var f in files)
                f.Cancel.Cancel();
        }

        async Task Run(DownloadFile f)
        {
            var token = f.Cancel.Token;
            var path = CrossDownloadManager.PathNameForDownloadedFile?.Invoke(f)
                       ?? Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(f.Url).LocalPath));
            var clock = Stopwatch.StartNew();
            var created = false;
            try
            {
                f.Status = DownloadFileStatus.RUNNING;
                using (var response = await http.GetAsync(f.Url, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    response.EnsureSuccessStatusCode();
                    f.TotalBytesExpected = response.Content.Headers.ContentLength ?? 0;
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                    using (var input = await response.Content.ReadAsStreamAsync(token))
                    using (var output = File.Create(path))
                    {
                        created = true;
                        var buffer = new byte[81920];
                        long written = 0;
                        int n;
                        while ((n = await input.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, n, token);
                            written += n;
                            f.TotalBytesWritten = written;
                        }
                    }
                }
                var wait = StatusSpacing - clock.Elapsed;
                if (wait > TimeSpan.Zero)
                    await Task.Delay(wait, token);
                token.ThrowIfCancellationRequested();
                Finish(f, DownloadFileStatus.COMPLETED);
            }
            catch (Exception)
            {
                // A cancelled or failed file leaves no partial file behind.
                if (created)
                {
                    try { File.Delete(path); } catch (Exception) { }
                }
                Finish(f, token.IsCancellationRequested ? DownloadFileStatus.CANCELED : DownloadFileStatus.FAILED);
            }
        }

        void Finish(DownloadFile f, DownloadFileStatus status)
        {
            lock (running) running.Remove(f);
            f.Status = status;
        }
    }
}
