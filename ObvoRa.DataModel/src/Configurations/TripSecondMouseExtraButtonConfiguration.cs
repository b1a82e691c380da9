/*
 * The setting that picks the delegation marker for the second extra mouse button, or none. The
 * empty-string label stands for no marker, and null is the default. The other labels are the enum
 * names themselves, so each label matches its stored text.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Helpers;

namespace ObvoRa.DataModel.Configurations
{
    public class TripSecondMouseExtraButtonConfiguration : DictionaryConfigurationValueBase<DelegationMarkerType?>
    {
        public TripSecondMouseExtraButtonConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripSecondMouseExtraButtonConfiguration");

        readonly Dictionary<string, DelegationMarkerType?> _availableValues = new Dictionary<string, DelegationMarkerType?> { { string.Empty, null }, { DelegationMarkerType.Begin.ToString(), DelegationMarkerType.Begin }, { DelegationMarkerType.End.ToString(), DelegationMarkerType.End }, { DelegationMarkerType.CountryChange.ToString(), DelegationMarkerType.CountryChange }, { DelegationMarkerType.Arrive.ToString(), DelegationMarkerType.Arrive }, { DelegationMarkerType.Leave.ToString(), DelegationMarkerType.Leave }, { DelegationMarkerType.ExcludeBegin.ToString(), DelegationMarkerType.ExcludeBegin }, { DelegationMarkerType.ExcludeEnd.ToString(), DelegationMarkerType.ExcludeEnd } };
        public override IDictionary<string, DelegationMarkerType?> AvailableValues => _availableValues;

        public override DelegationMarkerType? DefaultValue => null;

        /// <summary>
        /// Round trip: setting null stores the empty string, since a nullable with no value
        /// converts to "". Reading "" returns null here before Enum.Parse could throw, and null is
        /// an allowed value. "Begin" parses to Begin.
        /// </summary>
        protected override DelegationMarkerType? ParseValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            return (DelegationMarkerType?)System.Enum.Parse(typeof(DelegationMarkerType), value);
        }
    }
}
