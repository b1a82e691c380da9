/*
 * Checks UserAccessManager's grant table by making the test class itself the logged-user service
 * the manager is built with. Each case sets the private user field, then builds a fresh manager
 * over this instance and asks about one operation; GetLoggedUser returns that field. The other
 * interface members do nothing: logins are ignored, and no company or forced license is ever
 * returned.
 */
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
        /// <summary>
        /// Null until a theory case sets it; xUnit creates a new class instance for each test, so
        /// the fact below always sees it unset.
        /// </summary>
        private User _user;

        [Theory]
        [InlineData(UserRole.CompanyAdministrator, UserOperation.EditAdditionalBonusRates, true)]
        [InlineData(UserRole.SecondLevelSupport, UserOperation.EditAdditionalBonusRates, false)]
        [InlineData(UserRole.SecondLevelSupport, UserOperation.AccessConfiguration, true)]
        [InlineData(UserRole.Operator, UserOperation.AccessTimesheet, true)]
        [InlineData(UserRole.Operator, UserOperation.EditAdditionalBonusRates, false)]
        [InlineData(UserRole.Auditor, UserOperation.AccessViolations, true)]
        [InlineData(UserRole.Auditor, UserOperation.AccessImport, false)]
        [InlineData(UserRole.Analyst, UserOperation.AccessImport, true)]
        [InlineData(UserRole.Analyst, UserOperation.AccessTrips, false)]
        [InlineData(UserRole.Admin, UserOperation.AccessActivities, false)]
        public void RolesAreGrantedTheirOperations(UserRole role, UserOperation operation, bool granted)
        {
            // Login stays fixed and only Role varies across the cases; for example, an Analyst is
            // expected to get AccessImport but not AccessTrips.
            _user = new User { Login = "tester", Role = role };
            Assert.Equal(granted, new UserAccessManager(this).CheckAccess(operation));
        }

        [Fact]
        public void NobodyLoggedInGetsNothing()
        {
            // No user was set, so GetLoggedUser returns null and the expected answer is a denial.
            Assert.False(new UserAccessManager(this).CheckAccess(UserOperation.AccessActivities));
        }

        User ILoggedUserService.GetLoggedUser() => _user;
        void ILoggedUserService.LogUser(User loggedUser, CompanyConfiguration company) { }
        void ILoggedUserService.LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense) { }
        CompanyConfiguration ILoggedUserService.GetCompany() => null;
        void ILoggedUserService.RefreshCompany(CompanyConfiguration company) { }
        int? ILoggedUserService.GetForcedLicense() => null;
        /// <summary>
        /// Null-conditional: with no user the comparison is null against SystemAdministrator, which
        /// is false, so nobody logged in counts as admin.
        /// </summary>
        bool ILoggedUserService.IsUserAdmin() => _user?.Role == UserRole.SystemAdministrator;
    }
}
