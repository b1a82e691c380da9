/*
 * A bindable user record holding a login, role, name and surname, with a display name joined from
 * the last two.
 */
namespace ObvoRa.DataModel.Containers.Administration
{
    using ObvoRa.DataAccess.Entities.Administration;
    using ObvoRa.DataModel.Validation;

    public class User : ModelErrorInfoBase
    {
        private string _login;
        private UserRole _role;
        private string _name;
        private string _surname;

        /// <summary>
        /// A plain auto-property that raises no change notification.
        /// </summary>
        public long UserId { get; set; }

        public string Login
        {
            get
            {
                return _login;
            }
            set
            {
                _login = value;
                NotifyOfPropertyChange(() => Login);
            }
        }

        public UserRole Role
        {
            get
            {
                return _role;
            }
            set
            {
                _role = value;
                NotifyOfPropertyChange(() => Role);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Surname
        {
            get
            {
                return _surname;
            }
            set
            {
                _surname = value;
                NotifyOfPropertyChange(() => Surname);
            }
        }

        /// <summary>
        /// Name or Surname changes raise no notification for FullName. A null Name gives a leading
        /// space, as in " Surname".
        /// </summary>
        public string FullName
        {
            get
            {
                // Joining with a char keeps one space even when both parts are null.
                return Name + ' ' + Surname;
            }
        }
    }
}
