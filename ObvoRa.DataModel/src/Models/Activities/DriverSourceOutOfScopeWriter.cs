using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Driver source of scope changes  writer. 
    /// Writes driver of scope data changes in driver sources to storage.
    /// Contains driver at start and end of scope data. (Driver or second driver)
    /// </summary>
    public class DriverSourceOutOfScopeWriter : DriverSourceBaseWriter<OutOfScope>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSourceOutOfScopeWriter"/> class.
        /// </summary>
        /// <param name="userModifiedStorage">
        /// The user modified out of scope storage.
        /// </param>
        public DriverSourceOutOfScopeWriter(
            IUserModifiedEventsStorage<OutOfScope> userModifiedStorage)
            : base(userModifiedStorage)
        {
        }
    }
}
