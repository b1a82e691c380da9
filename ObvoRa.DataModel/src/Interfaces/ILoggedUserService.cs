/*
 * Contract for the logged-in session: LogUser records the user and company configuration,
 * optionally with a forced license number, and the getters, RefreshCompany and IsUserAdmin read or
 * replace that state.
 */
using ObvoRa.DataModel.Containers.Administration;

namespace ObvoRa.DataModel.Interfaces
{
    public interface ILoggedUserService
    {
        void LogUser(User loggedUser, CompanyConfiguration company);
        void LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense);
        User GetLoggedUser();
        CompanyConfiguration GetCompany();
        void RefreshCompany(CompanyConfiguration company);
        int? GetForcedLicense();
        bool IsUserAdmin();
    }
}
