/*
 * Checks, in order, that a company name is given, that the company exists, that its database
 * exists and that the database is compatible with the model. The first failing check returns an
 * OperationResult with Result -1 and one error message whose Field is unset. Passing every check
 * returns null rather than a result. The company lookup uses its own short-lived administration
 * connection. The database checks go through TachoDatabaseMigrator, which is built from the
 * company's unique identifier.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation;
using System.Linq;
using ObvoRa.IntegrationDataModel.Model;
using System.Collections.Generic;

namespace ObvoRa.IntegrationDataModel.Validators
{
    public class DatabaseValidator
    {
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IAdministrationUnitOfWorkFactory _adminUnitOfWorkFactory;


        public DatabaseValidator(IObvoRaContextFactory contextFactory, IUnitOfWorkFactory unitOfWorkFactory, IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory)
        {
            _contextFactory = contextFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
            _adminUnitOfWorkFactory = adminUnitOfWorkFactory;
        }

        public OperationResult ValidateDatabase(string companyName)
        {
            if (string.IsNullOrEmpty(companyName))
            {
                return new OperationResult
                {
                    Errors = new List<OperationError>
                    {
                        new OperationError { Message = "Identyfikator firmy nie może być pusty." },
                    },
                    Result = -1
                };
            }

            var company = GetCompanyByName(companyName);

            if (company == null)
            {
                return new OperationResult
                {
                    Errors = new List<OperationError>
                    {
                        new OperationError { Message = $"Brak firmy o nazwie {companyName}." },
                    },
                    Result = -1
                };
            }

            var uniqueIdentifier = company.UniqueIdentifier;
            // The context factory is pointed at the company's database before the migrator checks
            // run, and it keeps this name whether or not those checks pass.
            _contextFactory.DatabaseName = uniqueIdentifier;

            var tachoDatabaseMigrator = new TachoDatabaseMigrator(uniqueIdentifier, _unitOfWorkFactory);

            if (!tachoDatabaseMigrator.DatabaseExists())
            {
                return new OperationResult
                {
                    Errors = new List<OperationError>
                    {
                        new OperationError { Message = "Baza danych firmy nie istnieje." },
                    },
                    Result = -1
                };
            }

            // Compatibility is checked only once the database is known to exist.
            if (!tachoDatabaseMigrator.IsDatabaseCompatibleWithModel())
            {
                return new OperationResult
                {
                    Errors = new List<OperationError>
                    {
                        new OperationError { Message = "Baza danych znajduje się w nieprawidłowej wersji." },
                    },
                    Result = -1
                };
            }

            return null;
        }

        /// <summary>
        /// Opens an administration unit of work, passing true to CreateNewConnection, and disposes
        /// it on exit. FirstOrDefault runs the query before disposal and returns the first exact
        /// name match, or null if none matches.
        /// </summary>
        private CompanyConfigurationEntity GetCompanyByName(string companyName)
        {
            if (string.IsNullOrEmpty(companyName))
                return null;
            using (var unitOfWork = _adminUnitOfWorkFactory.CreateNewConnection(true))
            {
                return unitOfWork.Companies.GetAll().FirstOrDefault(x => x.CompanyName == companyName);
            }
        }
    }
}
