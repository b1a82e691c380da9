using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Driver source places writer. 
    /// Writes driver place data changes in driver sources to storage.
    /// </summary>
    public class DriverSourcePlacesWriter : DriverSourceBaseWriter<DriverPlace>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSourcePlacesWriter"/> class.
        /// </summary>
        /// <param name="userModifiedStorage">
        /// The user modified places storage.
        /// </param>
        public DriverSourcePlacesWriter(
            IUserModifiedEventsStorage<DriverPlace> userModifiedStorage)
            : base(userModifiedStorage)
        {
        }
    }
}
