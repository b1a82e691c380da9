using Nancy;
using Nancy.Extensions;
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.IntegrationDataModel.Model;
using ObvoRa.IntegrationDataModel.Validators;
using System;

namespace ObvoRa.IntegrationService.Extensions
{
	public static class NancyModuleExtension
    {
        /// <summary>
        /// Extend the route (defined in module) with a 'before' pipeline that prohibits all access if no valid database context is available.
        /// </summary>
        /// <param name="module">The extended module</param>
        /// <param name="contextFactory">context factory with the database to check</param>
        /// <param name="unitOfWorkFactory">unit of work factory with the database to check</param>
        public static void RequiresDatabaseModelCompabilityCheck(this NancyModule module, IObvoRaContextFactory contextFactory, IUnitOfWorkFactory unitOfWorkFactory, IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory)
        {
            // Appended last, so this check runs after any earlier before-hooks on the module.
            module.Before.AddItemToEndOfPipeline(CheckDatabase(module, contextFactory, unitOfWorkFactory, adminUnitOfWorkFactory));
        }

        private static Func<NancyContext, Response> CheckDatabase(NancyModule module, IObvoRaContextFactory contextFactory, IUnitOfWorkFactory unitOfWorkFactory, IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory)
        {
            return ctx =>
            {
                // An empty body deserializes to null, and the identifier then comes from the
                // route's companyIdentifier parameter.
                var model = JsonConvert.DeserializeObject<BaseModel>(ctx.Request.Body.AsString());
                var uniqueIdentifier = model == null ? ctx.Parameters.companyIdentifier : model.CompanyUniqueIdentifier;

                var databaseValidator = new DatabaseValidator(contextFactory, unitOfWorkFactory, adminUnitOfWorkFactory);
                OperationResult databaseValidationResult = databaseValidator.ValidateDatabase(uniqueIdentifier);

                // A null result means the database passed validation. Returning null lets Nancy
                // continue to the route.
                if (databaseValidationResult == null)
                    return null;

                // A non-null response from a before-hook ends the request, so the route handler
                // never runs.
                var jsonResult = module.Response.AsJson(databaseValidationResult);
                return jsonResult;
            };
        }
    }
}
