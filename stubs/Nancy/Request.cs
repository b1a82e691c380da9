// Stand-in for Nancy 1.x's NancyContext, Request, RequestStream, DynamicDictionary, the Stream.AsString extension,
// RequestExecutionException and Nancy.MSOwinSecurity's GetMSOwinUser.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Security.Claims;
using System.Text;
using Nancy.IO;

namespace Nancy
{
    public class NancyContext
    {
        public Request Request { get; set; }
        /// <summary>The route's {name} captures.</summary>
        public dynamic Parameters { get; set; } = new DynamicDictionary();
        public IDictionary<string, object> Items { get; } = new Dictionary<string, object>();
        public Response Response { get; set; }
    }

    public class Request
    {
        public Request(string method, string path, Stream body) { Method = method; Path = path; Body = RequestStream.FromStream(body); }
        public string Method { get; }
        public string Path { get; }
        public RequestStream Body { get; }
    }

    /// <summary>Captured values by name (case-insensitive); a missing one is null.</summary>
    public class DynamicDictionary : DynamicObject
    {
        readonly IDictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string this[string name] { get => _values.TryGetValue(name, out var v) ? v : null; set => _values[name] = value; }
        public override bool TryGetMember(GetMemberBinder binder, out object result) { result = this[binder.Name]; return true; }
    }

    /// <summary>Wraps what a route, a pipeline item or a module's construction threw.</summary>
    public class RequestExecutionException : Exception
    {
        public RequestExecutionException(Exception innerException) : base("The request failed: " + innerException?.Message, innerException) { }
    }
}

namespace Nancy.IO
{
    /// <summary>The request body, held so that it can be read more than once.</summary>
    public class RequestStream : MemoryStream
    {
        RequestStream(Stream body) { body?.CopyTo(this); Position = 0; }
        public static RequestStream FromStream(Stream stream) => stream as RequestStream ?? new RequestStream(stream);
    }
}

namespace Nancy.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>The whole stream as text (UTF-8 unless told); a seekable stream is read from the start and rewound.</summary>
        public static string AsString(this Stream stream, Encoding encoding = null)
        {
            if (stream.CanSeek) stream.Position = 0;
            using (var reader = new StreamReader(stream, encoding ?? Encoding.UTF8, true, 4096, true))
            {
                var text = reader.ReadToEnd();
                if (stream.CanSeek) stream.Position = 0;
                return text;
            }
        }
    }
}

namespace Nancy.Security
{
    public static class MSOwinSecurityExtensions
    {
        /// <summary>The user that OWIN authentication put on the request ("server.User"), or null.</summary>
        public static ClaimsPrincipal GetMSOwinUser(this NancyContext context)
            => context.Items.TryGetValue(Nancy.Owin.NancyMiddleware.RequestEnvironmentKey, out var env) && env is IDictionary<string, object> e
               && e.TryGetValue("server.User", out var user) ? user as ClaimsPrincipal : null;
    }
}
