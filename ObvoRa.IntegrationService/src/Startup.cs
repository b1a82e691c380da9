/*
 * OWIN startup class invoked by WebApp.Start. It lifts Nancy's JSON length limit, loads log4net
 * settings and registers data-access and authentication services in a TinyIoC container. It then
 * adds bearer-token authentication and an OAuth token endpoint before adding Nancy. Middleware
 * runs in registration order, so the auth layers see each request before Nancy does.
 */
using System;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.IntegrationDataModel.Model;
using ObvoRa.IntegrationService.Authentication;
using log4net.Config;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Nancy.Json;
using Nancy.Owin;
using Nancy.TinyIoc;
using Owin;
using ObvoRa.DataAccess;
using ObvoRa.IntegrationDataModel;

namespace ObvoRa.IntegrationService
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // Nancy's JSON serializer refuses output longer than MaxJsonLength; Int32.MaxValue
            // lets large replies through.
            JsonSettings.MaxJsonLength = Int32.MaxValue;

            // With no arguments, log4net reads its settings from the application configuration
            // file.
            XmlConfigurator.Configure();

            var tinyIoCContainer = new TinyIoCContainer();
            // Registration must come before SetupAuth, which resolves IAuthenticationService from
            // this container.
            RegisterDependencies(tinyIoCContainer);

            SetupAuth(app, tinyIoCContainer);

            app.UseNancy();
        }

        private void RegisterDependencies(TinyIoCContainer container)
        {
            container.Register<IAuthenticationService, AuthenticationService>();
            container.Register<IUnitOfWorkFactory, UnitOfWorkFactory>();
            container.Register<IAdministrationUnitOfWorkFactory, AdministrationUnitOfWorkFactory>();
            container.Register<IAdministrationTachoContextFactory, AdministrationDbContextFactory>();
            container.Register<IObvoRaContextFactory, TachoContextFactory>();
        }

        private void SetupAuth(IAppBuilder app, TinyIoCContainer container)
        {
            // OAuthTokenProvider is given four lookups for the token: the bearer_token,
            // access_token and token query parameters, and the X-Token header.
            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions()
            {
                Provider = new OAuthTokenProvider(
                    request => request.Query.Get("bearer_token"),
                    request => request.Query.Get("access_token"),
                    request => request.Query.Get("token"),
                    request => request.Headers.Get("X-Token"))
            });

            // Tokens are issued at /login and expire after eight hours. Credential checks go to
            // the provider built around the resolved authentication service.
            app.UseOAuthAuthorizationServer(new OAuthAuthorizationServerOptions()
            {
                AllowInsecureHttp = true,
                TokenEndpointPath = new PathString("/login"),
                AccessTokenExpireTimeSpan = TimeSpan.FromHours(8.0),
                Provider = new DefaultAuthorizationServerProvider(container.Resolve<IAuthenticationService>())
            });
        }
    }
}
