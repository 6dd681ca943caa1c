// Stands in for the AirTable REST API (/v0/{base}/{table}) and its attachment host (/files/{name}), on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace AirTable
{
    public static class Program
    {
        // Address written into the data files; replaced by this server's own address when served.
        const string Placeholder = "http://127.0.0.1:8071";

        static string _address;
        static string _data;

        // Usage: AirTable [port] [dataFolder]; default port 8071, data folder ./data beside the program.
        public static async Task Main(string[] args)
        {
            int port = 8071;
            _data = Path.Combine(AppContext.BaseDirectory, "data");
            for (int i = 0; i < args.Length; i++)
            {
                if (int.TryParse(args[i], out var p)) port = p;
                else _data = args[i];
            }
            _data = Path.GetFullPath(_data);
            _address = $"http://127.0.0.1:{port}";

            var listener = new HttpListener();
            listener.Prefixes.Add(_address + "/");
            listener.Start();
            Console.WriteLine($"AirTable stand-in listening on {_address}/ (data: {_data})");

            while (true)
            {
                var context = await listener.GetContextAsync();
                _ = Task.Run(() => Handle(context));
            }
        }

        static void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var raw = context.Request.RawUrl ?? "/";
                var q = raw.IndexOf('?');
                var path = q < 0 ? raw : raw.Substring(0, q);
                var query = ParseQuery(q < 0 ? "" : raw.Substring(q + 1));
                var segments = path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();

                // Unlike AirTable, this stub does not check the Authorization header. It returns
                // every matching record in one response, with no pageSize or offset paging.
                if (segments.Length == 3 && segments[0] == "v0")
                    Send(response, 200, "application/json", Encoding.UTF8.GetBytes(ListRecords(segments[2], query)));
                else if (segments.Length == 2 && segments[0] == "files" && FileBytes(segments[1]) is byte[] bytes)
                    Send(response, 200, segments[1].EndsWith(".zip") ? "application/zip" : "application/octet-stream", bytes);
                else
                    Send(response, 404, "application/json", Encoding.UTF8.GetBytes("{\"error\":\"NOT_FOUND\"}"));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Send(response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch { }
            }
        }

        static void Send(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        static List<KeyValuePair<string, string>> ParseQuery(string query)
        {
            return query.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Split('=', 2))
                .Select(kv => new KeyValuePair<string, string>(WebUtility.UrlDecode(kv[0]), kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : ""))
                .ToList();
        }

        // data/files/<name>; database files get the placeholder address replaced by this server's.
        static byte[] FileBytes(string name)
        {
            if (name.Contains('/') || name.Contains('\\') || name.Contains("..")) return null;
            var file = Path.Combine(_data, "files", name);
            if (!File.Exists(file)) return null;
            if (!name.EndsWith(".realm")) return File.ReadAllBytes(file);
            return Encoding.UTF8.GetBytes(File.ReadAllText(file, Encoding.UTF8).Replace(Placeholder, _address));
        }

        // data/<table>.json: { "attachmentFields": [...], "records": [ { "id", "createdTime", "fields" } ] }
        static string ListRecords(string table, List<KeyValuePair<string, string>> query)
        {
            var file = Path.Combine(_data, table + ".json");
            // An unknown table gives an empty record list here, where AirTable answers with an
            // error.
            if (table.Contains('/') || table.Contains("..") || !File.Exists(file))
                return "{\"records\":[]}";

            var root = JsonNode.Parse(File.ReadAllText(file, Encoding.UTF8));
            var attachments = (root["attachmentFields"] as JsonArray)?.Select(n => (string)n).ToList() ?? new List<string>();
            var formula = query.FirstOrDefault(kv => kv.Key == "filterByFormula").Value;
            var fields = query.Where(kv => kv.Key == "fields[]").Select(kv => kv.Value).ToList();

            var records = new JsonArray();
            foreach (var record in root["records"].AsArray())
            {
                var source = record["fields"].AsObject();
                if (!Matches(formula, source))
                    continue;
                var outFields = new JsonObject();
                foreach (var field in source)
                {
                    if (fields.Count > 0 && !fields.Contains(field.Key))
                        continue;
                    outFields[field.Key] = attachments.Contains(field.Key) ? Attachments(field.Value) : Rewrite(field.Value);
                }
                records.Add(new JsonObject { ["id"] = (string)record["id"], ["createdTime"] = (string)record["createdTime"], ["fields"] = outFields });
            }
            return new JsonObject { ["records"] = records }.ToJsonString();
        }

        static JsonNode Attachments(JsonNode names)
        {
            var list = new JsonArray();
            foreach (var name in names.AsArray().Select(n => (string)n))
                list.Add(new JsonObject { ["url"] = $"{_address}/files/{Uri.EscapeDataString(name)}", ["filename"] = name, ["size"] = FileBytes(name)?.Length ?? 0 });
            return list;
        }

        static JsonNode Rewrite(JsonNode value)
        {
            if (value is JsonValue v && v.TryGetValue<string>(out var s))
                return JsonValue.Create(s.Replace(Placeholder, _address));
            return value.DeepClone();
        }

        // The app's formula: (OR(FIND("X", Field) > 0, ...)); FIND is case-sensitive, a list field is read as "a, b".
        static bool Matches(string formula, JsonObject fields)
        {
            if (string.IsNullOrWhiteSpace(formula))
                return true;
            // Only FIND(...) > 0 tests are read, and any single match keeps a record, whatever
            // AND, OR or other functions surround them; AirTable evaluates the whole formula.
            var tests = Regex.Matches(formula, @"FIND\(\s*""([^""]*)""\s*,\s*\{?([^,(){}]+?)\}?\s*\)\s*>\s*0")
                .Select(m => Text(fields[m.Groups[2].Value.Trim()]).Contains(m.Groups[1].Value, StringComparison.Ordinal))
                .ToList();
            if (tests.Count == 0)
                return true;
            return tests.Any(t => t);
        }

        static string Text(JsonNode node)
        {
            if (node == null) return "";
            if (node is JsonArray array) return string.Join(", ", array.Select(Text));
            return node is JsonValue v && v.TryGetValue<string>(out var s) ? s : node.ToJsonString();
        }
    }
}
