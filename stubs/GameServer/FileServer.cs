// Stand-in for the game's resource server: serves one folder over HTTP/1.1 on 127.0.0.1 with GET and HEAD, a single
// byte range per request (206 with Content-Range, 416 past the end), an ETag per file and If-Range. It counts the
// requests per path so that a test can see which files were fetched.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class FileServer : IDisposable
    {
        readonly int requestedPort;
        readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        readonly HashSet<TcpClient> clients = new HashSet<TcpClient>();
        TcpListener listener;

        // Port 0 takes a free port when started.
        public FileServer(string folder, int port = 0)
        {
            Folder = Path.GetFullPath(folder);
            requestedPort = port;
        }

        public string Folder { get; private set; }
        public int Port { get; private set; }

        // "http://127.0.0.1:<port>/"; a file's address is BaseUrl + its path under Folder.
        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        public void Start()
        {
            if (listener != null)
                return;
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(() => Accept(listener));
        }

        public void Stop()
        {
            if (listener == null)
                return;
            listener.Stop();
            listener = null;
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        // Requests of any method for a path as in the URL, without the leading slash ("pack/pack.pack").
        public int RequestCount(string path)
        {
            lock (counts)
            {
                int n;
                return counts.TryGetValue(path, out n) ? n : 0;
            }
        }

        public void ClearCounts()
        {
            lock (counts)
                counts.Clear();
        }

        async Task Accept(TcpListener from)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await from.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                _ = Serve(client);
            }
        }

        async Task Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    // Requests carry no body, so everything the reader buffers belongs to the next request line.
                    StreamReader reader = new StreamReader(stream, Encoding.Latin1, false, 4096, true);
                    while (await Handle(reader, stream))
                    {
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
            finally
            {
                lock (clients)
                    clients.Remove(client);
            }
        }

        // Reads and answers one request; false when the connection is to be closed.
        async Task<bool> Handle(StreamReader reader, Stream stream)
        {
            string line = await reader.ReadLineAsync();
            if (line == null)
                return false;
            if (line.Length == 0)
                return true;
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string header;
            while (!string.IsNullOrEmpty(header = await reader.ReadLineAsync()))
            {
                int colon = header.IndexOf(':');
                if (colon > 0)
                    headers[header.Substring(0, colon).Trim()] = header.Substring(colon + 1).Trim();
            }
            if (header == null)
                return false;

            string[] parts = line.Split(' ');
            // A proxied request names the whole address (absolute form); its path is the file's.
            Uri absolute;
            if (parts.Length == 3 && parts[1].StartsWith("http://") && Uri.TryCreate(parts[1], UriKind.Absolute, out absolute))
                parts[1] = absolute.PathAndQuery;
            if (parts.Length != 3 || !parts[1].StartsWith("/") || !parts[2].StartsWith("HTTP/1."))
            {
                await Answer(stream, 400, "Bad Request", null, false, false);
                return false;
            }
            string connection;
            headers.TryGetValue("Connection", out connection);
            bool keepAlive = parts[2] == "HTTP/1.1"
                ? !string.Equals(connection, "close", StringComparison.OrdinalIgnoreCase)
                : string.Equals(connection, "keep-alive", StringComparison.OrdinalIgnoreCase);
            string method = parts[0];
            bool head = method == "HEAD";
            string path = Uri.UnescapeDataString(parts[1].Split('?')[0].Substring(1));
            lock (counts)
                counts[path] = RequestCount(path) + 1;

            if (method != "GET" && !head)
            {
                await Answer(stream, 405, "Method Not Allowed", new List<string> { "Allow: GET, HEAD" }, false, false);
                return false;
            }
            string file = Resolve(path);
            if (file == null)
            {
                await Answer(stream, 404, "Not Found", null, head, keepAlive);
                return keepAlive;
            }

            FileInfo info = new FileInfo(file);
            long total = info.Length;
            string etag = "\"" + total.ToString("x") + "-" + info.LastWriteTimeUtc.Ticks.ToString("x") + "\"";
            List<string> fileHeaders = new List<string> { "Accept-Ranges: bytes", "ETag: " + etag };

            string range, ifRange;
            long first = 0, last = total - 1;
            bool partial = headers.TryGetValue("Range", out range)
                && !(headers.TryGetValue("If-Range", out ifRange) && ifRange != etag)
                && ParseRange(range, total, out first, out last);
            if (partial && first >= total)
            {
                fileHeaders.Add("Content-Range: bytes */" + total);
                await Answer(stream, 416, "Range Not Satisfiable", fileHeaders, head, keepAlive);
                return keepAlive;
            }
            if (partial)
                fileHeaders.Add("Content-Range: bytes " + first + "-" + last + "/" + total);
            long length = last - first + 1;
            fileHeaders.Add("Content-Type: application/octet-stream");
            fileHeaders.Add("Content-Length: " + length);
            await WriteHead(stream, partial ? 206 : 200, partial ? "Partial Content" : "OK", fileHeaders, keepAlive);
            if (!head)
            {
                using (FileStream source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    source.Position = first;
                    byte[] buffer = new byte[64 * 1024];
                    while (length > 0)
                    {
                        int read = await source.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, length));
                        if (read == 0)
                            return false;
                        await stream.WriteAsync(buffer, 0, read);
                        length -= read;
                    }
                }
            }
            return keepAlive;
        }

        // The file a request path names, or null when it is missing or outside the folder.
        string Resolve(string path)
        {
            string root = Folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full;
            try
            {
                full = Path.GetFullPath(Path.Combine(root, path));
            }
            catch (ArgumentException)
            {
                return null;
            }
            return full.StartsWith(root, StringComparison.Ordinal) && File.Exists(full) ? full : null;
        }

        // One range: "bytes=a-b", "bytes=a-" or "bytes=-n". False for anything else, which is ignored (the whole
        // file is sent). A first position at or past the end means the range cannot be satisfied.
        static bool ParseRange(string value, long total, out long first, out long last)
        {
            first = 0;
            last = total - 1;
            if (!value.StartsWith("bytes=", StringComparison.OrdinalIgnoreCase) || value.IndexOf(',') >= 0)
                return false;
            string[] ends = value.Substring(6).Split('-');
            if (ends.Length != 2)
                return false;
            string a = ends[0].Trim(), b = ends[1].Trim();
            long n;
            if (a.Length == 0)
            {
                if (!long.TryParse(b, NumberStyles.None, CultureInfo.InvariantCulture, out n))
                    return false;
                first = n == 0 ? total : Math.Max(0, total - n);
                return true;
            }
            if (!long.TryParse(a, NumberStyles.None, CultureInfo.InvariantCulture, out first))
                return false;
            if (b.Length > 0)
            {
                if (!long.TryParse(b, NumberStyles.None, CultureInfo.InvariantCulture, out n) || n < first)
                    return false;
                last = Math.Min(n, total - 1);
            }
            return true;
        }

        static async Task Answer(Stream stream, int status, string reason, List<string> headers, bool head, bool keepAlive)
        {
            byte[] body = Encoding.ASCII.GetBytes(status + " " + reason + "\n");
            List<string> all = headers ?? new List<string>();
            all.Add("Content-Type: text/plain");
            all.Add("Content-Length: " + body.Length);
            await WriteHead(stream, status, reason, all, keepAlive);
            if (!head)
                await stream.WriteAsync(body, 0, body.Length);
        }

        static async Task WriteHead(Stream stream, int status, string reason, List<string> headers, bool keepAlive)
        {
            StringBuilder text = new StringBuilder();
            text.Append("HTTP/1.1 ").Append(status).Append(' ').Append(reason).Append("\r\n");
            text.Append("Date: ").Append(DateTime.UtcNow.ToString("r")).Append("\r\n");
            foreach (string header in headers)
                text.Append(header).Append("\r\n");
            text.Append(keepAlive ? "Connection: keep-alive\r\n" : "Connection: close\r\n");
            text.Append("\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(text.ToString());
            await stream.WriteAsync(bytes, 0, bytes.Length);
        }
    }
}
