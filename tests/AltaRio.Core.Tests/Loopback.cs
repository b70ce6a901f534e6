using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AltaRio.Core.Tests
{
    /// <summary>A request the loopback server received.</summary>
    internal sealed class Received
    {
        public string Method;
        public Uri Url;
        public string Body;
        public WebHeaderCollection Headers;
    }

    /// <summary>What the loopback server answers.</summary>
    internal sealed class Reply
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public byte[] Body = new byte[0];
        public Dictionary<string, string> Headers = new Dictionary<string, string>();

        public static Reply Text(string body, string contentType = "text/html; charset=utf-8", int status = 200) =>
            new Reply { Body = Encoding.UTF8.GetBytes(body), ContentType = contentType, Status = status };

        public static Reply Redirect(string location, int status = 301)
        {
            var reply = new Reply { Status = status };
            reply.Headers["Location"] = location;
            return reply;
        }
    }

    /// <summary>
    /// A small HTTP server on 127.0.0.1 that plays the sites and services a test needs. Route sends
    /// every WebRequest for a host the product names (http or https) to this server, through
    /// WebRequest.RegisterPrefix, so the product's URLs stay as written.
    /// </summary>
    internal sealed class Loopback : IDisposable
    {
        private static readonly ConcurrentDictionary<string, Loopback> Routes = new ConcurrentDictionary<string, Loopback>();
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<Received, Reply> _handler;
        public readonly List<Received> Requests = new List<Received>();
        /// <summary>The addresses the product asked for through Route, before they were sent here.</summary>
        public readonly List<Uri> Asked = new List<Uri>();
        public readonly string BaseUrl;
        public readonly int Port;

        /// <summary>
        /// Mono's HttpListener reads the system code page the first time it parses a request. Once
        /// AngleSharp (behind the CsQuery stand-in) has registered the code-page provider, whose
        /// lookup calls Windows, that read throws and the request is never answered; so it is made
        /// before any test runs.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void ReadCodePageFirst()
        {
            var builder = typeof(HttpListener).Assembly.GetType("System.Net.HttpListenerRequestUriBuilder");
            if (builder != null)
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(builder.TypeHandle);
        }

        public Loopback(Func<Received, Reply> handler)
        {
            _handler = handler;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + Port + "/";
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Sends requests for "scheme://host/" (both schemes) to this server.</summary>
        public Loopback Route(string host)
        {
            foreach (var scheme in new[] { "http://", "https://" })
            {
                var prefix = scheme + host + "/";
                Routes[prefix] = this;
                WebRequest.RegisterPrefix(prefix, Creator.Instance);
            }
            return this;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var received = new Received
                {
                    Method = context.Request.HttpMethod,
                    Url = context.Request.Url,
                    Body = body,
                    Headers = new WebHeaderCollection { context.Request.Headers }
                };
                lock (Requests)
                    Requests.Add(received);
                var reply = _handler(received) ?? new Reply { Status = 404 };
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType;
                foreach (var header in reply.Headers)
                    context.Response.AddHeader(header.Key, header.Value);
                context.Response.ContentLength64 = reply.Body.Length;
                context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                context.Response.OutputStream.Close();
            }
            catch
            {
                try { context.Response.Abort(); } catch { }
            }
        }

        public void Dispose()
        {
            foreach (var route in Routes)
                if (route.Value == this)
                    Routes.TryRemove(route.Key, out _);
            try { _listener.Stop(); _listener.Close(); } catch { }
        }

        private sealed class Creator : IWebRequestCreate
        {
            public static readonly Creator Instance = new Creator();

            public WebRequest Create(Uri uri)
            {
                var prefix = uri.Scheme + "://" + uri.Host + "/";
                if (!Routes.TryGetValue(prefix, out var server))
                    throw new WebException("No loopback route for " + prefix, WebExceptionStatus.NameResolutionFailure);
                lock (server.Asked)
                    server.Asked.Add(uri);
                var target = new UriBuilder(uri) { Scheme = "http", Host = "127.0.0.1", Port = server.Port }.Uri;
                return WebRequest.CreateDefault(target);
            }
        }
    }
}
