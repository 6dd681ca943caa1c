using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnimalsOfCostaRica.Tests
{
    /// <summary>
    /// One start of the app on the stand-in phone (the example program, as a user runs it), driven
    /// through its commands. Each start is its own process; the phone's storage is kept in Root, so
    /// a second start on the same Root is a restart of the app.
    /// </summary>
    public sealed class PhoneRun : IDisposable
    {
        const string Separator = "──────";
        readonly Process _process;
        readonly StringBuilder _output = new StringBuilder();
        DateTime _lastOutput = DateTime.UtcNow;

        public string Root { get; }
        public string Screen { get; private set; } = "";

        public PhoneRun(string root = null, string airTable = null, params string[] options) : this(Program("Example.dll"), root, airTable, options) { }

        /// <summary>Starts the app through the tests' own start, with the store holding these purchases (comma-separated product ids).</summary>
        public static PhoneRun WithPurchases(string purchases, string root, string airTable, params string[] options) =>
            new PhoneRun(Program("TestStart.dll") + " " + purchases, root, airTable, options);

        /// <summary>A program built beside the tests, quoted for the dotnet command line.</summary>
        internal static string Program(string dll) => $"\"{Path.Combine(AppContext.BaseDirectory, dll)}\"";

        /// <summary>start: the program and the arguments that come before the phone's own.</summary>
        PhoneRun(string start, string root, string airTable, string[] options)
        {
            Root = root ?? NewRoot();
            var args = $"{start} --data \"{Root}\" "
                // No run reaches the real AirTable host: by default the app asks this machine.
                + $"--airtable {airTable ?? "http://127.0.0.1:8071"} " + string.Join(" ", options);
            _process = Process.Start(new ProcessStartInfo("dotnet", args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            });
            _process.OutputDataReceived += (s, e) => { lock (_output) { _output.AppendLine(e.Data); _lastOutput = DateTime.UtcNow; } };
            _process.ErrorDataReceived += (s, e) => { };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            NextScreen(0);
        }

        public static string NewRoot() => Path.Combine(Path.GetTempPath(), "aocr-tests", Guid.NewGuid().ToString("N"));

        /// <summary>Sends one command and returns the screen drawn after it.</summary>
        public string Do(string command)
        {
            int screens = Count();
            _process.StandardInput.WriteLine(command);
            _process.StandardInput.Flush();
            return NextScreen(screens);
        }

        /// <summary>Taps the first numbered element whose line contains the text.</summary>
        public string Tap(string text) => Do("tap " + Number(text));

        public string Type(string text, string value) => Do($"type {Number(text)} {value}");

        /// <summary>Redraws until the screen contains the text (or the time is up).</summary>
        public bool WaitFor(string text, int seconds = 20) => Until(text, seconds).Contains(text);

        /// <summary>The screens drawn until one shows the text (or the time is up), joined.</summary>
        public string Until(string text, int seconds = 20)
        {
            var seen = Screen;
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!seen.Contains(text) && DateTime.UtcNow < end)
                seen += Do("wait");
            return seen;
        }

        public int Number(string text)
        {
            var line = Screen.Split('\n').FirstOrDefault(l => Regex.IsMatch(l, @"^\s*\[\d+\]") && l.Contains(text))
                ?? throw new Xunit.Sdk.XunitException($"\"{text}\" is not on the screen:\n{Screen}");
            return int.Parse(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value);
        }

        /// <summary>A value the app keeps in its preferences.</summary>
        public JToken Preference(string key)
        {
            var file = Directory.GetFiles(Root, "preferences.json", SearchOption.AllDirectories).Single();
            return JObject.Parse(File.ReadAllText(file))[key];
        }

        /// <summary>The app's installed database, as the Realm stand-in stores it.</summary>
        public JObject Database() =>
            JObject.Parse(File.ReadAllText(Directory.GetFiles(Root, "default.realm", SearchOption.AllDirectories).Single()));

        int Count()
        {
            lock (_output) return Regex.Matches(_output.ToString(), Separator).Count;
        }

        string NextScreen(int screens)
        {
            var end = DateTime.UtcNow.AddSeconds(60);
            while (DateTime.UtcNow < end)
            {
                lock (_output)
                {
                    var text = _output.ToString();
                    int at = text.LastIndexOf(Separator, StringComparison.Ordinal);
                    if (Regex.Matches(text, Separator).Count > screens && DateTime.UtcNow - _lastOutput > TimeSpan.FromMilliseconds(300))
                        return Screen = text.Substring(at);
                }
                if (_process.HasExited) throw new Xunit.Sdk.XunitException("the app stopped:\n" + _output);
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("no screen came:\n" + _output);
        }

        public void Dispose()
        {
            try
            {
                _process.StandardInput.WriteLine("quit");
                if (!_process.WaitForExit(5000)) _process.Kill(true);
            }
            catch (Exception) { }
            _process.Dispose();
        }
    }

    /// <summary>The AirTable stand-in on 127.0.0.1; the shipped database's files point at port 8071.</summary>
    public sealed class AirTableServer : IDisposable
    {
        readonly Process _process;

        public string Address { get; }

        public AirTableServer(int port = 8071, string data = null)
        {
            Address = "http://127.0.0.1:" + port;
            _process = Process.Start(new ProcessStartInfo("dotnet", $"{PhoneRun.Program("AirTable.dll")} {port} \"{data ?? Path.Combine(AppContext.BaseDirectory, "data")}\"")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            var line = _process.StandardOutput.ReadLine();
            Assert.Contains("listening", line);
        }

        public void Dispose()
        {
            _process.Kill(true);
            _process.WaitForExit();
            _process.Dispose();
        }
    }
}
