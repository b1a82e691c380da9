/*
 * Lets the token provider receive any credential-checking implementation through its constructor.
 */
namespace ObvoRa.IntegrationService.Authentication
{
    public interface IAuthenticationService
    {
        bool CheckCredentials(Credentials credentials);
    }
}
