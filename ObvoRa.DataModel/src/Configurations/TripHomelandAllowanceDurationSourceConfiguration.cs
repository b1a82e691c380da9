/*
 * The setting that chooses HomelandPart or AllParts as the duration source for homeland
 * allowances. It uses localized labels, and HomelandPart is the default.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripHomelandAllowanceDurationSourceConfiguration : DictionaryConfigurationValueBase<TripHomelandAllowanceDurationSource>
    {
        public TripHomelandAllowanceDurationSourceConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripHomelandAllowanceDurationSourceConfiguration");

        /// <summary>
        /// The two resource labels must differ; otherwise building this dictionary throws on the
        /// duplicate key.
        /// </summary>
        readonly Dictionary<string, TripHomelandAllowanceDurationSource> _availableValues = new Dictionary<string, TripHomelandAllowanceDurationSource> { { Resources.TripHomelandAllowanceDurationSourceHomelandPart, TripHomelandAllowanceDurationSource.HomelandPart }, { Resources.TripHomelandAllowanceDurationSourceAllParts, TripHomelandAllowanceDurationSource.AllParts } };
        public override IDictionary<string, TripHomelandAllowanceDurationSource> AvailableValues => _availableValues;

        public override TripHomelandAllowanceDurationSource DefaultValue => TripHomelandAllowanceDurationSource.HomelandPart;

        /// <summary>
        /// Stored strings are the enum names written by the base class. Enum.Parse is
        /// case-sensitive here, and an unknown name throws an ArgumentException, which the base
        /// logs before returning HomelandPart.
        /// </summary>
        protected override TripHomelandAllowanceDurationSource ParseValue(string value)
        {
            return (TripHomelandAllowanceDurationSource)System.Enum.Parse(typeof(TripHomelandAllowanceDurationSource), value);
        }
    }
}
