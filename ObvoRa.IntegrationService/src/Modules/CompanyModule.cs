/*
 * Nancy module with two routes. GET /companies lists every company in the administration store.
 * POST /companies/validate reads a JSON body, takes the company identifier from it and runs
 * database validation for that company. It derives from SecureModule and uses the administration
 * factory held by BaseModule. It passes that factory, together with its own unit-of-work and
 * context factories, to the validator.
 */
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.IntegrationDataModel.Model;
using ObvoRa.IntegrationDataModel.Validators;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.IO;
using Newtonsoft.Json;

namespace ObvoRa.IntegrationService.Modules
{
    public class CompanyModule : SecureModule
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly ILog _logger = LogManager.GetLogger(typeof (DriverModule));

        public CompanyModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory, IUnitOfWorkFactory unitOfWorkFactory, IObvoRaContextFactory contextFactory) : base(adminUnitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _contextFactory = contextFactory;

            Get["/companies"] = parameters => GetCompanies();
            Post["/companies/validate"] = parameters => ValidateCompany();
        }

        private Response ValidateCompany()
        {
            // The body is read as a string and logged in full at debug level. It is then
            // deserialized into BaseModel, and only CompanyUniqueIdentifier is used.
            var jsonResult = RequestStream.FromStream(Request.Body).AsString();

            _logger.Debug("Weryfikacja firmy " + jsonResult);

            var requestModel = JsonConvert.DeserializeObject<BaseModel>(jsonResult);

            var result = new DatabaseValidator(_contextFactory, _unitOfWorkFactory, AdminUnitOfWorkFactory).ValidateDatabase(requestModel.CompanyUniqueIdentifier);
            // A null from ValidateDatabase becomes an OperationResult with Result 1, so the client
            // gets a JSON object in that case too.
            if (result == null)
            {
                result = new OperationResult {Result = 1};
            }

            return Response.AsJson(result);
        }

        private Response GetCompanies()
        {
            using (var unitOfWork = AdminUnitOfWorkFactory.CreateNewConnection(true))
            {
                // Each entity is projected to the nested Company type, and UniqueIdentifier is
                // filled from CompanyName, so both fields carry the same value. ToList runs inside
                // the using block, so the rows are read before the unit of work is disposed.
                var result = unitOfWork.Companies.GetAll()
                    .Select(x => new Company
                    {
                        CompanyName = x.CompanyName,
                        UniqueIdentifier = x.CompanyName,
                        Description = x.Description
                    })
                    .ToList();

                return Response.AsJson(result);
            }
        }

        /// <summary>
        /// Shape of each item in the GET /companies reply, serialized by AsJson.
        /// </summary>
        public class Company
        {
            public string CompanyName { get; set; }
            public string UniqueIdentifier { get; set; }
            public string Description { get; set; }
        }
    }
}
