/*
 * Issues OAuth tokens for the resource-owner password grant by accepting every client and passing
 * the request's user name and password to the authentication service. A successful check produces
 * an identity whose name claim is the login. A missing user name, a failed check or any exception
 * sets an invalid_grant error instead. Every path ends by returning the task from the base
 * implementation.
 */
using log4net;
using Microsoft.Owin.Security.OAuth;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace ObvoRa.IntegrationService.Authentication
{
    public class DefaultAuthorizationServerProvider : OAuthAuthorizationServerProvider
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(DefaultAuthorizationServerProvider));
        private readonly IAuthenticationService _authenticationService;

        public DefaultAuthorizationServerProvider(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            // Client authentication is always validated, so no client id or secret is checked
            // before the grant.
            context.Validated();
            return base.ValidateClientAuthentication(context);
        }

        public override Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            try
            {
                // Only the user name is required here, so a request with an empty password still
                // reaches the check.
                if (!CredentialsAvailable(context))
                {
                    context.SetError("invalid_grant", "User or password is missing.");
                    return base.GrantResourceOwnerCredentials(context);
                }

                var credentials = GetCredentials(context);

                if (_authenticationService.CheckCredentials(credentials))
                {
                    var identity = new ClaimsIdentity(context.Options.AuthenticationType);
                    // The login becomes the token's name claim.
                    identity.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", credentials.Login));
                    context.Validated(identity);
                    return base.GrantResourceOwnerCredentials(context);
                }
                else
                {
                    context.SetError("invalid_grant", "Invalid credentials.");
                    return base.GrantResourceOwnerCredentials(context);
                }
            }
            catch(Exception ex)
            {
                // Exceptions from the check, including a failed database lookup, are logged and
                // reported as a generic error instead of being thrown.
                _logger.Error("Błąd sprawdzania danych logowania", ex);
                context.SetError("invalid_grant", "An error occurred while checking credentials.");
                return base.GrantResourceOwnerCredentials(context);
            }
        }

        private bool CredentialsAvailable(OAuthGrantResourceOwnerCredentialsContext context)
        {
            return !string.IsNullOrWhiteSpace(context.UserName);
        }

        private Credentials GetCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            return new Credentials
            {
                Login = context.UserName,
                Password = context.Password
            };
        }
    }
}
