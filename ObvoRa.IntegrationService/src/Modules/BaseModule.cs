/*
 * Shared base for Nancy modules. It holds the administration unit-of-work factory and offers two
 * helpers: one looks up a company configuration by name, and the other builds the JSON error reply
 * for a missing company. The two fit together because a null from the lookup is exactly the case
 * the error reply describes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.IntegrationDataModel.Model;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.IO;
using Newtonsoft.Json;

namespace ObvoRa.IntegrationService.Modules
{
    public class BaseModule : NancyModule
    {
        protected readonly IAdministrationUnitOfWorkFactory AdminUnitOfWorkFactory;
        private readonly ILog _logger = LogManager.GetLogger(typeof(BaseModule));

        public BaseModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory)
        {
            AdminUnitOfWorkFactory = adminUnitOfWorkFactory;
        }

        protected Response GetResponseForEmptyCompany(string companyName)
        {
            // A failure is marked by Result -1 with a single error whose message names the
            // requested company; Nancy's AsJson serializes it.
            var model = new OperationResult
            {
                Result = -1,
                Errors = new List<OperationError>
                {
                    new OperationError
                    {
                        Message = "Brak firmy o nazwie " + companyName
                    }
                }
            };

            return Response.AsJson(model);
        }

        protected CompanyConfigurationEntity GetCompanyByName(string companyName)
        {
            // A null or empty name returns null without opening a connection.
            if (string.IsNullOrEmpty(companyName))
            {
                return null;
            }

            using (var unitOfWork = AdminUnitOfWorkFactory.CreateNewConnection(true))
            {
                var companies = unitOfWork.Companies.GetAll();

                // All companies are read and the first whose CompanyName equals the name is
                // returned, so duplicate names resolve to whichever comes first. A miss is logged
                // as a warning and returns null.
                var company = companies.FirstOrDefault(x => x.CompanyName == companyName);

                if (company == null)
                {
                    _logger.Warn("Brak firmy o nazwie " + companyName);
                }

                return company;
            }
        }
    }
}
