// Stand-in for Nancy 1.x's engine and Nancy.Owin's middleware (app.UseNancy()): finds the NancyModule subclasses and
// IStatusCodeHandler classes of the loaded and application-folder assemblies, builds them through TinyIoC (with
// interfaces auto-registered to their only implementation), and answers each request with a new module instance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Nancy.ErrorHandling;
using Nancy.Owin;
using Nancy.Responses;
using Nancy.TinyIoc;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Nancy.Owin
{
    public class NancyMiddleware
    {
        public const string RequestEnvironmentKey = "OWIN_REQUEST_ENVIRONMENT";
        static readonly string[] Ignored = { "System", "Microsoft", "mscorlib", "Mono", "Nancy", "Owin", "Newtonsoft" };

        readonly TinyIoCContainer _container = new TinyIoCContainer();
        readonly List<Tuple<string, Regex, Type, int>> _routes = new List<Tuple<string, Regex, Type, int>>();
        readonly List<IStatusCodeHandler> _handlers;

        public NancyMiddleware()
        {
            var types = Assemblies().SelectMany(Types).ToList();
            _container.AutoRegister(types);
            foreach (var type in types.Where(Is<NancyModule>))
            {
                var module = (NancyModule)_container.Resolve(type);
                for (var i = 0; i < module.Routes.Count; i++)
                {
                    // Only plain {name} segments become captures, each matching one path segment;
                    // Nancy's constrained, optional and greedy forms such as {id:int} or {name?}
                    // stay literal text here and never match a real path.
                    var pattern = Regex.Replace(Regex.Escape(module.Routes[i].Item2.TrimEnd('/')), @"\\\{(\w+)}", "(?<$1>[^/]+)");
                    _routes.Add(Tuple.Create(module.Routes[i].Item1, new Regex("^" + pattern + "/?$", RegexOptions.IgnoreCase), type, i));
                }
            }
            // Routes with fewer regex groups are tried first; Nancy instead ranks the candidate
            // routes by a score built from their literal and capture segments.
            _routes.Sort((a, b) => a.Item2.GetGroupNumbers().Length.CompareTo(b.Item2.GetGroupNumbers().Length));
            _handlers = types.Where(Is<IStatusCodeHandler>)
                             .Select(t => (IStatusCodeHandler)_container.Resolve(t)).ToList();
        }

        static IEnumerable<Assembly> Assemblies()
        {
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe")))
                try { Assembly.Load(AssemblyName.GetAssemblyName(file)); } catch (Exception) { }
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !a.GlobalAssemblyCache && !Ignored.Any(n => a.GetName().Name.StartsWith(n)));
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static bool Is<T>(Type type) => TinyIoCContainer.Try(() => typeof(T).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract);

        public async Task Invoke(IDictionary<string, object> env)
        {
            var context = new NancyContext { Request = new Request((string)env["owin.RequestMethod"], (string)env["owin.RequestPath"], (Stream)env["owin.RequestBody"]) };
            context.Items[RequestEnvironmentKey] = env;
            try { context.Response = Answer(context); }
            catch (Exception e)
            {
                context.Items["ERROR_EXCEPTION"] = e is RequestExecutionException ? e : new RequestExecutionException(e);
                context.Response = new Response { StatusCode = HttpStatusCode.InternalServerError };
            }
            _handlers.FirstOrDefault(h => h.HandlesStatusCode(context.Response.StatusCode, context))?.Handle(context.Response.StatusCode, context);

            var response = context.Response;
            var body = new MemoryStream();
            try { response.Contents(body); }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response = new Response { StatusCode = HttpStatusCode.InternalServerError };
                body.SetLength(0);
            }
            var headers = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
            if (body.Length > 0) headers["Content-Type"] = new[] { response.ContentType };
            env["owin.ResponseStatusCode"] = (int)response.StatusCode;
            body.Position = 0;
            await body.CopyToAsync((Stream)env["owin.ResponseBody"]);
        }

        Response Answer(NancyContext context)
        {
            var request = context.Request;
            var matches = _routes.Select(r => Tuple.Create(r, r.Item2.Match(request.Path))).Where(m => m.Item2.Success).ToList();
            var found = matches.FirstOrDefault(m => m.Item1.Item1 == request.Method);
            if (found == null) return new Response { StatusCode = matches.Count > 0 ? HttpStatusCode.MethodNotAllowed : HttpStatusCode.NotFound };

            var parameters = new DynamicDictionary();
            foreach (var name in found.Item1.Item2.GetGroupNames().Where(n => !char.IsDigit(n[0])))
                parameters[name] = Uri.UnescapeDataString(found.Item2.Groups[name].Value);
            context.Parameters = parameters;

            var module = (NancyModule)_container.Resolve(found.Item1.Item3);
            module.Context = context;
            var result = module.Before.Invoke(context) ?? (object)module.Routes[found.Item1.Item4].Item3(parameters);
            // Any other result is always written as camelCase JSON here; Nancy chooses the
            // response format by content negotiation on the request's Accept header.
            return result as Response
                ?? (result is HttpStatusCode code ? new Response { StatusCode = code } : new JsonResponse(result, new DefaultJsonSerializer()));
        }
    }
}

namespace Owin
{
    public static class AppBuilderExtensions
    {
        /// <summary>Answers every request that reaches it through the Nancy modules.</summary>
        public static IAppBuilder UseNancy(this IAppBuilder app)
        {
            var nancy = new NancyMiddleware();
            return app.Use(new Func<AppFunc, AppFunc>(next => nancy.Invoke));
        }
    }
}
