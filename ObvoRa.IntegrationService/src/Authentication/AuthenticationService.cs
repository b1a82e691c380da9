/*
 * Checks a login and password against the stored user record, opening a read unit of work for each
 * call and checking the password against the stored hash with BCrypt.
 */
using ObvoRa.DataAccess;
using System.Linq;

namespace ObvoRa.IntegrationService.Authentication
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IAdministrationUnitOfWorkFactory _unitOfWorkFactory;
            
        public AuthenticationService(IAdministrationUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public bool CheckCredentials(Credentials credentials)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection(true))
            {
                // SingleOrDefault throws if more than one user has this login, and the token
                // provider's catch turns that into an error response.
                var user = unitOfWork.Users.Find(x => x.Login == credentials.Login).SingleOrDefault();

                if (user == null)
                    return false;

                // A user with no stored hash passes only when the supplied password is also null
                // or empty.
                if(string.IsNullOrEmpty(user.PasswordHash) && string.IsNullOrEmpty(credentials.Password))
                {
                    return true;
                }

                // A null password becomes an empty string so that BCrypt.Verify always gets a
                // string.
                if (credentials.Password == null)
                    credentials.Password = string.Empty;

                if (string.IsNullOrEmpty(user.PasswordHash) || !BCrypt.Net.BCrypt.Verify(credentials.Password, user.PasswordHash))
                    return false;

                return true;
            }
        }
    }
}
