/*
 * Builds three hour-by-hour source strips for one vehicle day: one for the first driver card, one
 * for the second driver card and one for the vehicle. Assigning ActivitiesInDay,
 * ActivitiesInDaySlot1 or ActivitiesInDaySlot2 reruns FillInActivityInfo. That method sorts each
 * of the 24 hours of the day into an ActivitySource and then merges equal neighbouring hours into
 * MergedActivitySource runs. The setters then announce the three run lists as changed, and the
 * fill sets and announces the two card flags. ContentEquals compares two days by date, presence
 * flags and the ActivitiesInDay entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.Localization;

namespace ObvoRa.DataModel.Containers.Vehicle
{
    /// <summary>
    /// The debugger shows each instance by its local day date.
    /// </summary>
    [DebuggerDisplay("{ActivityDayLocalTimeDate}")]
    public class VehicleDayActivity : DayActivityBase, IContentComparable<VehicleDayActivity>, IObjectDayActivity
    {
        /// <summary>
        /// Run-length list for the first card slot, where each entry holds a Source and the number
        /// of consecutive hours it covers; FillInActivityInfo replaces the whole list.
        /// </summary>
        public List<MergedActivitySource> DriverCard1Activities { get; set; }
        /// <summary>
        /// Same run-length form for the second card slot, built from ActivitiesInDaySlot2.
        /// </summary>
        public List<MergedActivitySource> DriverCard2Activities { get; set; }
        /// <summary>
        /// Same run-length form for the vehicle strip, built from ActivitiesInDay.
        /// </summary>
        public List<MergedActivitySource> TachographActivities { get; set; }

        private List<DriverActivity.DriverActivity> _activitiesInDay;
        private List<DriverActivity.DriverActivity> _activitiesInDaySlot1;
        private List<DriverActivity.DriverActivity> _activitiesInDaySlot2;
        private bool _hasSpeedInfo;

        /// <summary>
        /// Every assignment recomputes the strips from the current values of all three activity
        /// lists. Strips are only rebuilt while this list is non-empty, so the slot lists take
        /// effect only once this one holds entries. Setting the three lists in any order ends with
        /// strips that match all of them.
        /// </summary>
        public List<DriverActivity.DriverActivity> ActivitiesInDay
        {
            get
            {
                return _activitiesInDay;
            }
            set
            {
                _activitiesInDay = value;
                // The fill replaces the three run lists with new instances, so the notifications
                // below are raised after it, for the new objects.
                FillInActivityInfo(this);
                NotifyOfPropertyChange(() => DriverCard1Activities);
                NotifyOfPropertyChange(() => DriverCard2Activities);
                NotifyOfPropertyChange(() => TachographActivities);
            }
        }

        public List<DriverActivity.DriverActivity> ActivitiesInDaySlot1
        {
            get
            {
                return _activitiesInDaySlot1;
            }
            set
            {
                // Slot 1 holds first-driver entries, read in the fill only while ActivitiesInDay
                // is non-empty.
                _activitiesInDaySlot1 = value;
                FillInActivityInfo(this);
                NotifyOfPropertyChange(() => DriverCard1Activities);
                NotifyOfPropertyChange(() => DriverCard2Activities);
                NotifyOfPropertyChange(() => TachographActivities);
            }
        }

        public List<DriverActivity.DriverActivity> ActivitiesInDaySlot2
        {
            get
            {
                return _activitiesInDaySlot2;
            }
            set
            {
                // Slot 2 holds second-driver entries, handled like slot 1.
                _activitiesInDaySlot2 = value;
                FillInActivityInfo(this);
                NotifyOfPropertyChange(() => DriverCard1Activities);
                NotifyOfPropertyChange(() => DriverCard2Activities);
                NotifyOfPropertyChange(() => TachographActivities);
            }
        }

        /// <summary>
        /// The run lists start empty so the card flags read false before any activity list is
        /// assigned.
        /// </summary>
        public VehicleDayActivity()
        {
            DriverCard1Activities = new List<MergedActivitySource>();
            DriverCard2Activities = new List<MergedActivitySource>();
            TachographActivities = new List<MergedActivitySource>();
        }

        /// <summary>
        /// Set by FillInActivityInfo: true when any run of the first card strip has a source other
        /// than NoData.
        /// </summary>
        public bool HasDriverCard1Activities { get; set; }
        public bool HasDriverCard2Activities { get; set; }
        /// <summary>
        /// When ActivitiesInDay is null or empty, the run lists keep their previous contents and
        /// only the two flags are recomputed from them. Otherwise each hour is classified and the
        /// three strips are rebuilt from scratch.
        /// </summary>
        private void FillInActivityInfo(VehicleDayActivity vehicleDay)
        {
            // One slot per hour of the day; an hour no branch assigns keeps the enum's default
            // value.
            ActivitySource[] vehicleSourcedDriver1 = new ActivitySource[24];
            ActivitySource[] vehicleSourcedDriver2 = new ActivitySource[24];
            ActivitySource[] vehicleSourcedVehicle = new ActivitySource[24];
            if (vehicleDay != null && vehicleDay.ActivitiesInDay != null && vehicleDay.ActivitiesInDay.Count > 0)
            {
                // Hour windows are counted from the start of the local day, converted to universal
                // time to match the activities' times.
                DateTime startTimeGap = ActivityDayLocalTimeDate.ConvertToUniversalTime();
                for (int i = 0; i < 24; i++)
                {
                    DateTime currentStartTimeGap = startTimeGap.AddHours(i);
                    DateTime currentEndTimeGap = currentStartTimeGap.AddHours(1);
                    // The overlap test is half-open: an activity from 08:00 to 09:00 lands in
                    // window 8 but not window 9, because its EndTime 09:00 is not after that
                    // window's start. Every listed element must be a VehicleSourceDriverActivity,
                    // since Cast throws on any other type.
                    List<VehicleSourceDriverActivity> vehicleActivitiesInCurrentTimegap = vehicleDay.ActivitiesInDay
                            ?.Where(v => v.StartTime < currentEndTimeGap && v.EndTime > currentStartTimeGap).Cast<VehicleSourceDriverActivity>().ToList() ?? new List<VehicleSourceDriverActivity>();
                    // A null slot list becomes an empty list, so that slot simply finds nothing.
                    List<VehicleSourceDriverActivity> driver1ActivitiesInCurrentTimegap = vehicleDay.ActivitiesInDaySlot1
                            ?.Where(v => v.StartTime < currentEndTimeGap && v.EndTime > currentStartTimeGap).Cast<VehicleSourceDriverActivity>().ToList() ?? new List<VehicleSourceDriverActivity>();
                    List<VehicleSourceDriverActivity> driver2ActivitiesInCurrentTimegap = vehicleDay.ActivitiesInDaySlot2
                            ?.Where(v => v.StartTime < currentEndTimeGap && v.EndTime > currentStartTimeGap).Cast<VehicleSourceDriverActivity>().ToList() ?? new List<VehicleSourceDriverActivity>();

                    // A Crew entry in either slot marks the hour as crewed. A slot with no card
                    // activity in a crewed hour is then set to NoData instead of keeping the
                    // default.
                    bool driversSeparatedInTimegap = driver1ActivitiesInCurrentTimegap.Any(a => a.Crew) || driver2ActivitiesInCurrentTimegap.Any(a => a.Crew);
                    //If driver activity present
                    if (driver1ActivitiesInCurrentTimegap.Any(v => v.DriverCardActivityPresent))
                    {
                        List<VehicleSourceDriverActivity> currentTimeDriver1ActivitiesList = driver1ActivitiesInCurrentTimegap;
                        if (currentTimeDriver1ActivitiesList.Any(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleSourcedDriver1[i] = ActivitySource.NoData;
                        }
                        else if (currentTimeDriver1ActivitiesList.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.TachographChart))
                        {
                            vehicleSourcedDriver1[i] = ActivitySource.Analog;
                        }
                        else if (currentTimeDriver1ActivitiesList.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.File))
                        {
                            vehicleSourcedDriver1[i] = ActivitySource.File;
                        }
                        else if (currentTimeDriver1ActivitiesList.All(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.Rest))
                        {
                            vehicleSourcedDriver1[i] = ActivitySource.Rest;
                        }
                        else if (currentTimeDriver1ActivitiesList.Any(v => v.Changed && (v.Type != DriverActivity.DriverActivity.ActivityTypes.Work ||
                                  (v.Type == DriverActivity.DriverActivity.ActivityTypes.Work && v.Duration > TimeSpan.FromMinutes(1)))))
                        {
                            vehicleSourcedDriver1[i] = ActivitySource.NoData;
                        }
                        else if (currentTimeDriver1ActivitiesList.Any(v => v.Type != DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleSourcedDriver1[i] = ActivitySource.Driver1;
                        }
                    }
                    else if (driversSeparatedInTimegap)
                    {
                        vehicleSourcedDriver1[i] = ActivitySource.NoData;
                    }
                    //if driver 2 activity present
                    if (driver2ActivitiesInCurrentTimegap.Any(v => v.DriverCardActivityPresent))
                    {
                        List<VehicleSourceDriverActivity> currentTimeDriver2ActivitiesList = driver2ActivitiesInCurrentTimegap;
                        if (currentTimeDriver2ActivitiesList.Any(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleSourcedDriver2[i] = ActivitySource.NoData;
                        }
                        else if (currentTimeDriver2ActivitiesList.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.TachographChart))
                        {
                            vehicleSourcedDriver2[i] = ActivitySource.Analog;
                        }
                        else if (currentTimeDriver2ActivitiesList.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.File))
                        {
                            vehicleSourcedDriver2[i] = ActivitySource.File;
                        }
                        else if (currentTimeDriver2ActivitiesList.All(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.Rest))
                        {
                            vehicleSourcedDriver2[i] = ActivitySource.Rest;
                        }
                        else if (currentTimeDriver2ActivitiesList.Any(v => v.Changed && (v.Type != DriverActivity.DriverActivity.ActivityTypes.Work ||
                                  (v.Type == DriverActivity.DriverActivity.ActivityTypes.Work && v.Duration > TimeSpan.FromMinutes(1)))))
                        {
                            vehicleSourcedDriver2[i] = ActivitySource.NoData;
                        }
                        else if (currentTimeDriver2ActivitiesList.Any(v => v.Type != DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleSourcedDriver2[i] = ActivitySource.Driver2;
                        }
                    }
                    else if (driversSeparatedInTimegap)
                    {
                        vehicleSourcedDriver2[i] = ActivitySource.NoData;
                    }

                    //If vehicle activity present
                    if (vehicleActivitiesInCurrentTimegap.Any(v => v.VehicleActivityPresent))
                    {
                        List<VehicleSourceDriverActivity> currentTimeVehicleActivitiesList = vehicleActivitiesInCurrentTimegap;
                        if (currentTimeVehicleActivitiesList.Any(v => v.Type == DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleSourcedVehicle[i] = ActivitySource.NoData;
                        }
                        else if (currentTimeVehicleActivitiesList.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.TachographChart))
                        {
                            vehicleSourcedVehicle[i] = ActivitySource.Analog;
                        }
                        else if (currentTimeVehicleActivitiesList.Any(v => v.Source == DriverActivity.DriverActivity.SourceType.File))
                        {
                            vehicleSourcedVehicle[i] = ActivitySource.File;
                        }
                        else if (currentTimeVehicleActivitiesList.Any(v => v.Changed && (v.Type != DriverActivity.DriverActivity.ActivityTypes.Work ||
                                   (v.Type == DriverActivity.DriverActivity.ActivityTypes.Work && v.Duration > TimeSpan.FromMinutes(1)))))
                        {
                            vehicleSourcedVehicle[i] = ActivitySource.User;
                        }
                        else if (currentTimeVehicleActivitiesList.Any(v => v.Type != DriverActivity.DriverActivity.ActivityTypes.NoData))
                        {
                            vehicleSourcedVehicle[i] = ActivitySource.Tachograph;
                        }
                        else
                        {
                            vehicleSourcedVehicle[i] = ActivitySource.NoData;
                        }
                    }
                    else
                    {
                        vehicleSourcedVehicle[i] = ActivitySource.NoData;
                    }
                }

                // Dirty hack zur Sicherstellung das im Diagramm ein zusammenhängender Datensatz an Werten übergeben wird
                DriverCard1Activities = new List<MergedActivitySource>();
                DriverCard2Activities = new List<MergedActivitySource>();
                TachographActivities = new List<MergedActivitySource>();

                // Adjacent equal hours are merged into one run; for example, Rest, Rest, Driver1
                // becomes [Rest×2, Driver1×1]. The Counts of each strip always add up to 24.
                for (int i = 0; i < 24; i++)
                {
                    ActivitySource vehicleInfoDriver1 = vehicleSourcedDriver1[i];
                    MergedActivitySource lastDriver1Entry = DriverCard1Activities.LastOrDefault();
                    // A new run starts on the first hour or when the source differs from the
                    // previous run; otherwise the last run is extended in place.
                    if (lastDriver1Entry == null || lastDriver1Entry.Source != vehicleInfoDriver1)
                    {
                        DriverCard1Activities.Add(new MergedActivitySource { Source = vehicleInfoDriver1, Count = 1 });
                    }
                    else
                    {
                        lastDriver1Entry.Count++;
                    }

                    ActivitySource vehicleInfoDriver2 = vehicleSourcedDriver2[i];
                    MergedActivitySource lastDriver2Entry = DriverCard2Activities.LastOrDefault();
                    if (lastDriver2Entry == null || lastDriver2Entry.Source != vehicleInfoDriver2)
                    {
                        DriverCard2Activities.Add(new MergedActivitySource { Source = vehicleInfoDriver2, Count = 1 });
                    }
                    else
                    {
                        lastDriver2Entry.Count++;
                    }

                    ActivitySource vehicleInfoVehicle = vehicleSourcedVehicle[i];
                    MergedActivitySource lastVehicleEntry = TachographActivities.LastOrDefault();
                    if (lastVehicleEntry == null || lastVehicleEntry.Source != vehicleInfoVehicle)
                    {
                        TachographActivities.Add(new MergedActivitySource { Source = vehicleInfoVehicle, Count = 1 });
                    }
                    else
                    {
                        lastVehicleEntry.Count++;
                    }
                }
            }
            // Both flags are recomputed on every call, including when the strips were not rebuilt.
            HasDriverCard1Activities = DriverCard1Activities.Any(t => t.Source != ActivitySource.NoData);
            NotifyOfPropertyChange(() => HasDriverCard1Activities);
            HasDriverCard2Activities = DriverCard2Activities.Any(t => t.Source != ActivitySource.NoData);
            NotifyOfPropertyChange(() => HasDriverCard2Activities);
        }

        /// <summary>
        /// List of related driver entries, kept as plain strings with no notification.
        /// </summary>
        public List<string> RelatedDrivers { get; set; }
        public bool HasActivities { get; set; }
        public bool TachographReadEvent { get; set; }

        /// <summary>
        /// Plain backing-field property; unlike the activity lists, setting it raises no change
        /// notification.
        /// </summary>
        public bool HasSpeedInfo
        {
            get
            {
                return _hasSpeedInfo;
            }
            set
            {
                _hasSpeedInfo = value;
            }
        }

        /// <summary>
        /// other must not be null, as its members are read directly. The slot lists are not part of
        /// this comparison; only the day date, the three presence flags and ActivitiesInDay are
        /// compared.
        /// </summary>
        public bool ContentEquals(VehicleDayActivity other)
        {
            if (this.ActivityDayLocalTimeDate != other.ActivityDayLocalTimeDate
                || this.DriverCardActivityPresent != other.DriverCardActivityPresent
                || this.CoDriverCardActivityPresent != other.CoDriverCardActivityPresent
                || this.VehicleActivityPresent != other.VehicleActivityPresent)
            {
                return false;
            }
            if (!AreEqual(this.ActivitiesInDay, other.ActivitiesInDay))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two null lists are equal, and one null list never equals a non-null one. Otherwise the
        /// lists must have the same length and match pairwise in order.
        /// </summary>
        private bool AreEqual(List<Containers.DriverActivity.DriverActivity> firstActivities, List<Containers.DriverActivity.DriverActivity> secondActivities)
        {
            if (firstActivities == null && secondActivities == null)
            {
                return true;
            }

            if (firstActivities == null || secondActivities == null)
            {
                return false;
            }

            if (firstActivities.Count != secondActivities.Count)
            {
                return false;
            }

            // Equal counts mean Zip pairs every element. A pair matches when it is the same
            // object, or when both are non-null with equal StartTime, EndTime, Type and Source. A
            // null element only matches another null element.
            return firstActivities.Zip(secondActivities, (a, b) => ReferenceEquals(a, b)
                || (a != null && b != null && a.StartTime == b.StartTime && a.EndTime == b.EndTime
                    && a.Type == b.Type && a.Source == b.Source)).All(e => e);
        }
    }
}
