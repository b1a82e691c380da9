// Stand-in for Microsoft.Owin.Hosting's WebApp: serves the Startup class's middlewares on System.Net.HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        /// <summary>Builds TStartup, calls its Configuration(IAppBuilder) and listens on url until the result is disposed.</summary>
        public static IDisposable Start<TStartup>(string url)
        {
            var startup = Activator.CreateInstance(typeof(TStartup));
            var configuration = typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) })
                ?? throw new MissingMethodException(typeof(TStartup).FullName, "Configuration(IAppBuilder)");
            var builder = new AppBuilder();
            configuration.Invoke(startup, new object[] { builder });
            return new Server(url, builder.Build());
        }

        class Server : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            readonly AppFunc _app;
            readonly string _pathBase;

            public Server(string url, AppFunc app)
            {
                _app = app;
                var prefix = url.EndsWith("/") ? url : url + "/";
                _pathBase = new Uri(prefix.Replace("://+", "://localhost").Replace("://*", "://localhost")).AbsolutePath.TrimEnd('/');
                _listener.Prefixes.Add(prefix);
                _listener.Start();
                new Thread(Listen) { IsBackground = true, Name = "WebApp " + url }.Start();
            }

            void Listen()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); }
                    catch (Exception) { if (_listener.IsListening) continue; return; }
                    Task.Run(() => Serve(context));
                }
            }

            async Task Serve(HttpListenerContext context)
            {
                var req = context.Request;
                var res = context.Response;
                // The body is buffered and sent with Content-Length once the pipeline ends, where
                // Katana streams it to the listener as it is written.
                var body = new MemoryStream();
                var responseHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                var path = Uri.UnescapeDataString(req.Url.AbsolutePath);
                var env = new Dictionary<string, object>(StringComparer.Ordinal)
                {
                    ["owin.RequestMethod"] = req.HttpMethod,
                    ["owin.RequestScheme"] = req.Url.Scheme,
                    ["owin.RequestPathBase"] = _pathBase,
                    ["owin.RequestPath"] = path.StartsWith(_pathBase, StringComparison.OrdinalIgnoreCase) ? path.Substring(_pathBase.Length) : path,
                    ["owin.RequestQueryString"] = req.Url.Query.TrimStart('?'),
                    ["owin.RequestHeaders"] = req.Headers.AllKeys.ToDictionary(k => k, k => req.Headers.GetValues(k), StringComparer.OrdinalIgnoreCase),
                    ["owin.RequestBody"] = req.InputStream,
                    ["owin.ResponseStatusCode"] = 200,
                    ["owin.ResponseHeaders"] = responseHeaders,
                    ["owin.ResponseBody"] = body,
                };
                try
                {
                    await _app(env);
                    res.StatusCode = env["owin.ResponseStatusCode"] is int code ? code : 200;
                    foreach (var h in responseHeaders)
                    {
                        if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) res.ContentType = h.Value.FirstOrDefault();
                        else if (!h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) res.Headers[h.Key] = string.Join(",", h.Value);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    res.StatusCode = 500;
                    body.SetLength(0);
                }
                try
                {
                    res.ContentLength64 = body.Length;
                    body.Position = 0;
                    body.CopyTo(res.OutputStream);
                    res.Close();
                }
                catch (Exception e) { Console.Error.WriteLine(e.Message); }
            }

            public void Dispose()
            {
                _listener.Stop();
                _listener.Close();
            }
        }
    }
}
