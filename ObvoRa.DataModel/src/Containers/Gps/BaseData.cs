/*
 * Shared base for parsed GPS and activity records, holding row identity fields and the driver,
 * second driver and vehicle a record belongs to. Only the three reference properties raise
 * PropertyChanged through Caliburn.Micro's PropertyChangedBase; Id, LineId and IsDuplicate are
 * plain auto-properties.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Containers.Gps
{
    public abstract class BaseData : PropertyChangedBase
    {
        public int Id { get; set; }
        public int LineId { get; set; }
        public bool IsDuplicate { get; set; }

        private Driver.Driver _driver;
        public Driver.Driver Driver
        {
            get { return _driver; }
            set
            {
                _driver = value;
                NotifyOfPropertyChange(()=>Driver);
            }
        }

        /// <summary>
        /// GpsData.Copy carries this slot over, while the ActivityData constructors leave it null.
        /// </summary>
        private Driver.Driver _driver2;
        public Driver.Driver Driver2
        {
            get { return _driver2; }
            set
            {
                _driver2 = value;
                NotifyOfPropertyChange(() => Driver2);
            }
        }

        private Vehicle.Vehicle _vehicle;
        public Vehicle.Vehicle Vehicle
        {
            get { return _vehicle; }
            set
            {
                _vehicle = value;
                NotifyOfPropertyChange(()=>Vehicle);
            }
        }
    }
}
