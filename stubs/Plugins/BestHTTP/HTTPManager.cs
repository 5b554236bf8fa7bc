// Stand-in for BestHTTP: HTTPManager, the shared HTTP client and the limit on concurrent connections per server.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace BestHTTP
{
    public static class HTTPManager
    {
        static readonly Dictionary<string, KeyValuePair<int, SemaphoreSlim>> servers = new Dictionary<string, KeyValuePair<int, SemaphoreSlim>>();

        internal static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler
        {
            ConnectTimeout = TimeSpan.FromSeconds(20),
            AutomaticDecompression = DecompressionMethods.None,
            UseCookies = false
        })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        // Read when a request is sent; requests already sent keep the limit they were sent under.
        public static int MaxConnectionPerServer { get; set; } = 4;

        internal static SemaphoreSlim SlotsFor(Uri uri)
        {
            string server = uri.Scheme + "://" + uri.Authority;
            int limit = Math.Max(1, MaxConnectionPerServer);
            lock (servers)
            {
                KeyValuePair<int, SemaphoreSlim> entry;
                if (!servers.TryGetValue(server, out entry) || entry.Key != limit)
                {
                    entry = new KeyValuePair<int, SemaphoreSlim>(limit, new SemaphoreSlim(limit));
                    servers[server] = entry;
                }
                return entry.Value;
            }
        }
    }
}
