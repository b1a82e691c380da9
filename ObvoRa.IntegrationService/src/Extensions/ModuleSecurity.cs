/*
 * Adds a before-request hook to a Nancy module that answers 401 Unauthorized when the OWIN user,
 * or its identity, is missing or not authenticated, so the module's route handlers never run for
 * such requests.
 */
using Nancy;
using Nancy.Security;

namespace ObvoRa.IntegrationService.Extensions
{
    public static class ModuleSecurity
    {
        /// <summary>
        /// Enables user authentication for the module
        /// </summary>
        /// <param name="module">Current module</param>
        public static void RequiresUserAuthentication(this NancyModule module)
        {
            module.Before.AddItemToEndOfPipeline(RequiresAuthentication);
        }

        private static Response RequiresAuthentication(NancyContext context)
        {
            // Returning null lets Nancy carry on to the route; any non-null response ends the
            // request at this hook.
            Response response = null;

            var user = context.GetMSOwinUser();

            if (user?.Identity == null || !user.Identity.IsAuthenticated)
            {
                response = new Response
                {
                    StatusCode = HttpStatusCode.Unauthorized
                };
            }

            return response;
        }
    }
}
