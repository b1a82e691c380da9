// Stand-in for Nancy 1.x's Response, HttpStatusCode, JsonResponse, ISerializer, DefaultJsonSerializer, JsonSettings,
// IResponseFormatter with AsJson, and IStatusCodeHandler. JSON is written by Newtonsoft.Json in camelCase, as Nancy does.
using System;
using System.IO;
using System.Text;
using Nancy.Json;
using Nancy.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nancy
{
    public enum HttpStatusCode
    {
        /// <summary>
        /// Only these six codes have names; Nancy's enum names every standard HTTP status, so
        /// another number cast to this type has no name here.
        /// </summary>
        OK = 200, BadRequest = 400, Unauthorized = 401, NotFound = 404, MethodNotAllowed = 405, InternalServerError = 500,
    }

    public class Response
    {
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;
        public string ContentType { get; set; } = "text/html";
        /// <summary>Writes the body.</summary>
        public Action<Stream> Contents { get; set; } = s => { };
    }

    public interface IResponseFormatter
    {
        NancyContext Context { get; }
    }

    public static class FormatterExtensions
    {
        public static Response AsJson<TModel>(this IResponseFormatter formatter, TModel model, HttpStatusCode statusCode = HttpStatusCode.OK)
            => new JsonResponse(model, new DefaultJsonSerializer()) { StatusCode = statusCode };
    }

    public interface ISerializer
    {
        void Serialize<TModel>(string contentType, TModel model, Stream outputStream);
    }
}

namespace Nancy.Json
{
    public static class JsonSettings
    {
        /// <summary>Longest JSON text the serializer writes, in characters.</summary>
        public static int MaxJsonLength { get; set; } = 102400;
    }
}

namespace Nancy.Responses
{
    public class JsonResponse : Response
    {
        public JsonResponse(object model, ISerializer serializer)
        {
            ContentType = "application/json; charset=utf-8";
            Contents = s => serializer.Serialize(ContentType, model, s);
        }
    }

    public class DefaultJsonSerializer : ISerializer
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
        };

        public void Serialize<TModel>(string contentType, TModel model, Stream outputStream)
        {
            var json = JsonConvert.SerializeObject(model, Settings);
            if (json.Length > JsonSettings.MaxJsonLength)
                throw new InvalidOperationException("The JSON text is longer than JsonSettings.MaxJsonLength (" + JsonSettings.MaxJsonLength + ")");
            var bytes = new UTF8Encoding(false).GetBytes(json);
            outputStream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace Nancy.ErrorHandling
{
    public interface IStatusCodeHandler
    {
        bool HandlesStatusCode(HttpStatusCode statusCode, NancyContext context);
        void Handle(HttpStatusCode statusCode, NancyContext context);
    }
}
