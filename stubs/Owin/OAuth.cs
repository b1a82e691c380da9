// Stand-in for Microsoft.Owin.Security.OAuth: the resource-owner password token endpoint and bearer authentication.
// Tokens are opaque random strings held in this process until they expire.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthBearerAuthenticationOptions
    {
        public OAuthBearerAuthenticationProvider Provider { get; set; }
    }

    public class OAuthBearerAuthenticationProvider
    {
        /// <summary>Called with the token of the Authorization: Bearer header (or null); may set another.</summary>
        public virtual Task RequestToken(OAuthRequestTokenContext context) => Task.FromResult(0);
    }

    public class OAuthRequestTokenContext
    {
        public OAuthRequestTokenContext(IOwinContext context, string token) { OwinContext = context; Token = token; }
        public IOwinContext OwinContext { get; }
        public IOwinRequest Request => OwinContext.Request;
        public string Token { get; set; }
    }

    public class OAuthAuthorizationServerOptions
    {
        public string AuthenticationType { get; set; } = "Bearer";
        public bool AllowInsecureHttp { get; set; }
        public PathString TokenEndpointPath { get; set; }
        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);
        public OAuthAuthorizationServerProvider Provider { get; set; }
    }

    public class OAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context) => Task.FromResult(0);
        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context) => Task.FromResult(0);
    }

    public abstract class BaseValidatingContext
    {
        protected BaseValidatingContext(OAuthAuthorizationServerOptions options, IReadableStringCollection parameters) { Options = options; Parameters = parameters; }
        public OAuthAuthorizationServerOptions Options { get; }
        /// <summary>The form fields of the token request.</summary>
        internal IReadableStringCollection Parameters { get; }
        public bool IsValidated { get; private set; }
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public virtual bool Validated() { IsValidated = true; Error = ErrorDescription = null; return true; }
        public void SetError(string error, string errorDescription = null) { IsValidated = false; Error = error; ErrorDescription = errorDescription; }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        internal OAuthValidateClientAuthenticationContext(OAuthAuthorizationServerOptions o, IReadableStringCollection p) : base(o, p) { }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingContext
    {
        internal OAuthGrantResourceOwnerCredentialsContext(OAuthAuthorizationServerOptions o, IReadableStringCollection p) : base(o, p) { }
        public string UserName => Parameters.Get("username");
        public string Password => Parameters.Get("password");
        public ClaimsIdentity Identity { get; private set; }
        public bool Validated(ClaimsIdentity identity) { Identity = identity; return identity != null && Validated(); }
    }

    internal static class Tokens
    {
        static readonly ConcurrentDictionary<string, Tuple<ClaimsIdentity, DateTime>> Held = new ConcurrentDictionary<string, Tuple<ClaimsIdentity, DateTime>>();
        static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();

        public static string Issue(ClaimsIdentity identity, TimeSpan lifetime)
        {
            var bytes = new byte[32];
            lock (Random) Random.GetBytes(bytes);
            var token = Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            Held[token] = Tuple.Create(identity, DateTime.UtcNow + lifetime);
            return token;
        }

        public static ClaimsIdentity Find(string token)
        {
            if (string.IsNullOrEmpty(token) || !Held.TryGetValue(token, out var t)) return null;
            if (t.Item2 > DateTime.UtcNow) return t.Item1;
            Held.TryRemove(token, out t);
            return null;
        }
    }
}

namespace Owin
{
    public static class OAuthExtensions
    {
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var context = new OwinContext(env);
                var header = context.Request.Headers.Get("Authorization");
                var token = header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
                var tokenContext = new OAuthRequestTokenContext(context, token);
                if (options.Provider != null) await options.Provider.RequestToken(tokenContext);
                var identity = Tokens.Find(tokenContext.Token);
                if (identity != null) context.Request.User = new ClaimsPrincipal(identity);
                // No WWW-Authenticate challenge is added to 401 responses here, unlike Katana's
                // active bearer middleware.
                await next(env);
            }));
        }

        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var context = new OwinContext(env);
                var request = context.Request;
                if (request.Method != "POST" || !request.Path.Equals(options.TokenEndpointPath) || (!options.AllowInsecureHttp && !request.IsSecure))
                {
                    await next(env);
                    return;
                }
                string form;
                using (var reader = new StreamReader(request.Body)) form = await reader.ReadToEndAsync();
                var parameters = StringCollection.Parse(form);
                var provider = options.Provider ?? new OAuthAuthorizationServerProvider();

                var client = new OAuthValidateClientAuthenticationContext(options, parameters);
                await provider.ValidateClientAuthentication(client);
                if (!client.IsValidated) { Answer(context, 400, Error(client, "invalid_client")); return; }
                if (parameters.Get("grant_type") != "password") { Answer(context, 400, new Dictionary<string, object> { ["error"] = "unsupported_grant_type" }); return; }

                var grant = new OAuthGrantResourceOwnerCredentialsContext(options, parameters);
                await provider.GrantResourceOwnerCredentials(grant);
                if (!grant.IsValidated) { Answer(context, 400, Error(grant, "invalid_grant")); return; }

                Answer(context, 200, new Dictionary<string, object>
                {
                    ["access_token"] = Tokens.Issue(grant.Identity, options.AccessTokenExpireTimeSpan),
                    ["token_type"] = "bearer",
                    ["expires_in"] = (long)options.AccessTokenExpireTimeSpan.TotalSeconds,
                });
            }));
        }

        static Dictionary<string, object> Error(BaseValidatingContext c, string fallback)
        {
            var d = new Dictionary<string, object> { ["error"] = c.Error ?? fallback };
            if (c.ErrorDescription != null) d["error_description"] = c.ErrorDescription;
            return d;
        }

        static void Answer(OwinContext context, int status, object json)
        {
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json;charset=UTF-8";
            context.ResponseHeaders["Cache-Control"] = new[] { "no-cache" };
            response.Write(JsonConvert.SerializeObject(json));
        }
    }
}
