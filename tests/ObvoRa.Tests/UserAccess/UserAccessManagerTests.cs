using System;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.UserAccess;
using Xunit;

namespace ObvoRa.Tests.UserAccess
{
    /// <summary>UserAccessManager: the operations each stored role is granted.</summary>
    public class UserAccessManagerTests : ILoggedUserService
    {
        private User _user;

        [Theory]
        [InlineData(UserRole.Admin, UserOperation.EditAdditionalBonusRates, true)]
        [InlineData(UserRole.Manager, UserOperation.EditAdditionalBonusRates, false)]
        [InlineData(UserRole.Manager, UserOperation.AccessConfiguration, true)]
        [InlineData(UserRole.StandardUser, UserOperation.AccessTimesheet, true)]
        [InlineData(UserRole.StandardUser, UserOperation.EditAdditionalBonusRates, false)]
        [InlineData(UserRole.Forwarder, UserOperation.AccessViolations, true)]
        [InlineData(UserRole.Forwarder, UserOperation.AccessImport, false)]
        [InlineData(UserRole.Importer, UserOperation.AccessImport, true)]
        [InlineData(UserRole.Importer, UserOperation.AccessTrips, false)]
        public void RolesAreGrantedTheirOperations(UserRole role, UserOperation operation, bool granted)
        {
            _user = new User { Login = "tester", Role = role };
            Assert.Equal(granted, new UserAccessManager(this).CheckAccess(operation));
        }

        [Fact]
        public void NobodyLoggedInGetsNothing()
        {
            Assert.False(new UserAccessManager(this).CheckAccess(UserOperation.AccessActivities));
        }

        User ILoggedUserService.GetLoggedUser() => _user;
        void ILoggedUserService.LogUser(User loggedUser, CompanyConfiguration company) { }
        void ILoggedUserService.LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense) { }
        CompanyConfiguration ILoggedUserService.GetCompany() => null;
        void ILoggedUserService.RefreshCompany(CompanyConfiguration company) { }
        int? ILoggedUserService.GetForcedLicense() => null;
        bool ILoggedUserService.IsUserAdmin() => _user?.Role == UserRole.Admin;
    }
}
