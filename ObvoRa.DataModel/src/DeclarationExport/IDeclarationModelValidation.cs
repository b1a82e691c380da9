/*
 * Validates a company, a driver and the active contract for a declaration, returning a string
 * result.
 */
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.DeclarationExport
{
    public interface IDeclarationModelValidation
    {
        string Validate(Company company, Driver driver, DriverContract activeContract);
    }
}
