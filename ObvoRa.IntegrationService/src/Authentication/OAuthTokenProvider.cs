using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;

namespace ObvoRa.IntegrationService.Authentication
{
    /// <summary>
    /// Bearer token provider that also takes the token from other places of the request
    /// (query parameters, custom headers): the first location that gives a value wins,
    /// otherwise the token of the Authorization header stays.
    /// </summary>
    public class OAuthTokenProvider : OAuthBearerAuthenticationProvider
    {
        private readonly Func<IOwinRequest, string>[] _locations;

        public OAuthTokenProvider(params Func<IOwinRequest, string>[] locations)
        {
            _locations = locations;
        }

        public override Task RequestToken(OAuthRequestTokenContext context)
        {
            var token = _locations.Select(location => location(context.Request)).FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));

            if (token != null)
            {
                context.Token = token;
            }

            return Task.FromResult<object>(null);
        }
    }
}
