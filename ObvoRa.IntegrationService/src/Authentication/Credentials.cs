/*
 * Carries the login and password from a token request to the credential check.
 */
namespace ObvoRa.IntegrationService.Authentication
{
    public class Credentials
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}
