/*
 * A two-choice setting for generating trip accommodation invoices. It is stored as the enum name
 * of TripAccommodationInvoiceMode and parsed back with Enum.Parse; an unknown name throws, and the
 * base class then falls back to the default.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Configurations
{
    public class TripAccommodationInvoiceGenerationConfiguration : DictionaryConfigurationValueBase<TripAccommodationInvoiceMode>
    {
        private readonly ObvoRaVersionModel _versionModel;

        public TripAccommodationInvoiceGenerationConfiguration(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
            // Created once here and queried again on each DefaultValue read.
            _versionModel = modelCreator.Create<ObvoRaVersionModel>();
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripAccommodationInvoiceGenerationConfiguration");

        readonly Dictionary<string, TripAccommodationInvoiceMode> _availableValues = new Dictionary<string, TripAccommodationInvoiceMode> { { "Nie", TripAccommodationInvoiceMode.Off }, { "Tak", TripAccommodationInvoiceMode.On } };

        public override IDictionary<string, TripAccommodationInvoiceMode> AvailableValues => _availableValues;

        public override TripAccommodationInvoiceMode DefaultValue
        {
            get => _versionModel?.GetInitialDatabaseVersion() >= new System.Version(2, 3, 102, 0) ? TripAccommodationInvoiceMode.Off : TripAccommodationInvoiceMode.On;
        }

        protected override TripAccommodationInvoiceMode ParseValue(string value)
        {
            return (TripAccommodationInvoiceMode)System.Enum.Parse(typeof(TripAccommodationInvoiceMode), value);
        }
    }
}
