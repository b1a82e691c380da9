/*
 * Holds one activity-to-event mapping setting as properties that raise change notifications
 * through NotifyOfPropertyChange. Most setters store and notify on every assignment, even when the
 * value is unchanged. The two time-of-day properties normalise first: they drop seconds and
 * smaller parts and clamp anything above 23:59 to 23:59. TimeTo may also be null.
 */
using System;
using System.Linq.Expressions;
using ObvoRa.DataModel.Validation;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class ActivityToEventMappingsConfiguration : ModelErrorInfoBase
    {
        public string ConfigurationName
        {
            get => _configurationName;
            set
            {
                _configurationName = value;
                NotifyOfPropertyChange(() => ConfigurationName);
            }
        }

        public ActivityToMapType ActivityToMapType
        {
            get => _activityToMapType;
            set
            {
                _activityToMapType = value;
                NotifyOfPropertyChange(() => ActivityToMapType);
            }
        }

        public int OrderIndex
        {
            get => _orderIndex;
            set
            {
                _orderIndex = value;
                NotifyOfPropertyChange(() => OrderIndex);
            }
        }

        public bool IgnoreRests
        {
            get => _ignoreRests;
            set
            {
                _ignoreRests = value;
                NotifyOfPropertyChange(() => IgnoreRests);
            }
        }

        public bool SplitActivity
        {
            get => _splitActivity;
            set
            {
                _splitActivity = value;
                NotifyOfPropertyChange(() => SplitActivity);
            }
        }

        public TimeSpan TimeFrom
        {
            get => _timeFrom;
            set
            {
                // The raw incoming value is compared with the stored, already truncated one.
                // Setting 08:30:15 when 08:30 is stored therefore still passes this check, stores
                // 08:30 again and notifies again.
                if (_timeFrom == value) return;
                // Only days, hours and minutes are kept. For example 1.02:30:45 becomes
                // 1.02:30:00, and the clamp below then turns it into 23:59 because it exceeds
                // 23:59.
                _timeFrom = new TimeSpan(value.Days, value.Hours, value.Minutes, 0);
                if (_timeFrom > new TimeSpan(23, 59, 0))
                {
                    _timeFrom = new TimeSpan(23, 59, 0);
                }

                NotifyOfPropertyChange(() => TimeFrom);
            }
        }

        public TimeSpan? TimeTo
        {
            get => _timeTo;
            set
            {
                if (_timeTo == value) return;

                // Null is stored as it is and skips the truncation and clamp, which read
                // value.Value and would throw on null.
                if (value == null)
                {
                    _timeTo = null;
                    NotifyOfPropertyChange(() => TimeTo);
                    return;
                }

                // This uses the same normalisation as TimeFrom. 25:10:30 becomes 1.01:10:00 and is
                // clamped to 23:59, while 07:45:59 becomes 07:45.
                _timeTo = new TimeSpan(value.Value.Days, value.Value.Hours, value.Value.Minutes, 0);
                if (_timeTo > new TimeSpan(23, 59, 0))
                {
                    _timeTo = new TimeSpan(23, 59, 0);
                }

                NotifyOfPropertyChange(() => TimeTo);
            }
        }

        public MappingActivityDestination MappingActivityDestination
        {
            get => _mappingActivityDestination;
            set
            {
                _mappingActivityDestination = value;
                NotifyOfPropertyChange(() => MappingActivityDestination);
            }
        }

        private string _configurationName;

        private ActivityToMapType _activityToMapType;

        private int _orderIndex;

        private bool _ignoreRests;

        private bool _splitActivity;

        private TimeSpan _timeFrom;

        private TimeSpan? _timeTo;

        private MappingActivityDestination _mappingActivityDestination;
    }
}
