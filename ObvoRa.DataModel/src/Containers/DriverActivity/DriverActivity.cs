using System;
using ObvoRa.DataAccess.Attributes;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    /// <summary>
    /// Tachograph activity of one driver in one slot; Equals adds the activity type to the base
    /// event comparison, and ContentEquals also compares flags and vehicle.
    /// </summary>
    public class DriverActivity : BaseEvent, IEquatable<DriverActivity>, IContentComparable<DriverActivity>, IRelatedVehicleIdentification
    {
        /// <summary>
        /// Returns the Activity duration of a local time.
        /// </summary>
        public TimeSpan LocalDuration
        {
            get
            {
                // Both ends are converted before subtracting, so across a clock change the result
                // can differ from Duration by the offset shift.
                TimeSpan dur = (EndTime.ConvertToLocalTime() - StartTime.ConvertToLocalTime());
                return dur;
            }
        }

        public enum TachoSlot
        {
            Driver,
            CoDriver
        }

        /// <summary>
        /// The declared order Rest &lt; Availability &lt; Work &lt; Driving matches the precedence
        /// ladder at the end of IsMajorActivity.
        /// </summary>
        public enum ActivityTypes
        {
            [LocalizedDescription("ActivityTypesNone", typeof(Resources))]
            None = -1,
            [LocalizedDescription("Rest", typeof(Resources))]
            Rest,
            [LocalizedDescription("Availability", typeof(Resources))]
            Availability,
            [LocalizedDescription("Work", typeof(Resources))]
            Work,
            [LocalizedDescription("Driving", typeof(Resources))]
            Driving,
            [LocalizedDescription("NoData", typeof(Resources))]
            NoData,
            [LocalizedDescription("ActivityTypesNone", typeof(Resources))]
            Artificial,
            Unknown,
            UnknownCode,
            Other,
            NotAvailable
        }

        /// <summary>
        /// Stored activity types under the names the co-driver queries use: a card out of its slot
        /// records no data.
        /// </summary>
        public enum TachoActivityType
        {
            Unknown = ActivityTypes.Unknown,
            SlotOut = ActivityTypes.NoData
        }

        public enum SourceType //STC-7753
        {
            Normal,
            Attestation,
            File,
            TachographChart,
            Removal,
            FromVehicle
        }

        /// <summary>
        /// Unique identifier for driver_activity_table
        /// </summary>
        public int ActivityId { get; set; }

        public void SetId(DriverActivity driverActivity)
        {
            ActivityId = driverActivity.ActivityId;
        }

        public string DriverName { get; set; }

        /// <summary>
        /// returns the vehicle registration number (alias) if vehicle object is present
        /// </summary>
        public string VehicleRegNumber
        {
            get
            {
                // Returns "-" rather than null when no vehicle is set or it has no alias, so the
                // value can be displayed directly.
                return VehicleRegistrationNumber == null || String.IsNullOrEmpty(VehicleRegistrationNumber.AliasOfRegistrationNumber) ? "-" : VehicleRegistrationNumber.AliasOfRegistrationNumber;
            }
        }

        public override EventType EventType
        {
            get { return EventType.DriverActivity; }
        }

        // Type of activity: Work, Avail, Rest ...
        public ActivityTypes Type { get; set; }

        // Tacho Slot driver or codriver
        public TachoSlot Slot { get; set; }

        // indicates if the user checked ferry or train at this activity
        public bool FerryTrainCrossing { get; set; }

        public bool Crew { get; set; }

        // indicates if the user manually edited this activity in the system
        public bool ManualEntry { get; set; }

        // flags this Activity as being out of scope
        public bool OutOfScopeDriving { get; set; }

        public SourceType Source { get; set; }

        public bool DriverCardActivityPresent { get; set; }

        public bool VehicleActivityPresent { get; set; }

        public bool IsSplittedInfiniteActivity { get; set; }

        public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }

        public int VehicleIdentificationId { get; private set; }

        /// <summary>
        /// changed flag is set when the entry has been modified by the user
        /// </summary>
        public bool Changed { get; set; }

        /// <summary>
        /// indicates, that the user modified it on the vehicle
        /// </summary>
        public bool IsModifiedByUser { get; set; }

        /// <summary>
        /// the id of the modified activity, which generates the activity relevant for the gui
        /// </summary>
        public int UserModifiedActivityId { get; set; }

        /// <summary>
        /// date and time when the user modified it on the vehicle
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// date and time when the user modified it
        /// </summary>
        public DateTime? Modified { get; set; }

        /// <summary>
        /// tells if this activity is confirmed by a vehicle source (not only the user)
        /// </summary>
        public virtual bool IsVehicleSourceActivity => false;

        public int DriverId { get; set; }

        public long? DriverTachographChartId { get; set; }

        public bool IsInfiniteActivity()
        {
            // Only an activity spanning both sentinel bounds counts; one open end alone is not
            // infinite.
            return StartTime == DateTime.MinValue && EndTime == DateTime.MaxValue;
        }

        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }

        /// <summary>
        /// Identity, times, source and the user modification fields are not copied; only content
        /// flags, and the vehicle when withVehicle is true.
        /// </summary>
        public void CopyContent(DriverActivity activity, bool withVehicle = true)
        {
            Type = activity.Type;
            Slot = activity.Slot;
            FerryTrainCrossing = activity.FerryTrainCrossing;
            Crew = activity.Crew;
            ManualEntry = activity.ManualEntry;
            OutOfScopeDriving = activity.OutOfScopeDriving;
            if (withVehicle)
            {
                SetRelatedVehicleIdentification(activity.VehicleRegistrationNumber, activity.VehicleIdentificationId);
            }
            DriverTachographChartId = activity.DriverTachographChartId;
        }

        public virtual bool EqualsDriver(DriverActivity other)
        {
            return other != null && DriverId == other.DriverId;
        }

        public bool Equals(DriverActivity other)
        {
            // AreEqual is given this and other; other's Type is read only once AreEqual returns
            // true, otherwise a null other would throw here.
            return AreEqual(this, other) && Type == other.Type;
        }

        public bool ContentEquals(DriverActivity other)
        {
            // Throws on a null other, because this is read before the Equals check.
            if (OutOfScopeDriving != other.OutOfScopeDriving)
                return false;
            return ContentEqualsWithoutOutOfScope(other);
        }

        public bool ContentEqualsWithoutOutOfScope(DriverActivity other)
        {
            if (!Equals(other))
                return false;

            if (Type != other.Type)
                return false;

            if (Slot != other.Slot)
                return false;

            if (FerryTrainCrossing != other.FerryTrainCrossing)
                return false;

            if (Crew != other.Crew)
                return false;

            if (ManualEntry != other.ManualEntry)
                return false;

            // A null vehicle on this side matches only a null vehicle on the other side; the
            // non-null case delegates to VehicleRegistrationNumber.Equals.
            if (VehicleRegistrationNumber == null && other.VehicleRegistrationNumber != null)
                return false;

            if (VehicleRegistrationNumber != null && !VehicleRegistrationNumber.Equals(other.VehicleRegistrationNumber))
                return false;

            if (Changed != other.Changed)
                return false;

            return true;
        }

        /// <summary>
        /// Decides whether this activity takes precedence over the given overlapping activity.
        /// </summary>
        public bool IsMajorActivity(DriverActivity activity)
        {
            // 1: Vehicle vs others
            if (IsVehicleSourceActivity && !activity.IsVehicleSourceActivity)
                return false;
            // 2: Vehicle vs others
            if (!IsVehicleSourceActivity && activity.IsVehicleSourceActivity)
                return true;

            // this activity is modified by the user, the other one is not
            if (IsModifiedByUser && !activity.IsModifiedByUser)
            {
                //card (or vehicle), which changed this user-modified activity >24h
                if ((StartTime <= DateTime.MinValue || EndTime >= DateTime.MaxValue) && (Type == ActivityTypes.Rest && activity.Type != ActivityTypes.NoData && activity.Type != ActivityTypes.Rest))
                    return false;

                // STC-18491: Regarding on the modification date decide, which one is major
                if (Type == ActivityTypes.Rest && (Source == SourceType.Normal || Source == SourceType.TachographChart) && activity.Type != ActivityTypes.NoData)
                    return Modified > activity.Modified && (Source == SourceType.Normal || Source == SourceType.TachographChart);

                // STC-22007: user modifications deliver the majority now
                if (Source == SourceType.Attestation && Type == ActivityTypes.Rest && activity.Type != ActivityTypes.NoData && activity.Type != ActivityTypes.Rest)
                    return false;

                // Unless one of the rest exceptions above applies, a user-modified activity beats
                // an unmodified one.
                return true;
            }

            // the other activity is modified by the user, this one is not
            if (activity.IsModifiedByUser && !IsModifiedByUser)
            {
                //card (or vehicle), which changed this user-modified activity >24h
                if ((activity.StartTime <= DateTime.MinValue || activity.EndTime >= DateTime.MaxValue) && (activity.Type == ActivityTypes.Rest && Type != ActivityTypes.NoData && Type != ActivityTypes.Rest))
                    return true;

                // STC-18491: Regarding on the modification date decide, which one is major
                if (activity.Type == ActivityTypes.Rest && (Type != ActivityTypes.NoData))
                    return (activity.Modified <= Modified) || ((activity.Source != SourceType.Normal) && (activity.Source != SourceType.TachographChart));

                // STC-22007: user modifications deliver the majority now
                if (activity.Source == SourceType.Attestation && activity.Type == ActivityTypes.Rest && Type != ActivityTypes.NoData && Type != ActivityTypes.Rest)
                    return true;

                // Mirror of the branch above: the unmodified side loses unless a rest exception
                // favours it.
                return false;
            }

            // both activities are modified by the user
            if (IsModifiedByUser && activity.IsModifiedByUser)
            {
                //vehicle, which changed this user-modified activity >24h
                if ((StartTime <= DateTime.MinValue || EndTime >= DateTime.MaxValue) && (Type == ActivityTypes.Rest && activity.Type != ActivityTypes.NoData && activity.Type != ActivityTypes.Rest))
                    return false;

                //vehicle, which changed the user-modified activity >24h
                if ((activity.StartTime <= DateTime.MinValue || activity.EndTime >= DateTime.MaxValue) && (activity.Type == ActivityTypes.Rest && Type != ActivityTypes.NoData && Type != ActivityTypes.Rest))
                    return true;

                // STC-22007: user modifications deliver the majority now
                if (Source == SourceType.Attestation && activity.Source != SourceType.Attestation && Type == ActivityTypes.Rest && activity.Type != ActivityTypes.NoData && activity.Type != ActivityTypes.Rest)
                    return false;
                // STC-22007: user modifications deliver the majority now
                if (activity.Source == SourceType.Attestation && Source != SourceType.Attestation && activity.Type == ActivityTypes.Rest && Type != ActivityTypes.NoData && Type != ActivityTypes.Rest)
                    return true;

                // Only the more recently modified activity shorter than 24h wins; equal or missing
                // Modified stamps fall through to the source and type rules.
                if (Modified != null && activity.Modified != null && Modified > activity.Modified && Duration < new TimeSpan(24, 0, 0))
                    return true;

                if (Modified != null && activity.Modified != null && Modified < activity.Modified && activity.Duration < new TimeSpan(24, 0, 0))
                    return false;
            }

            // tachograph chart activity wins over a manually entered activity from another source
            if (Source == SourceType.TachographChart && activity.Source != SourceType.TachographChart && Type != ActivityTypes.NoData && activity.ManualEntry)
                return true;
            // Mirror of the previous rule with the roles swapped.
            if (Source != SourceType.TachographChart && activity.Source == SourceType.TachographChart && activity.Type != ActivityTypes.NoData && ManualEntry)
                return false;
            // STC-21290
            // Type: this.Driving, activity != this.Driving => major
            if (Type == ActivityTypes.Driving && activity.Type != ActivityTypes.Driving)
                return true;
            // STC-21290
            // Type: this.Work, activity != this.Driving && activity != this.Work => major
            if (Type == ActivityTypes.Work && activity.Type != ActivityTypes.Driving && activity.Type != ActivityTypes.Work)
                return true;
            // STC-21290
            // Type: this.Availability, activity != this.Driving && activity != this.Work && activity != this.Availability => major
            if (Type == ActivityTypes.Availability && activity.Type != ActivityTypes.Driving && activity.Type != ActivityTypes.Work && activity.Type != ActivityTypes.Availability)
                return true;
            // STC-21290
            // Type: this.Rest, activity != this.Driving && activity != this.Work && activity != this.Availability && activity != this.Rest => major
            if (Type == ActivityTypes.Rest && activity.Type != ActivityTypes.Driving && activity.Type != ActivityTypes.Work && activity.Type != ActivityTypes.Availability && activity.Type != ActivityTypes.Rest)
                return true;
            // Equal types, or this activity having the lower rank in Driving > Work > Availability
            // > Rest > others, make the other one major.
            return false;
        }
    }
}
