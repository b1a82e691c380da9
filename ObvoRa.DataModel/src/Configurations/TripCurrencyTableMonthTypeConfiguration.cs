/*
 * The setting for which month's currency table trips use. It offers three choices labelled by
 * their enum descriptions, and FromCurrentMonth is the default.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Helpers;

namespace ObvoRa.DataModel.Configurations
{
    public class TripCurrencyTableMonthTypeConfiguration : DictionaryConfigurationValueBase<TripMonthType>
    {
        readonly Dictionary<string, TripMonthType> _availableValues;

        public TripCurrencyTableMonthTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
            // Labels come from GetDescription, but storage holds enum names, because the base
            // writes value.ToString() and ParseValue matches on names.
            _availableValues = new Dictionary<string, TripMonthType>
            {
                { TripMonthType.FromCurrentMonth.GetDescription(), TripMonthType.FromCurrentMonth },
                { TripMonthType.FromTripStart.GetDescription(), TripMonthType.FromTripStart },
                { TripMonthType.FromTripEnd.GetDescription(), TripMonthType.FromTripEnd }
            };
        }

        public override IDictionary<string, TripMonthType> AvailableValues => _availableValues;

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripCurrencyTableMonthTypeConfiguration");

        public override TripMonthType DefaultValue => TripMonthType.FromCurrentMonth;

        protected override TripMonthType ParseValue(string value)
        {
            // An empty entry, or one that matches no enum name, yields FromCurrentMonth instead of
            // throwing. For example, "FromTripEnd" gives FromTripEnd, but "fromtripend" gives
            // FromCurrentMonth because the comparison is case-sensitive.
            if (String.IsNullOrEmpty(value))
                return TripMonthType.FromCurrentMonth;
            foreach (var itemTypes in Enum.GetValues(typeof(TripMonthType)))
                if (itemTypes.ToString() == value)
                    return (TripMonthType) itemTypes;
            return TripMonthType.FromCurrentMonth;
        }
    }
}
