/*
 * Holds one driver's day for display: the raw activity list, hourly summaries built from it,
 * business-trip bands, and day flags such as day type, info text and violations. Setting
 * ActivitiesInDay rebuilds CardActivities and TachographActivities through FillInActivityInfo and
 * then raises change notifications. ActualizeBusinessTripInfo is called separately to add two-hour
 * business-trip bands. Both builders cut the day into fixed slots starting at
 * ActivityDayLocalTimeDate and merge neighbouring equal slots into runs with a Count. The Info and
 * DayType setters mark the day as changed until Reset clears the flags.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Attestation;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Trips;
using ObvoRa.Localization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverDayActivity : DayActivityBase, IContentComparable<DriverDayActivity>, IObjectDayActivity
    {



        #region Properties

        /// <summary>
        /// Backing field for ActivitiesInDay. It stays null until assigned, and FillInActivityInfo
        /// treats null like an empty day.
        /// </summary>
        private List<DriverActivity.DriverActivity> _activitiesInDay = null;



        /// <summary>
        /// Runs of hourly card-side sources, where each entry covers Count consecutive hours. This
        /// list is replaced by a new one whenever ActivitiesInDay is set to a non-empty list.
        /// </summary>
        public List<MergedActivitySource> CardActivities { get; set; }
        public List<MergedActivitySource> TachographActivities { get; set; }
        public List<MergedActivitySource> NoAcitivities { get; set; }
        /// <summary>
        /// Runs of two-hour business-trip slots, appended by ActualizeBusinessTripInfo.
        /// </summary>
        public List<MergedBusinessTripInfo> BusinessTripInfo { get; set; }


        /// <summary>
        /// Recomputed from TachographActivities at the end of each FillInActivityInfo call.
        /// </summary>
        public bool HasTachographActivities { get; set; } = false;

        public DriverDayActivity()
        {
            CardActivities = new List<MergedActivitySource>();
            TachographActivities = new List<MergedActivitySource>();
            NoAcitivities = new List<MergedActivitySource>();
            BusinessTripInfo = new List<MergedBusinessTripInfo>();
        }

        /// <summary>
        /// Splits the day into 12 two-hour slots, marks each slot as covered by a business trip or
        /// not, and appends run-length entries to BusinessTripInfo. A null list leaves
        /// BusinessTripInfo unchanged. The list is not cleared first, so a new run can extend the
        /// last entry already in it.
        /// </summary>
        public void ActualizeBusinessTripInfo(List<Trip> businessTrips)
        {
            if (businessTrips == null)
            {
                return;
            }

            const int hourInterval = 2;
            // 24 / 2 gives 12 slots. hourInterval must divide 24, or the last hours of the day are
            // left out.
            const int maxGap = 24 / hourInterval;
            bool[] businessTripPresent = new bool[maxGap];

            // Slot bounds start at the day's local date passed through ConvertToUniversalTime.
            // They are compared directly with each trip's StartDate and EndDate.
            var startTime = ActivityDayLocalTimeDate.ConvertToUniversalTime();
            for (int i = 0; i < maxGap; i++)
            {
                var currentStartTimeGap = startTime.AddHours(i * hourInterval);
                var currentEndTimeGap = currentStartTimeGap.AddHours(hourInterval);
                // Half-open overlap test: a trip that ends exactly at a slot's start, or starts
                // exactly at its end, does not count for that slot.
                var businessTripsInGap = businessTrips.Where(v => v.StartDate < currentEndTimeGap && v.EndDate > currentStartTimeGap).ToList();

                bool isBusinessTrip = businessTripsInGap.Any();
                businessTripPresent[i] = isBusinessTrip;

                var buffer = new StringBuilder();

                foreach (Trip businessTrip in businessTripsInGap)
                {
                    // Each trip block ends without a line break, so this call ends the previous
                    // block's last line before the next block starts. The finished text has no
                    // trailing newline.
                    if (buffer.Length > 0)
                    {
                        buffer.AppendLine();
                    }

                    // An empty or null registration label shows as a dash, and a trip with no
                    // DestinationCountry shows the many-countries text.
                    string vehicleName = !string.IsNullOrEmpty(businessTrip.VehicleRegistrationNumberLabel)
                        ? businessTrip.VehicleRegistrationNumberLabel : "-";
                    string destiniationCountry = businessTrip.DestinationCountry?.Name ?? Resources.ManyDestinationCountries;

                    buffer.AppendLine(Resources.BusinessTrip);
                    buffer.AppendLine();
                    buffer.AppendLine(Resources.TripNumber + ": " + businessTrip.TripNumber);
                    buffer.AppendLine(Resources.Vehicle + ": " + vehicleName);
                    buffer.Append(Resources.Country + ": " + destiniationCountry);
                }

                MergedBusinessTripInfo lastBusinessTripInfo = BusinessTripInfo.LastOrDefault();

                // Run-length merge on IsPresent only. For example, slots
                // false,false,true,true,true followed by seven false give the entries (false,2),
                // (true,3), (false,7). A merged run keeps the text of its first slot, so a
                // different trip in a later slot of the same run is not shown.
                if (lastBusinessTripInfo == null || lastBusinessTripInfo.IsPresent != isBusinessTrip)
                {
                    BusinessTripInfo.Add(new MergedBusinessTripInfo()
                    {
                        IsPresent = isBusinessTrip,
                        Count = 1,
                        Text = buffer.ToString()
                    });
                }
                else
                {
                    lastBusinessTripInfo.Count++;
                }
            }
        }

        /// <summary>
        /// Classifies each of the 24 hours into a card source and a tachograph source, then stores
        /// both as runs. It reads the activities from driverDay but the day start from this
        /// instance; the only caller passes this.
        /// </summary>
        private void FillInActivityInfo(DriverDayActivity driverDay)
        {
            const int hourInterval = 1;
            const int maxGap = 24 / hourInterval;

            // Any slot that no branch below assigns keeps the enum's default value.
            ActivitySource[] driverActivity = new ActivitySource[maxGap];
            ActivitySource[] vehicleActivity = new ActivitySource[maxGap];


            // With no activities, the previous CardActivities and TachographActivities stay in
            // place, and HasTachographActivities below is recomputed from them.
            if (driverDay != null && driverDay.ActivitiesInDay != null && driverDay.ActivitiesInDay.Count > 0)
            {
                var startTime = ActivityDayLocalTimeDate.ConvertToUniversalTime();
                for (int i = 0; i < maxGap; i++)
                {
                    var currentStartTimeGap = startTime.AddHours(i);
                    var currentEndTimeGap = currentStartTimeGap.AddHours(1);
                    // Uses the same half-open overlap test as the business-trip slots, but one
                    // hour wide. An activity spanning several hours counts in each of them.
                    var activitiesInHourGap = driverDay.ActivitiesInDay.Where(v => v.StartTime < currentEndTimeGap && v.EndTime > currentStartTimeGap).ToList();

                    // Card-side precedence, first match wins: any NoData in the hour, then a chart
                    // source (Analog), then a file source (File), then all card activities being
                    // Rest, otherwise Driver. So an hour holding both a chart activity and a rest
                    // becomes Analog.
                    if (activitiesInHourGap.Any(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.NoData))
                    {
                        driverActivity[i] = ActivitySource.NoData;
                    }
                    else if (activitiesInHourGap.Any(v => v.DriverCardActivityPresent))
                    {
                        var driverAvailableValues = activitiesInHourGap.Where(v => v.DriverCardActivityPresent);
                        if (driverAvailableValues.Any(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            driverActivity[i] = ActivitySource.NoData;
                        }
                        else if (driverAvailableValues.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.TachographChart))
                        {
                            driverActivity[i] = ActivitySource.Analog;
                        }
                        else if (driverAvailableValues.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.File))
                        {
                            driverActivity[i] = ActivitySource.File;
                        }
                        else if (driverAvailableValues.All(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.Rest))
                        {
                            driverActivity[i] = ActivitySource.Rest;
                        }
                        else if (driverAvailableValues.Any(v => v.Changed && (v.Type != DriverActivity.DriverActivity.ActivityTypes.Work || (v.Type == DriverActivity.DriverActivity.ActivityTypes.Work && v.Duration > TimeSpan.FromMinutes(1)))))
                        {
                            driverActivity[i] = ActivitySource.Driver;
                        }
                        else if (driverAvailableValues.Any(v => v.Type != DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            driverActivity[i] = ActivitySource.Driver;
                        }
                    }
                    else
                    {
                        // An hour with no card-present activity counts as NoData on the card row.
                        driverActivity[i] = ActivitySource.NoData;
                    }

                    // The tachograph row is only set when some activity in the hour has
                    // VehicleActivityPresent. Otherwise the slot keeps its default and is not
                    // forced to NoData. Precedence here is NoData, then Analog, then File, then
                    // Tachograph.
                    if (activitiesInHourGap.Any(v => v.VehicleActivityPresent))
                    {
                        var vehcileAvailableValues = activitiesInHourGap.Where(v => v.VehicleActivityPresent);
                        if (vehcileAvailableValues.Any(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleActivity[i] = ActivitySource.NoData;
                        }
                        else if (vehcileAvailableValues.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.TachographChart))
                        {
                            vehicleActivity[i] = ActivitySource.Analog;
                        }
                        else if (vehcileAvailableValues.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.File))
                        {
                            vehicleActivity[i] = ActivitySource.File;
                        }
                        else if (vehcileAvailableValues.Any(v => v.Changed && (v.Type != DriverActivity.DriverActivity.ActivityTypes.Work || (v.Type == DriverActivity.DriverActivity.ActivityTypes.Work && v.Duration > TimeSpan.FromMinutes(1)))))
                        {
                            vehicleActivity[i] = ActivitySource.Tachograph;
                        }
                        else if (vehcileAvailableValues.Any(v => v.Type != DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleActivity[i] = ActivitySource.Tachograph;
                        }
                    }
                }

                // Fresh lists replace the old ones, so runs from an earlier assignment never mix
                // into this day's result.
                CardActivities = new List<MergedActivitySource>();
                TachographActivities = new List<MergedActivitySource>();

                for (int i = 0; i < maxGap; i++)
                {
                    ActivitySource driverValue = driverActivity[i];
                    MergedActivitySource lastDriverValueInfo = CardActivities.LastOrDefault();

                    // Same run-length merge as in ActualizeBusinessTripInfo. Hours 0-5 NoData,
                    // 6-13 Driver and 14-23 NoData give three entries with counts 6, 8 and 10,
                    // whose sum is always 24.
                    if (lastDriverValueInfo == null || lastDriverValueInfo.Source != driverValue)
                    {
                        CardActivities.Add(new MergedActivitySource()
                        {
                            Source = driverValue,
                            Count = 1
                        });
                    }
                    else
                    {
                        lastDriverValueInfo.Count++;
                    }

                    ActivitySource vehicleValue = vehicleActivity[i];
                    MergedActivitySource lastVehicleValueInfo = TachographActivities.LastOrDefault();

                    if (lastVehicleValueInfo == null || lastVehicleValueInfo.Source != vehicleValue)
                    {
                        TachographActivities.Add(new MergedActivitySource()
                        {
                            Source = vehicleValue,
                            Count = 1
                        });
                    }
                    else
                    {
                        lastVehicleValueInfo.Count++;
                    }
                }


            }

            // This runs outside the guard above, so it also runs on an empty day. Any run whose
            // source is not Empty makes it true.
            HasTachographActivities = TachographActivities.Any(t => t.Source != ActivitySource.Empty);
            NotifyOfPropertyChange(() => HasTachographActivities);
        }

        public List<DriverActivity.DriverActivity> ActivitiesInDay
        {
            get => _activitiesInDay;
            set
            {
                // The field must be set before FillInActivityInfo runs, because that method reads
                // the new list back through this property.
                _activitiesInDay = value;


                FillInActivityInfo(this);

                // Notifications are raised after the rebuild, so bindings read the finished lists.
                NotifyOfPropertyChange(() => CardActivities);
                NotifyOfPropertyChange(() => TachographActivities);
                NotifyOfPropertyChange(() => NoAcitivities);

            }
        }
        public bool ManualEntry { get; set; }

        public int ViolationCount { get; set; }
        /// <summary>
        /// True once ViolationCount is 1 or more; zero or a negative count means no violations.
        /// </summary>
        public bool Violations => ViolationCount > 0;

        /// <summary>
        /// ViolationCount is inserted as the first format argument of the localized ViolationInfo
        /// text.
        /// </summary>
        public string ViolationInfo => string.Format(ObvoRa.Localization.Properties.Resources.ViolationInfo, ViolationCount);

        public List<VehicleRegistrationNumber> VehicleRegistrationNumbers
        {
            get
            {
                if (ActivitiesInDay != null)
                {
                    // Drops null registration numbers and removes duplicates using the type's own
                    // equality. The result is an empty list when ActivitiesInDay is empty.
                    return ActivitiesInDay.Select(i => i.VehicleRegistrationNumber).Where(regNumber => regNumber != null).Distinct().ToList();
                }
                else
                {
                    return null;
                }
            }
        }

        public bool DriverCardReadEvent { get; set; }
        public bool TachographReadEvent { get; set; }


        private string _info;
        public string Info
        {
            get => _info;
            set
            {
                _info = value;
                NotifyOfPropertyChange(() => Info);
                NotifyOfPropertyChange(() => InfoPresent);

                // Marks the day as changed but not as changed by the user, unlike the DayType
                // setter.
                IsChanged = true;
            }
        }

        private string _relatedCoDrivers;

        public string RelatedCoDrivers
        {
            get => _relatedCoDrivers;
            set
            {
                _relatedCoDrivers = value;
                NotifyOfPropertyChange(() => RelatedCoDrivers);
            }
        }
        public bool InfoPresent => !string.IsNullOrEmpty(Info);


        /// <summary>
        /// These attestation and contract flags are plain stores: they raise no notification and
        /// leave IsChanged as it is.
        /// </summary>
        private bool _hasAttestation;
        public bool HasAttestation
        {
            get => _hasAttestation;
            set
            {
                _hasAttestation = value;
            }
        }

        private bool _isContractStartDate;
        public bool IsContractStartDate
        {
            get => _isContractStartDate;
            set
            {
                _isContractStartDate = value;
            }
        }

        private bool _isContractEndDate;
        public bool IsContractEndDate
        {
            get => _isContractEndDate;
            set
            {
                _isContractEndDate = value;
            }
        }

        private bool _isAnnexDate;
        public bool IsAnnexDate
        {
            get => _isAnnexDate;
            set
            {
                _isAnnexDate = value;
            }
        }

        private AttestationType _attestationType = AttestationType.None;
        public AttestationType AttestationType
        {
            get => _attestationType;
            set
            {
                _attestationType = value;
            }
        }

        DriverDayType _initialDayType = DriverDayType.None;
        /// <summary>
        /// A separate store that the DayType setter does not touch.
        /// </summary>
        public DriverDayType InitialDayType { get => _initialDayType; set => _initialDayType = value; }

        DriverDayType _dayType = DriverDayType.None;
        public DriverDayType DayType
        {
            get => _dayType;
            set
            {
                _dayType = value;
                NotifyOfPropertyChange(() => DayType);
                NotifyOfPropertyChange(() => DayTypePresent);

                // Any assignment sets both IsChanged and IsChangedByUser, even when the value is
                // the same as before.
                IsChanged = true;
                IsChangedByUser = true;
            }
        }

        public DateTime? PreferedReturningDayDate { get; set; } = null;


        /// <summary>
        /// Writes the field directly, so no notification is raised and neither change flag is set,
        /// unlike the DayType setter.
        /// </summary>
        public void SetDayType(DriverDayType dayType)
        {
            _dayType = dayType;
        }

        /// <summary>
        /// Works like SetDayType for the info text; InfoPresent is not notified either.
        /// </summary>
        public void SetInfo(string info)
        {
            _info = info;
        }

        /// <summary>
        /// Only the Info and DayType setters set this flag, and only Reset clears it.
        /// </summary>
        public bool IsChanged { get; private set; } = false;
        public bool IsChangedByUser { get; set; } = false;

        public void Reset()
        {
            IsChanged = false;
            IsChangedByUser = false;
        }

        public bool DayTypePresent => DayType != DriverDayType.None;

        #endregion

        #region Implementation of IContentComparable<DriverDayActivity>

        /// <summary>
        /// Coarse comparison: Info and DayType count only by being present or absent, and
        /// ActivitiesInDay only by its count. other must not be null, since its members are read
        /// without a check.
        /// </summary>
        public bool ContentEquals(DriverDayActivity other)
        {
            if (ActivityDayLocalTimeDate != other.ActivityDayLocalTimeDate
                || DriverCardActivityPresent != other.DriverCardActivityPresent
                || CoDriverCardActivityPresent != other.CoDriverCardActivityPresent
                || VehicleActivityPresent != other.VehicleActivityPresent
                || ManualEntry != other.ManualEntry
                || ViolationCount != other.ViolationCount
                || DriverCardReadEvent != other.DriverCardReadEvent
                || InfoPresent != other.InfoPresent
                || DayTypePresent != other.DayTypePresent
                )
            {
                return false;
            }

            if (!AreEqual(ActivitiesInDay, other.ActivitiesInDay))
            {
                return false;
            }

            return true;
        }

        private bool AreEqual(List<DriverActivity.DriverActivity> firstActivities, List<DriverActivity.DriverActivity> secondActivities)
        {
            if (firstActivities == null && secondActivities == null)
            {
                return true;
            }

            if (firstActivities == null || secondActivities == null)
            {
                return false;
            }

            // Lists compare by length only, so two lists of three different activities count as
            // equal. Two nulls are equal, while one null and one list are not.
            return firstActivities.Count == secondActivities.Count;
        }
        #endregion
    }
}
