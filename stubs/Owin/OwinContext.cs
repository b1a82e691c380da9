// Stand-in for Microsoft.Owin's OwinContext, IOwinRequest, IOwinResponse, PathString and the string collections,
// all reading and writing the OWIN environment dictionary.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text;

namespace Microsoft.Owin
{
    public struct PathString
    {
        public PathString(string value)
        {
            if (!string.IsNullOrEmpty(value) && value[0] != '/') throw new ArgumentException("A path must start with '/'", nameof(value));
            Value = value;
        }
        public string Value { get; }
        public bool Equals(PathString other) => string.Equals(Value ?? "", other.Value ?? "", StringComparison.OrdinalIgnoreCase);
    }

    public interface IReadableStringCollection
    {
        /// <summary>The values of the key joined with ',', or null.</summary>
        string Get(string key);
    }

    public interface IHeaderDictionary : IReadableStringCollection { }

    internal class StringCollection : IHeaderDictionary
    {
        internal readonly IDictionary<string, string[]> Values;
        public StringCollection(IDictionary<string, string[]> values) { Values = values; }
        public string Get(string key) => Values.TryGetValue(key, out var v) && v != null ? string.Join(",", v) : null;

        /// <summary>Parses a query string or an application/x-www-form-urlencoded body.</summary>
        public static StringCollection Parse(string text)
        {
            var d = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in (text ?? "").Split('&').Where(p => p.Length > 0))
            {
                var i = pair.IndexOf('=');
                var k = WebUtility.UrlDecode(i < 0 ? pair : pair.Substring(0, i));
                var v = i < 0 ? "" : WebUtility.UrlDecode(pair.Substring(i + 1));
                d[k] = d.TryGetValue(k, out var old) ? old.Concat(new[] { v }).ToArray() : new[] { v };
            }
            return new StringCollection(d);
        }
    }

    public interface IOwinContext
    {
        IDictionary<string, object> Environment { get; }
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; }
        bool IsSecure { get; }
        PathString Path { get; }
        IReadableStringCollection Query { get; }
        IHeaderDictionary Headers { get; }
        Stream Body { get; }
        IPrincipal User { get; set; }
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
        string ContentType { get; set; }
        Stream Body { get; }
        void Write(string text);
    }

    public class OwinContext : IOwinContext, IOwinRequest, IOwinResponse
    {
        public OwinContext(IDictionary<string, object> environment) { Environment = environment; }

        public IDictionary<string, object> Environment { get; }
        public IOwinRequest Request => this;
        public IOwinResponse Response => this;

        T Get<T>(string key) => Environment.TryGetValue(key, out var v) && v is T t ? t : default(T);

        string IOwinRequest.Method => Get<string>("owin.RequestMethod");
        bool IOwinRequest.IsSecure => string.Equals(Get<string>("owin.RequestScheme"), "https", StringComparison.OrdinalIgnoreCase);
        PathString IOwinRequest.Path => new PathString(Get<string>("owin.RequestPath"));
        IReadableStringCollection IOwinRequest.Query => StringCollection.Parse(Get<string>("owin.RequestQueryString"));
        IHeaderDictionary IOwinRequest.Headers => new StringCollection(Get<IDictionary<string, string[]>>("owin.RequestHeaders"));
        Stream IOwinRequest.Body => Get<Stream>("owin.RequestBody");
        IPrincipal IOwinRequest.User { get => Get<IPrincipal>("server.User"); set => Environment["server.User"] = value; }

        int IOwinResponse.StatusCode { get => Get<int?>("owin.ResponseStatusCode") ?? 200; set => Environment["owin.ResponseStatusCode"] = value; }
        string IOwinResponse.ContentType { get => new StringCollection(ResponseHeaders).Get("Content-Type"); set => ResponseHeaders["Content-Type"] = new[] { value }; }
        Stream IOwinResponse.Body => Get<Stream>("owin.ResponseBody");
        void IOwinResponse.Write(string text) { var b = Encoding.UTF8.GetBytes(text); Response.Body.Write(b, 0, b.Length); }

        internal IDictionary<string, string[]> ResponseHeaders => Get<IDictionary<string, string[]>>("owin.ResponseHeaders");
    }
}
