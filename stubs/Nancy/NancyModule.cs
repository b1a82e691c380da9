// Stand-in for Nancy 1.x's NancyModule with its route tables (Get[...] / Post[...]) and Before pipeline.
using System;
using System.Collections.Generic;

namespace Nancy
{
    public abstract class NancyModule
    {
        internal readonly List<Tuple<string, string, Func<dynamic, dynamic>>> Routes = new List<Tuple<string, string, Func<dynamic, dynamic>>>();

        protected NancyModule()
        {
            // Unlike Nancy, a GET route here does not also answer HEAD, which gets 405.
            Get = new RouteBuilder("GET", this);
            Post = new RouteBuilder("POST", this);
            Response = new Formatter(this);
        }

        public RouteBuilder Get { get; }
        public RouteBuilder Post { get; }
        public BeforePipeline Before { get; set; } = new BeforePipeline();
        public NancyContext Context { get; set; }
        public Request Request => Context?.Request;
        public IResponseFormatter Response { get; }

        public class RouteBuilder
        {
            readonly string _method;
            readonly NancyModule _module;
            internal RouteBuilder(string method, NancyModule module) { _method = method; _module = module; }

            /// <summary>Sets the action of a path; {name} segments are captured into the dynamic parameters.</summary>
            public Func<dynamic, dynamic> this[string path] { set => _module.Routes.Add(Tuple.Create(_method, path, value)); }
        }

        class Formatter : IResponseFormatter
        {
            readonly NancyModule _module;
            public Formatter(NancyModule module) { _module = module; }
            public NancyContext Context => _module.Context;
        }
    }

    public class BeforePipeline
    {
        internal readonly List<Func<NancyContext, Response>> Items = new List<Func<NancyContext, Response>>();
        public void AddItemToEndOfPipeline(Func<NancyContext, Response> item) => Items.Add(item);

        /// <summary>The first response an item gives, or null.</summary>
        internal Response Invoke(NancyContext context)
        {
            foreach (var item in Items)
            {
                var response = item(context);
                if (response != null) return response;
            }
            return null;
        }
    }
}
