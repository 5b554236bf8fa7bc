// Stand-in for BestHTTP: HTTPRequest, a GET or HEAD sent with System.Net.Http on a worker task. Progress, the final
// State and Response, and the finished callback are applied on the main thread, in the engine's frame loop. The
// request is an IEnumerator that ends once it has finished, so a coroutine can wait for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        /// <summary>
        /// Only GET and HEAD exist in this stub; BestHTTP's HTTPMethods also has Post, Put, Delete
        /// and other verbs.
        /// </summary>
        Get,
        Head
    }

    // Every state before Finished is in progress; every state after it is a failure.
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest request, HTTPResponse response);

    public delegate void OnDownloadProgressDelegate(HTTPRequest request, int downloaded, int length);

    public class HTTPRequest : IEnumerator
    {
        /// <summary>
        /// This timeout is fixed for every request in this stub and starts once a connection slot
        /// is taken; BestHTTP has a settable Timeout property on each request, which defaults to 60
        /// seconds.
        /// </summary>
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        readonly OnRequestFinishedDelegate callback;
        readonly bool keepAlive;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        readonly object progressLock = new object();
        int progressDownloaded;
        int progressLength;
        bool progressPosted;
        volatile bool aborted;

        public HTTPRequest(Uri uri)
            : this(uri, HTTPMethods.Get, true, null)
        {
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
            : this(uri, HTTPMethods.Get, true, callback)
        {
        }

        public HTTPRequest(Uri uri, bool isKeepAlive, OnRequestFinishedDelegate callback)
            : this(uri, HTTPMethods.Get, isKeepAlive, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
            : this(uri, methodType, true, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            keepAlive = isKeepAlive;
            this.callback = callback;
        }

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }
        public object Tag { get; set; }
        public bool DisableCache { get; set; }
        public OnDownloadProgressDelegate OnProgress { get; set; }

        // Both ends are inclusive.
        public void SetRangeHeader(int firstBytePos, int lastBytePos)
        {
            headers["Range"] = "bytes=" + firstBytePos + "-" + lastBytePos;
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = value;
        }

        public HTTPRequest Send()
        {
            if (State != HTTPRequestStates.Initial)
                return this;
            State = HTTPRequestStates.Queued;
            HttpRequestMessage message = CreateMessage();
            SemaphoreSlim slots = HTTPManager.SlotsFor(Uri);
            Task.Run(() => Run(message, slots));
            return this;
        }

        // A request in flight finishes as Aborted, with its callback, in a coming frame.
        public void Abort()
        {
            if (State >= HTTPRequestStates.Finished || aborted)
                return;
            aborted = true;
            if (State == HTTPRequestStates.Initial)
            {
                State = HTTPRequestStates.Aborted;
                return;
            }
            abort.Cancel();
        }

        // Drops the headers and the progress handler set on the request.
        public void Clear()
        {
            headers.Clear();
            DisableCache = false;
            OnProgress = null;
        }

        HttpRequestMessage CreateMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(MethodType == HTTPMethods.Head ? HttpMethod.Head : HttpMethod.Get, Uri);
            foreach (KeyValuePair<string, string> header in headers)
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            // This stub keeps no response cache, so the flag only adds a no-cache request header;
            // in BestHTTP it makes the request bypass the plugin's own cache.
            if (DisableCache)
                message.Headers.TryAddWithoutValidation("Cache-Control", "no-cache");
            if (!keepAlive)
                message.Headers.ConnectionClose = true;
            return message;
        }

        async Task Run(HttpRequestMessage message, SemaphoreSlim slots)
        {
            HTTPRequestStates state;
            HTTPResponse response = null;
            Exception error = null;
            using (CancellationTokenSource timeout = CancellationTokenSource.CreateLinkedTokenSource(abort.Token))
            {
                try
                {
                    await slots.WaitAsync(abort.Token);
                    try
                    {
                        Engine.RunOnMainThread(() =>
                        {
                            if (State == HTTPRequestStates.Queued)
                                State = HTTPRequestStates.Processing;
                        });
                        timeout.CancelAfter(Timeout);
                        using (message)
                        using (HttpResponseMessage reply = await HTTPManager.Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, timeout.Token))
                        {
                            byte[] data = await ReadBody(reply, timeout.Token);
                            response = new HTTPResponse(reply, data);
                        }
                        state = HTTPRequestStates.Finished;
                    }
                    finally
                    {
                        slots.Release();
                    }
                }
                catch (Exception e)
                {
                    error = e;
                    if (abort.IsCancellationRequested)
                        state = HTTPRequestStates.Aborted;
                    else if (timeout.IsCancellationRequested)
                        state = HTTPRequestStates.TimedOut;
                    else if (IsConnectTimeout(e))
                        state = HTTPRequestStates.ConnectionTimedOut;
                    else
                        state = HTTPRequestStates.Error;
                }
            }
            Engine.RunOnMainThread(() => Finish(state, response, error));
        }

        async Task<byte[]> ReadBody(HttpResponseMessage reply, CancellationToken token)
        {
            if (MethodType == HTTPMethods.Head)
                return new byte[0];
            long? announced = reply.Content.Headers.ContentLength;
            using (Stream body = await reply.Content.ReadAsStreamAsync(token))
            using (MemoryStream data = new MemoryStream(announced.HasValue ? (int)announced.Value : 0))
            {
                byte[] buffer = new byte[64 * 1024];
                int read;
                while ((read = await body.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                {
                    data.Write(buffer, 0, read);
                    PostProgress((int)data.Length, announced.HasValue ? (int)announced.Value : (int)data.Length);
                }
                return data.ToArray();
            }
        }

        // At most one progress report waits in the frame queue; it reports the latest count when it runs.
        void PostProgress(int downloaded, int length)
        {
            lock (progressLock)
            {
                progressDownloaded = downloaded;
                progressLength = length;
                if (progressPosted)
                    return;
                progressPosted = true;
            }
            Engine.RunOnMainThread(() =>
            {
                int done, total;
                lock (progressLock)
                {
                    progressPosted = false;
                    done = progressDownloaded;
                    total = progressLength;
                }
                OnDownloadProgressDelegate handler = OnProgress;
                if (State < HTTPRequestStates.Finished && handler != null)
                    handler(this, done, total);
            });
        }

        static bool IsConnectTimeout(Exception e)
        {
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is TimeoutException)
                    return true;
                SocketException socket = inner as SocketException;
                if (socket != null && socket.SocketErrorCode == SocketError.TimedOut)
                    return true;
            }
            return false;
        }

        void Finish(HTTPRequestStates state, HTTPResponse response, Exception error)
        {
            if (State >= HTTPRequestStates.Finished)
                return;
            if (aborted)
            {
                state = HTTPRequestStates.Aborted;
                response = null;
            }
            Response = response;
            Exception = state == HTTPRequestStates.Finished ? null : error;
            State = state;
            abort.Dispose();
            if (callback != null)
                callback(this, Response);
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return State < HTTPRequestStates.Finished;
        }

        void IEnumerator.Reset()
        {
        }
    }
}
