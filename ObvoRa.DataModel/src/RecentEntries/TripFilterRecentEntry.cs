/*
 * Remembers the last chosen trip filter separately for each owner type and stores the enum as
 * text.
 */
using System;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.RecentEntries
{
    public class TripFilterRecentEntry : RecentEntryValueBase<TripFilter>
    {
        private readonly object _parent;

        public TripFilterRecentEntry(IUnitOfWorkFactory unitOfWorkFactory, object parent)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
            _parent = parent;
        }

        /// <summary>
        /// The key is the parent's runtime type name plus "_TripFilter", so all instances of one
        /// parent type share a value. A null parent throws here.
        /// </summary>
        public override ConfigurationName ConfigurationName => new ConfigurationName(_parent.GetType().Name + "_TripFilter");

        public override TripFilter DefaultValue => TripFilter.Started;

        protected override TripFilter ParseValue(string value)
        {
            // Enum.TryParse also accepts numeric text. Any text it cannot parse falls back to
            // Started.
            if (Enum.TryParse(value, out TripFilter result))
            {
                return result;
            }

            return this.DefaultValue;
        }
    }
}
