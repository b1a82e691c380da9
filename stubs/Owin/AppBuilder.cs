// Stand-in for Owin's IAppBuilder: a chain of middlewares over the OWIN environment dictionary.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Owin
{
    public interface IAppBuilder
    {
        /// <summary>middleware: a Func&lt;AppFunc, AppFunc&gt; (AppFunc = Func&lt;IDictionary&lt;string, object&gt;, Task&gt;).</summary>
        IAppBuilder Use(object middleware, params object[] args);
    }

    internal class AppBuilder : IAppBuilder
    {
        readonly List<Func<AppFunc, AppFunc>> _middlewares = new List<Func<AppFunc, AppFunc>>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            // Katana also takes middleware types; args are ignored here.
            _middlewares.Add(middleware as Func<AppFunc, AppFunc>
                ?? throw new NotSupportedException("Middleware must be a Func<AppFunc, AppFunc>: " + middleware));
            return this;
        }

        public AppFunc Build()
        {
            AppFunc app = env => { env["owin.ResponseStatusCode"] = 404; return Task.FromResult(0); };
            for (var i = _middlewares.Count - 1; i >= 0; i--) app = _middlewares[i](app);
            return app;
        }
    }
}
