/*
 * Holds the editable state of one day's tachograph chart: activities, vehicle and country changes,
 * distance markers, boundaries and noon shift. It keeps these consistent as the user edits and
 * exposes them to data binding through change notifications. Edit operations such as AddActivity,
 * ChangeVehicle or DeleteActivities change the collections and then call RefreshBoundaries. That
 * method re-cuts, rotates and flags the activity list against the start and end boundaries,
 * recomputes the per-type summaries and reruns RefreshDistanceFromChart to share distance markers
 * among vehicle changes. Most edits end by raising NotifyOfChartStateChanged, and a date change
 * also raises NotifyOfChartDateChanged. The chart owns a separate first vehicle change, which
 * RefreshBoundaries attaches to the first activity and which carries the odometer values that
 * RefreshOdometerValues can load from stored vehicle usage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.TachographChartImport
{
    /// <summary>
    /// The constructor creates empty activity, distance, country change and violation collections
    /// plus a private first vehicle change, but leaves VehicleChanges, NoonShift, StartBoundary and
    /// EndBoundary null. The editing methods dereference those, so callers must assign them first,
    /// and RefreshBoundaries also needs at least one activity in the list.
    /// </summary>
    public class TachographChart : PropertyChangedBase, IDataErrorInfo
    {
        /// <summary>
        /// Radius passed to TachographChartDistance.GetDistancePointTime when
        /// RefreshDistanceFromChart turns distance markers into times.
        /// </summary>
        private readonly double _defaultTachographChartRadius;
        public const double MinimalTachographChartRadius = 400;
        public const double TachographChartMargin = 40;
        /// <summary>
        /// Vehicle change for the vehicle in use at the start of the day. It is created once in the
        /// constructor, never replaced, flagged IsFirstVehicleChange and kept out of
        /// VehicleChanges. RefreshBoundaries reattaches it to whichever activity ends up first.
        /// </summary>
        private readonly TachographChartVehicleChange _firstVehicleChange;
        /// <summary>
        /// Set by the odometer setters. While it is true, RefreshOdometerValues returns at once, so
        /// typed values are not overwritten by stored ones. It is cleared only at the end of
        /// RefreshOdometerValues, after that method's own setter calls have set it.
        /// </summary>
        private bool _isOdometerModifiedByUser;
        /// <summary>
        /// Raised by OnChartStateChanged after most edits. Handlers take no arguments and must read
        /// the chart's properties themselves.
        /// </summary>
        public event ChartStateChangedEventHandler NotifyOfChartStateChanged;

        /// <summary>
        /// Raised only from the SelectedDate setter, right after NotifyOfChartStateChanged.
        /// </summary>
        public event ChartStateChangedEventHandler NotifyOfChartDateChanged;
        private bool _isDistancePointsVisible;
        private bool _isMultiselect;
        private string _dayNote;

        private DateTime _selectedDate;
        private TimeSpan _drivingSummary;
        private TimeSpan _workSummary;
        private TimeSpan _availabilytySummary;
        private TimeSpan _restSummary;
        private TimeSpan _noDataSummary;
        private TimeSpan _selectedActivitiesDrivingSummary;
        private TimeSpan _selectedActivitiesWorkSummary;
        private TimeSpan _selectedActivitiesAvailabilytySummary;
        private TimeSpan _selectedActivitiesRestSummary;
        private TimeSpan _selectedActivitiesNoDataSummary;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public double DefaultTachographChartRadius
        {
            get { return _defaultTachographChartRadius; }
        }

        /// <summary>
        /// Set true while RefreshBoundaries and the lookup in RefreshOdometerValues run, and back
        /// to false when they finish.
        /// </summary>
        public bool IsInRefreshState { get; set; }

        /// <summary>
        /// Assigning this marks the odometer as user-edited, reattaches the first vehicle change to
        /// the first activity and raises the chart state event. It then re-notifies Start, End and
        /// Distance, because the distance is derived from both ends.
        /// </summary>
        public int FirstVehicleOdometerStart
        {
            get { return _firstVehicleChange.OdometerStart; }
            set
            {
                _isOdometerModifiedByUser = true;
                _firstVehicleChange.OdometerStart = value;
                if (Activities.Any())
                {
                    Activities.First().VehicleChange = _firstVehicleChange;
                }

                OnChartStateChanged();
                NotifyOfPropertyChange(() => FirstVehicleOdometerStart);
                NotifyOfPropertyChange(() => FirstVehicleOdometerEnd);
                NotifyOfPropertyChange(() => FirstVehicleOdometerDistance);
            }
        }

        /// <summary>
        /// Same sequence as FirstVehicleOdometerStart. Both setters notify all three odometer
        /// properties, so bound views and the validation indexer always re-read the pair together.
        /// </summary>
        public int FirstVehicleOdometerEnd
        {
            get { return _firstVehicleChange.OdometerEnd; }
            set
            {
                _isOdometerModifiedByUser = true;
                _firstVehicleChange.OdometerEnd = value;

                if (Activities.Any())
                {
                    Activities.First().VehicleChange = _firstVehicleChange;
                }

                OnChartStateChanged();
                NotifyOfPropertyChange(() => FirstVehicleOdometerStart);
                NotifyOfPropertyChange(() => FirstVehicleOdometerEnd);
                NotifyOfPropertyChange(() => FirstVehicleOdometerDistance);
            }
        }

        public bool IsDistancePointsVisible
        {
            get { return _isDistancePointsVisible; }
            set
            {
                _isDistancePointsVisible = !_isDistancePointsVisible;
                NotifyOfPropertyChange(() => IsDistancePointsVisible);
            }
        }

        public bool IsMultiselect
        {
            get { return _isMultiselect; }
            set
            {
                _isMultiselect = value;
                NotifyOfPropertyChange(() => IsMultiselect);
            }
        }

        /// <summary>
        /// The absolute difference stays positive when the end is below the start: start 1200 and
        /// end 1150 give 50. The indexer reports that order as an error.
        /// </summary>
        public int FirstVehicleOdometerDistance
        {
            get
            {
                return Math.Abs(FirstVehicleOdometerEnd - FirstVehicleOdometerStart);
            }
        }

        public int DistanceCircleCenterX { get; set; }

        public int DistanceCircleCenterY { get; set; }

        public int DistanceCircleStartPointsRadius { get; set; }

        public int DistanceCircleEndPointsRadius { get; set; }

        /// <summary>
        /// Read from the first vehicle change, whose DistanceFromChart is written by
        /// RefreshDistanceFromChart; that method raises the notification for this property.
        /// </summary>
        public int DistanceFromChart
        {
            get
            {
                return _firstVehicleChange.DistanceFromChart;
            }
        }

        public bool IsInEditMode { get; set; }

        /// <summary>
        /// Distributes the distance markers among the vehicle changes and writes each change's
        /// DistanceFromChart. Vehicle changes and markers are converted to UTC, sorted and walked
        /// in time order. Each consecutive pair of markers with opposite IsStart inside one
        /// vehicle's span adds 5. A pair that straddles the next vehicle change is split in
        /// proportion to time. With copyFirstItem, a fresh copy stands in for the first vehicle
        /// change, so the first change's stored value is left as it is.
        /// </summary>
        public void RefreshDistanceFromChart(IList<TachographChartVehicleChange> vehicleChanges, bool copyFirstItem = false)
        {
            // Returns without writing anything when the list is null or there is no activity to
            // anchor the first vehicle change. This happens during construction, when the distance
            // collection setters call this method before any vehicle change list exists.
            if (vehicleChanges == null || _firstVehicleChange == null || !Activities.Any())
            {
                return;
            }

            // Each vehicle change is paired with its UTC time, so every comparison below uses one
            // time scale.
            List<ChartItemInUniversalTime<TachographChartVehicleChange>> vehicleChangesToCheck =
                vehicleChanges.Select(x => new ChartItemInUniversalTime<TachographChartVehicleChange> { Item = x, ItemUniversalTime = GetTimeInUniversalTime(x.ShiftedVehicleChangeTime) }).ToList();
            // The first vehicle change is placed at the shifted start of the first activity rather
            // than at its own time; the sort below moves it into order.
            vehicleChangesToCheck.Add(new ChartItemInUniversalTime<TachographChartVehicleChange> { Item = copyFirstItem ? new TachographChartVehicleChange(_firstVehicleChange.VehicleChangeTime, NoonShift.NoonShift) : _firstVehicleChange, ItemUniversalTime = GetTimeInUniversalTime(Activities.First().ShiftedStartTime) });

            // After sorting, each entry and the one after it bound the span during which one
            // vehicle is in use.
            vehicleChangesToCheck = vehicleChangesToCheck.OrderBy(x => x.ItemUniversalTime).ToList();

            // Index of the next distance marker not yet consumed. It only moves forward, so the
            // while loop below consumes each marker in one span at most.
            int vehichleChangesPointer = 0;
            List<ChartItemInUniversalTime<TachographChartDistance>> distancePointsToCheck = new List<ChartItemInUniversalTime<TachographChartDistance>>();

            if (DistanceStartPoints != null)
            {
                // A marker's chart position becomes a time of day through GetDistancePointTime at
                // the default radius. That value is added to TachographChartActivity.MinValue and
                // moved by the noon shift before conversion to UTC.
                distancePointsToCheck.AddRange(DistanceStartPoints.Select(x => new ChartItemInUniversalTime<TachographChartDistance> { Item = x, ItemUniversalTime = GetTimeInUniversalTime(TachographChartActivity.MinValue + x.GetDistancePointTime(DefaultTachographChartRadius) + NoonShift.NoonShift) }));
            }

            if (DistanceEndPoints != null)
            {
                distancePointsToCheck.AddRange(DistanceEndPoints.Select(x => new ChartItemInUniversalTime<TachographChartDistance> { Item = x, ItemUniversalTime = GetTimeInUniversalTime(TachographChartActivity.MinValue + x.GetDistancePointTime(DefaultTachographChartRadius) + NoonShift.NoonShift) }));
            }

            // Start and end markers are merged into one time-ordered sequence; later a pair is
            // recognised only by IsStart changing between neighbours.
            distancePointsToCheck = distancePointsToCheck.OrderBy(x => x.ItemUniversalTime).ToList();

            // Markers later than this are never consumed or split.
            DateTime endBoundaryTime = GetTimeInUniversalTime(EndBoundary.ShiftedBoundaryTime);
            // Part of a split pair's 5 that has not yet been credited; it is carried into the
            // following span.
            int remainingOffset = 0;
            // Last consumed marker, the open end of the pair in progress; null means the next
            // consumed marker starts a new pair.
            ChartItemInUniversalTime<TachographChartDistance> offsetChartItem = null;

            for (int i = 0; i < vehicleChangesToCheck.Count; i++)
            {
                int distanceFromChart = 0;
                ChartItemInUniversalTime<TachographChartVehicleChange> currentItem = vehicleChangesToCheck[i];
                ChartItemInUniversalTime<TachographChartVehicleChange> nextItem = i + 1 < vehicleChangesToCheck.Count ? vehicleChangesToCheck[i + 1] : null;

                // A carried remainder is credited whole to the current span, and the pending pair
                // is closed, when this is the last span or the next marker falls before the next
                // vehicle change. Example: a pair from 10:00 to 12:00 split by a change at 11:00
                // gives 3 to the earlier span and carries 2, which lands here in the later one.
                if (remainingOffset > 0 && (nextItem == null || (vehichleChangesPointer < distancePointsToCheck.Count && distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime < nextItem.ItemUniversalTime)))
                {
                    distanceFromChart = remainingOffset;
                    remainingOffset = 0;
                    offsetChartItem = null;
                }

                // Consumes every marker up to the next vehicle change, or all remaining ones in
                // the last span, but none past the end boundary.
                while (vehichleChangesPointer < distancePointsToCheck.Count
                    && ((nextItem == null || distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime <= nextItem.ItemUniversalTime)
                        && distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime <= endBoundaryTime))
                {
                    ChartItemInUniversalTime<TachographChartDistance> itemToCheck = distancePointsToCheck[vehichleChangesPointer++];
                    if (offsetChartItem == null)
                    {
                        offsetChartItem = itemToCheck;
                    }
                    else
                    {
                        // Each flip of IsStart between consecutive markers closes a pair and adds
                        // 5. Two markers of the same kind in a row add nothing, and the later one
                        // becomes the open end.
                        if (offsetChartItem.Item.IsStart == !itemToCheck.Item.IsStart)
                        {
                            distanceFromChart += 5;
                        }
                        offsetChartItem = itemToCheck;
                    }
                }

                // The open marker and the next unconsumed marker form a pair cut by the next
                // vehicle change. Only the part of the pair's time that falls inside this span is
                // credited here.
                if (offsetChartItem != null && nextItem != null && vehichleChangesPointer < distancePointsToCheck.Count && distancePointsToCheck[vehichleChangesPointer].Item.IsStart != offsetChartItem.Item.IsStart && distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime <= endBoundaryTime)
                {
                    // If the pair opened inside this span, the remainder is reset to the full 5.
                    // If it opened earlier, the remainder left from the previous span is reduced
                    // further.
                    if (offsetChartItem.ItemUniversalTime > currentItem.ItemUniversalTime)
                    {
                        remainingOffset = 5;
                    }

                    // Clips the pair to this span: the start is the later of the pair's start and
                    // the span start, and the end is the earlier of the pair's end and the next
                    // change.
                    DateTime startTime = offsetChartItem.ItemUniversalTime < currentItem.ItemUniversalTime ? currentItem.ItemUniversalTime : offsetChartItem.ItemUniversalTime;
                    DateTime endTime = distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime > nextItem.ItemUniversalTime ? nextItem.ItemUniversalTime : distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime;
                    // The credit is 5 times the clipped time over the pair's whole time, rounded
                    // half away from zero. Example: a pair from 10:00 to 12:00 in a span from
                    // 09:00 to 11:00 gives 5 × 1h / 2h = 2.5, credited as 3, leaving a remainder
                    // of 2.
                    int valueToDecrease = (int)Math.Round(5 * ((endTime - startTime).TotalHours / (distancePointsToCheck[vehichleChangesPointer].ItemUniversalTime - offsetChartItem.ItemUniversalTime).TotalHours), MidpointRounding.AwayFromZero);
                    remainingOffset -= valueToDecrease;
                    distanceFromChart += valueToDecrease;
                }

                // Written for every change, so a change with no markers in its span gets 0.
                currentItem.Item.DistanceFromChart = distanceFromChart;
            }

            // Only the first vehicle change's value is exposed as a chart property.
            NotifyOfPropertyChange(() => DistanceFromChart);
        }

        /// <summary>
        /// Maps a shifted time of day onto a UTC instant on SelectedDate's chart day, which begins
        /// at the start boundary's shifted hour and minute; seconds are dropped. A time before the
        /// start boundary, or before previousTimeInLocal when that is given, is placed on the next
        /// calendar day. Example: a start boundary of 06:00 and a shifted time of 03:00 give 03:00
        /// on the next day, 21 hours after the boundary. Only the boundary goes through
        /// ConvertToUniversalTime; the plain elapsed difference is then added to it.
        /// </summary>
        public DateTime GetTimeInUniversalTime(DateTime shiftedTime, DateTime? previousTimeInLocal = null)
        {
            DateTime startBoundaryInDayMode = new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, StartBoundary.ShiftedBoundaryTime.Hour, StartBoundary.ShiftedBoundaryTime.Minute, 0);
            DateTime convertedTimeInDayMode = new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, shiftedTime.Hour, shiftedTime.Minute, 0);
            if (convertedTimeInDayMode < startBoundaryInDayMode || (previousTimeInLocal != null && convertedTimeInDayMode < previousTimeInLocal))
            {
                convertedTimeInDayMode = convertedTimeInDayMode.AddDays(1);
            }
            TimeSpan difference = convertedTimeInDayMode - startBoundaryInDayMode;
            return startBoundaryInDayMode.ConvertToUniversalTime() + difference;
        }

        /// <summary>
        /// Setting a different non-null vehicle forces an odometer reload even in edit mode.
        /// Setting the same vehicle or null only relinks the first activity and recomputes
        /// distances.
        /// </summary>
        public Vehicle FirstVehicle
        {
            get { return _firstVehicleChange.NewVehicle; }
            set
            {
                bool newVehicle = value != null && !value.Equals(_firstVehicleChange.NewVehicle);
                _firstVehicleChange.NewVehicle = value;
                if (Activities.Any())
                {
                    Activities.First().VehicleChange = _firstVehicleChange;
                }

                RefreshOdometerValues(newVehicle);
                RefreshDistanceFromChart(_vehicleChanges);
                OnChartStateChanged();
                NotifyOfPropertyChange(() => FirstVehicle);
            }
        }

        /// <summary>
        /// Puts a vehicle back without the odometer lookup that the FirstVehicle setter performs,
        /// so the odometer values already in the first change stay as they are.
        /// </summary>
        public void RestoreVehicleFromState(Vehicle vehicle)
        {
            _firstVehicleChange.NewVehicle = vehicle;

            if (Activities.Any())
            {
                Activities.First().VehicleChange = _firstVehicleChange;
            }
            RefreshDistanceFromChart(_vehicleChanges);
            OnChartStateChanged();
            NotifyOfPropertyChange(() => FirstVehicle);
        }

        /// <summary>
        /// Set only by the DayNote setter; once it is true, SetDayNote no longer overwrites the
        /// note.
        /// </summary>
        public bool IsDayNoteModified { get; set; }
        public string DayNote
        {
            get { return _dayNote; }
            set
            {
                _dayNote = value;
                IsDayNoteModified = true;
                OnChartStateChanged();
                NotifyOfPropertyChange(() => DayNote);
            }
        }

        /// <summary>
        /// Loads a note without marking it modified or raising the chart state event, and does
        /// nothing once the user has edited the note.
        /// </summary>
        public void SetDayNote(string dayNote)
        {
            if (IsDayNoteModified)
            {
                return;
            }

            _dayNote = dayNote;
            NotifyOfPropertyChange(() => DayNote);
        }

        /// <summary>
        /// A changed date forces an odometer reload for the new day before the chart state and date
        /// events are raised. Reassigning the same date can refresh only outside edit mode.
        /// </summary>
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                bool newDate = _selectedDate != value;
                _selectedDate = value;
                RefreshOdometerValues(newDate);
                OnChartStateChanged();
                OnChartDateChanged();
                NotifyOfPropertyChange(() => SelectedDate);
            }
        }

        /// <summary>
        /// Per-type totals for the activities inside the chart day are filled by RefreshSummary.
        /// The SelectedActivities totals below are only stored and notified here.
        /// </summary>
        public TimeSpan DrivingSummary
        {
            get { return _drivingSummary; }
            set
            {
                _drivingSummary = value;
                NotifyOfPropertyChange(() => DrivingSummary);
            }
        }

        public TimeSpan WorkSummary
        {
            get { return _workSummary; }
            set
            {
                _workSummary = value;
                NotifyOfPropertyChange(() => WorkSummary);
            }
        }

        public TimeSpan AvailabilytySummary
        {
            get { return _availabilytySummary; }
            set
            {
                _availabilytySummary = value;
                NotifyOfPropertyChange(() => AvailabilytySummary);
            }
        }

        public TimeSpan RestSummary
        {
            get { return _restSummary; }
            set
            {
                _restSummary = value;
                NotifyOfPropertyChange(() => RestSummary);
            }
        }

        public TimeSpan NoDataSummary
        {
            get { return _noDataSummary; }
            set
            {
                _noDataSummary = value;
                NotifyOfPropertyChange(() => NoDataSummary);
            }
        }

        public TimeSpan SelectedActivitiesDrivingSummary
        {
            get { return _selectedActivitiesDrivingSummary; }
            set
            {
                _selectedActivitiesDrivingSummary = value;
                NotifyOfPropertyChange(() => SelectedActivitiesDrivingSummary);
            }
        }

        public TimeSpan SelectedActivitiesWorkSummary
        {
            get { return _selectedActivitiesWorkSummary; }
            set
            {
                _selectedActivitiesWorkSummary = value;
                NotifyOfPropertyChange(() => SelectedActivitiesWorkSummary);
            }
        }

        public TimeSpan SelectedActivitiesAvailabilytySummary
        {
            get { return _selectedActivitiesAvailabilytySummary; }
            set
            {
                _selectedActivitiesAvailabilytySummary = value;
                NotifyOfPropertyChange(() => SelectedActivitiesAvailabilytySummary);
            }
        }

        public TimeSpan SelectedActivitiesRestSummary
        {
            get { return _selectedActivitiesRestSummary; }
            set
            {
                _selectedActivitiesRestSummary = value;
                NotifyOfPropertyChange(() => SelectedActivitiesRestSummary);
            }
        }

        public TimeSpan SelectedActivitiesNoDataSummary
        {
            get { return _selectedActivitiesNoDataSummary; }
            set
            {
                _selectedActivitiesNoDataSummary = value;
                NotifyOfPropertyChange(() => SelectedActivitiesNoDataSummary);
            }
        }

        /// <summary>
        /// Setting Activities runs RefreshSummary on the new empty list, which gives zero totals.
        /// The distance collection setters reach RefreshDistanceFromChart, which returns at once
        /// because no vehicle change list or first vehicle change exists yet.
        /// </summary>
        public TachographChart(double defaultTachographChartRadius, IUnitOfWorkFactory unitOfWorkFactory)
        {
            Activities = new BindableCollection<TachographChartActivity>();
            Violations = new TachographChartViolations();
            DistanceStartPoints = new BindableCollection<TachographChartDistance>();
            DistanceEndPoints = new BindableCollection<TachographChartDistance>();
            CountryChanges = new BindableCollection<TachographChartCountryChange>();
            DistanceStartPoints = new BindableCollection<TachographChartDistance>();
            DistanceEndPoints = new BindableCollection<TachographChartDistance>();
            _defaultTachographChartRadius = defaultTachographChartRadius;
            _unitOfWorkFactory = unitOfWorkFactory;
            // The first vehicle change starts at DateTime.MinValue with no shift;
            // RefreshDistanceFromChart places it at the first activity instead.
            _firstVehicleChange = new TachographChartVehicleChange(DateTime.MinValue, TimeSpan.Zero)
            {
                IsFirstVehicleChange = true
            };
            // Any property change on the first vehicle change, including odometer values changed
            // on it directly, is re-raised as the chart's odometer and vehicle properties.
            _firstVehicleChange.PropertyChanged += FirstVehicleChangePropertyChanged;
        }

        private void FirstVehicleChangePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => FirstVehicleOdometerStart);
            NotifyOfPropertyChange(() => FirstVehicleOdometerEnd);
            NotifyOfPropertyChange(() => FirstVehicleOdometerDistance);
            NotifyOfPropertyChange(() => FirstVehicle);
        }

        private BindableCollection<TachographChartVehicleChange> _vehicleChanges;
        /// <summary>
        /// Vehicle changes after the first one. The setter only stores and notifies;
        /// RefreshBoundaries is what re-cuts activities and recomputes distances against the list.
        /// </summary>
        public BindableCollection<TachographChartVehicleChange> VehicleChanges
        {
            get { return _vehicleChanges; }
            set
            {
                _vehicleChanges = value;
                NotifyOfPropertyChange(() => VehicleChanges);
            }
        }

        private BindableCollection<TachographChartActivity> _activities;
        /// <summary>
        /// Ordered activity list that RefreshBoundaries keeps rotated to begin at the start
        /// boundary. Replacing it recomputes the summaries but not the boundaries or distances.
        /// </summary>
        public BindableCollection<TachographChartActivity> Activities
        {
            get { return _activities; }
            set
            {
                _activities = value;
                RefreshSummary();
                NotifyOfPropertyChange(() => Activities);
            }
        }

        private double _distanceStartPointRadius;
        public double DistanceStartPointsRadius
        {
            get { return _distanceStartPointRadius; }
            set
            {
                _distanceStartPointRadius = value;
                NotifyOfPropertyChange(() => DistanceStartPointsRadius);
            }
        }

        private double _distanceEndPointRadius;
        public double DistanceEndPointsRadius
        {
            get { return _distanceEndPointRadius; }
            set
            {
                _distanceEndPointRadius = value;
                NotifyOfPropertyChange(() => DistanceEndPointsRadius);
            }
        }

        private BindableCollection<TachographChartDistance> _distanceStartPoints;
        /// <summary>
        /// Assigning subscribes to the new collection, so any later add or remove reruns
        /// RefreshDistanceFromChart; the assignment itself reruns it as well.
        /// </summary>
        public BindableCollection<TachographChartDistance> DistanceStartPoints
        {
            get { return _distanceStartPoints; }
            set
            {
                _distanceStartPoints = value;
                _distanceStartPoints.CollectionChanged += OnDistanceChanged;
                RefreshDistanceFromChart(_vehicleChanges);
                NotifyOfPropertyChange(() => DistanceStartPoints);
            }
        }

        private void OnDistanceChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RefreshDistanceFromChart(_vehicleChanges);
        }

        private BindableCollection<TachographChartDistance> _distanceEndPoints;
        public BindableCollection<TachographChartDistance> DistanceEndPoints
        {
            get { return _distanceEndPoints; }
            set
            {
                _distanceEndPoints = value;
                _distanceEndPoints.CollectionChanged += OnDistanceChanged;
                RefreshDistanceFromChart(_vehicleChanges);
                NotifyOfPropertyChange(() => DistanceEndPoints);
            }
        }

        private BindableCollection<TachographChartCountryChange> _countryChanges;
        public BindableCollection<TachographChartCountryChange> CountryChanges
        {
            get { return _countryChanges; }
            set
            {
                _countryChanges = value;
                NotifyOfPropertyChange(() => CountryChanges);
            }
        }

        /// <summary>
        /// TurnedOff means nothing is being added; each other value corresponds to one of the five
        /// activity types.
        /// </summary>
        public enum ActivityAddingModes
        {
            TurnedOff,
            DrivingMode,
            WorkMode,
            AvailabilityMode,
            RestMode,
            NoDataMode
        }

        public delegate void ChartStateChangedEventHandler();

        private ActivityAddingModes _activityAddingMode;
        /// <summary>
        /// Assigning the mode that is already active switches back to TurnedOff, so the same value
        /// acts as an on/off toggle.
        /// </summary>
        public ActivityAddingModes ActivityAddingMode
        {
            get { return _activityAddingMode; }
            set
            {
                _activityAddingMode = _activityAddingMode == value ? ActivityAddingModes.TurnedOff : value;
                NotifyOfPropertyChange(() => ActivityAddingMode);
            }
        }

        private TachographChartNoonShift _noonShift;

        /// <summary>
        /// The setter subscribes to the new instance, because CursorTime adds its NoonShift value
        /// and has to be re-raised when that value changes.
        /// </summary>
        public TachographChartNoonShift NoonShift
        {
            get { return _noonShift; }
            set
            {
                _noonShift = value;
                _noonShift.PropertyChanged += NoonShiftPropertyChanged;
                NotifyOfPropertyChange(() => NoonShift);
            }
        }

        /// <summary>
        /// Only a change of the inner NoonShift value matters here; other property changes are
        /// ignored.
        /// </summary>
        private void NoonShiftPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_noonShift != null && e.PropertyName == ExpressionExtender.GetPropertyName(() => _noonShift.NoonShift))
            {
                NotifyOfPropertyChange(() => CursorTime);
            }
        }

        private TachographChartBoundary _startBoundary;
        /// <summary>
        /// The setters recompute summaries but do not re-cut activities; RefreshBoundaries does
        /// that.
        /// </summary>
        public TachographChartBoundary StartBoundary
        {
            get { return _startBoundary; }
            set
            {
                _startBoundary = value;
                RefreshSummary();
                NotifyOfPropertyChange(() => StartBoundary);
            }
        }

        private TachographChartBoundary _endBoundary;
        public TachographChartBoundary EndBoundary
        {
            get { return _endBoundary; }
            set
            {
                _endBoundary = value;
                RefreshSummary();
                NotifyOfPropertyChange(() => EndBoundary);
            }
        }

        private TimeSpan? _cursorTime;
        /// <summary>
        /// Stored unshifted. The getter adds the noon shift and wraps the result back into one day:
        /// cursor 23:30 with a shift of +1:00 gives 24:30, returned as 00:30, and cursor 00:15 with
        /// a shift of −0:30 gives −0:15, returned as 23:45.
        /// </summary>
        public TimeSpan? CursorTime
        {
            get
            {
                if (!_cursorTime.HasValue)
                {
                    return null;
                }

                if (NoonShift == null)
                {
                    return _cursorTime;
                }

                TimeSpan? resultTime = _cursorTime + NoonShift.NoonShift;

                if (resultTime < TimeSpan.Zero)
                {
                    return resultTime + new TimeSpan(24, 0, 0);
                }

                if (resultTime > new TimeSpan(24, 0, 0))
                {
                    return resultTime - new TimeSpan(24, 0, 0);
                }

                return resultTime;
            }
            set
            {
                _cursorTime = value;
                NotifyOfPropertyChange(() => CursorTime);
            }
        }

        private TachographChartViolations _violations;

        public TachographChartViolations Violations
        {
            get { return _violations; }
            set
            {
                _violations = value;
                NotifyOfPropertyChange(() => Violations);
            }
        }

        /// <summary>
        /// Fills the first vehicle's odometer from stored vehicle usage. It is skipped in edit mode
        /// unless forceRefresh is set, when there is no vehicle or start boundary, and once the
        /// user has typed an odometer value.
        /// </summary>
        public void RefreshOdometerValues(bool forceRefresh)
        {
            if ((IsInEditMode && !forceRefresh) || FirstVehicle == null || StartBoundary == null || _isOdometerModifiedByUser)
            {
                return;
            }

            IsInRefreshState = true;

            DateTime boundaryTime = StartBoundary.BoundaryTime;
            // The unshifted BoundaryTime's hour and minute on SelectedDate form the date passed to
            // GetPreviousVehiclesUsedForDate.
            DateTime startTimeInDayMode = new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, boundaryTime.Hour, boundaryTime.Minute, 0);
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                VehiclesUsedStorage vehiclesUsedStorage = new VehiclesUsedStorage(unitOfWork);
                var vehicleUsed = vehiclesUsedStorage.GetPreviousVehiclesUsedForDate(FirstVehicle, startTimeInDayMode);

                if (vehicleUsed != null)
                {
                    // Both ends start from the stored usage's end reading; the end is copied only
                    // while it is still 0, so an existing end reading is kept. These setters raise
                    // chart state events and mark the odometer as user-edited.
                    FirstVehicleOdometerStart = vehicleUsed.OdometerEnd;
                    if (FirstVehicleOdometerEnd == 0)
                    {
                        FirstVehicleOdometerEnd = vehicleUsed.OdometerEnd;
                    }
                }
            }
            IsInRefreshState = false;
            // Clears the user-edited mark left by the setter calls above, so later refreshes still
            // run.
            _isOdometerModifiedByUser = false;
        }

        /// <summary>
        /// Inserts a one-minute activity of the given type at newActivityStartTime. The anchor is
        /// the last activity that either ends exactly there or contains that time without starting
        /// at it; without an anchor nothing happens.
        /// </summary>
        public void AddActivity(DriverActivity.ActivityTypes newActivityType, DateTime newActivityStartTime)
        {
            TimeSpan neededTimeToCutNewActivity = new TimeSpan(0, 1, 0);

            TachographChartActivity startActivity = null;
            foreach (TachographChartActivity tachographChartActivity in Activities)
            {
                if (tachographChartActivity.EndTime == newActivityStartTime || (tachographChartActivity.Contains(newActivityStartTime) && tachographChartActivity.StartTime != newActivityStartTime))
                {
                    startActivity = tachographChartActivity;
                }
            }

            if (startActivity == null)
            {
                return;
            }

            TachographChartActivity newActivity = new TachographChartActivity(newActivityStartTime, newActivityStartTime + neededTimeToCutNewActivity, newActivityType, this, TimeSpan.Zero);
            newActivity.NoonShift = NoonShift.NoonShift;

            // If the anchor has more room than a minute, it is split into the anchor, the new
            // activity and the anchor's remainder. Example: Rest from 08:00 to 10:00 with new Work
            // at 09:00 gives Rest 08:00–09:00, Work 09:00–09:01 and Rest 09:01–10:00.
            if (startActivity.GetDurationFromPoint(newActivityStartTime) > neededTimeToCutNewActivity)
            {
                TachographChartActivity secondPartOfCurrentActivity = new TachographChartActivity(newActivity.EndTime, startActivity.EndTime, startActivity.Type, this, TimeSpan.Zero);
                secondPartOfCurrentActivity.NoonShift = NoonShift.NoonShift;

                int currentIndex = Activities.IndexOf(startActivity);
                startActivity.ForceNewEndTime(newActivityStartTime);
                // Both inserts use index + 1, so inserting the remainder first and the new
                // activity second leaves the new one directly after the anchor.
                Activities.Insert(currentIndex + 1, secondPartOfCurrentActivity);
                Activities.Insert(currentIndex + 1, newActivity);
                RefreshBoundaries();
                OnChartStateChanged();
                return;
            }

            // With too little room, the minute is taken from the anchor's tail and the following
            // activities, and the new activity goes after the one that now ends at its start.
            FreeSpaceForNewActivity(neededTimeToCutNewActivity, startActivity, newActivityStartTime);

            Activities.Insert(GetNewActivityIndex(newActivityStartTime), newActivity);

            RefreshBoundaries();
            OnChartStateChanged();
        }

        /// <summary>
        /// Adds a vehicle change with its odometer readings and hooks its VehicleChangeChanged to
        /// RefreshBoundaries, so later moves re-cut activities. It then re-cuts the activities and
        /// redistributes distances at once.
        /// </summary>
        public void ChangeVehicle(Vehicle newVehicle, DateTime changeTime, int odometerStart, int odometerEnd)
        {
            TachographChartVehicleChange newVehicleChange = new TachographChartVehicleChange(changeTime, NoonShift.NoonShift);
            newVehicleChange.NewVehicle = newVehicle;
            newVehicleChange.OdometerEnd = odometerEnd;
            newVehicleChange.OdometerStart = odometerStart;
            newVehicleChange.VehicleChangeChanged += RefreshBoundaries;
            int indexToInsert = 0;
            for (; indexToInsert < VehicleChanges.Count && VehicleChanges[indexToInsert].VehicleChangeTime > changeTime; indexToInsert++)
            {
            }

            indexToInsert = indexToInsert - 1 < 0 ? 0 : indexToInsert - 1;

            VehicleChanges.Insert(indexToInsert, newVehicleChange);
            RefreshBoundaries();
            RefreshDistanceFromChart(_vehicleChanges);

            OnChartStateChanged();
        }

        /// <summary>
        /// The change time arrives as a shifted time of day. Subtracting the noon shift stores it
        /// unshifted on the TachographChartCountryChange.MinValue day, with the shift kept
        /// separately. Unlike vehicle changes, country changes do not re-cut activities.
        /// </summary>
        public void ChangeCountry(TimeSpan changeTime, Country country)
        {
            TachographChartCountryChange newCountryChange = new TachographChartCountryChange(this);
            newCountryChange.Country = country;
            newCountryChange.CountryChangeTime = TachographChartCountryChange.MinValue + changeTime - NoonShift.NoonShift;
            newCountryChange.NoonShift = NoonShift.NoonShift;
            int indexToInsert = 0;
            for (; indexToInsert < CountryChanges.Count && CountryChanges[indexToInsert].CountryChangeTime > newCountryChange.CountryChangeTime; indexToInsert++)
            {
            }

            indexToInsert = indexToInsert - 1 < 0 ? 0 : indexToInsert - 1;

            CountryChanges.Insert(indexToInsert, newCountryChange);
            OnChartStateChanged();
        }

        /// <summary>
        /// Sums durations per activity type, skipping activities flagged out of day, so its totals
        /// are current only after RefreshOutOfDay has run.
        /// </summary>
        private void RefreshSummary()
        {
            DrivingSummary = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Driving && !x.IsOutOfDay).Aggregate(TimeSpan.Zero, (x, y) => x + y.Duration);
            WorkSummary = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Work && !x.IsOutOfDay).Aggregate(TimeSpan.Zero, (x, y) => x + y.Duration);
            AvailabilytySummary = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Availability && !x.IsOutOfDay).Aggregate(TimeSpan.Zero, (x, y) => x + y.Duration);
            RestSummary = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Rest && !x.IsOutOfDay).Aggregate(TimeSpan.Zero, (x, y) => x + y.Duration);
            NoDataSummary = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.NoData && !x.IsOutOfDay).Aggregate(TimeSpan.Zero, (x, y) => x + y.Duration);

        }

        /// <summary>
        /// Returns the position just after the first activity that ends at the given time, or
        /// Activities.Count to append when none does.
        /// </summary>
        private int GetNewActivityIndex(DateTime newActivityStartTime)
        {
            int indexToReturn = 0;

            foreach (TachographChartActivity tachographChartActivity in Activities)
            {
                if (tachographChartActivity.EndTime == newActivityStartTime)
                {
                    //Po elemencie, o który chcemy dodać nowy
                    return indexToReturn + 1;
                }
                indexToReturn++;
            }

            return indexToReturn;
        }

        /// <summary>
        /// Takes timeToSpare out of the timeline from newActivityStartTime onward, walking the list
        /// as a ring through GetNextIndex. Example with one minute: an anchor with 20 s left is cut
        /// at the start time, leaving 40 s to free; a 30 s activity is removed, leaving 10 s; the
        /// next 5 min activity then starts 10 s later.
        /// </summary>
        private void FreeSpaceForNewActivity(TimeSpan timeToSpare, TachographChartActivity startActivity, DateTime newActivityStartTime)
        {
            //Start activity to aktywność, przez którą przerywamy
            int activityIndex = Activities.IndexOf(startActivity);

            // An anchor that starts exactly at the new time is consumed like any other activity;
            // otherwise its tail past the start time is cut off and counted against timeToSpare.
            if (startActivity.StartTime != newActivityStartTime)
            {
                timeToSpare -= startActivity.GetDurationFromPoint(newActivityStartTime);
                startActivity.ForceNewEndTime(newActivityStartTime);
                activityIndex = GetNextIndex(activityIndex);
            }

            TachographChartActivity activityToCut = null;
            List<TachographChartActivity> activitiesToRemove = new List<TachographChartActivity>();

            while (timeToSpare > TimeSpan.Zero && activityToCut == null)
            {
                TachographChartActivity activity = Activities[activityIndex];
                if (timeToSpare >= activity.Duration)
                {
                    timeToSpare -= activity.Duration;
                    activitiesToRemove.Add(activity);
                }
                else
                {
                    activityToCut = activity;
                }

                activityIndex = GetNextIndex(activityIndex);
            }

            // Removal waits until the walk ends, so the indices used during the walk stay valid.
            Activities.RemoveRange(activitiesToRemove);
            if (activityToCut != null)
            {
                activityToCut.ForceNewStartTime(activityToCut.StartTime + timeToSpare);
            }
        }

        /// <summary>
        /// While only one activity remains, it is retyped to NoData instead of being removed, so
        /// the last one stays in the list for RefreshBoundaries.
        /// </summary>
        public void DeleteActivities(List<TachographChartActivity> activitiesToDelete)
        {
            foreach (TachographChartActivity currentActivity in activitiesToDelete)
            {
                if (Activities.Count <= 1)
                {
                    currentActivity.Type = DriverActivity.ActivityTypes.NoData;
                }
                else
                {
                    currentActivity.RemoveFromContainer();
                }
            }
            RefreshBoundaries();
            OnChartStateChanged();
        }

        /// <summary>
        /// Ignores null; otherwise it removes the change, re-cuts the activities and redistributes
        /// distances.
        /// </summary>
        public void DeleteVehicleChange(TachographChartVehicleChange vehicleChange)
        {
            if (vehicleChange == null)
            {
                return;
            }

            VehicleChanges.Remove(vehicleChange);
            RefreshBoundaries();
            RefreshDistanceFromChart(_vehicleChanges);
            OnChartStateChanged();
        }

        /// <summary>
        /// Pushes the current noon shift value into both boundaries and every activity, vehicle
        /// change and country change. It needs NoonShift, both boundaries and VehicleChanges to be
        /// set.
        /// </summary>
        public void RefreshNoonShift()
        {
            StartBoundary.NoonShift = NoonShift.NoonShift;
            EndBoundary.NoonShift = NoonShift.NoonShift;
            foreach (TachographChartActivity tachographChartActivity in Activities)
            {
                tachographChartActivity.NoonShift = NoonShift.NoonShift;
            }
            foreach (TachographChartVehicleChange vehicleChange in VehicleChanges)
            {
                vehicleChange.NoonShift = NoonShift.NoonShift;
            }
            foreach (TachographChartCountryChange countryChange in CountryChanges)
            {
                countryChange.NoonShift = NoonShift.NoonShift;
            }
        }

        /// <summary>
        /// Rebuilds the activity list after an edit, and the order of steps matters. Vehicle change
        /// links are cleared first because the cut step reassigns them. Cuts at both boundaries
        /// come before the rotation to the start boundary, which RefreshOutOfDay relies on, and the
        /// summaries then see fresh out-of-day flags. The first activity gets the first vehicle
        /// change last, which replaces any regular change linked to it. Requires a non-empty list
        /// and both boundaries.
        /// </summary>
        public void RefreshBoundaries()
        {
            IsInRefreshState = true;
            Activities.ForEach(x => x.VehicleChange = null);
            // MergeSameTypes receives false only when the last activity ends at the start boundary
            // and starts at the end boundary.
            Activities.MergeSameTypes(Activities.Last().EndTime != StartBoundary.BoundaryTime || Activities.Last().StartTime != EndBoundary.BoundaryTime);
            FitActivitiesToStartTime();
            FitActivitiesToEndTime();
            ReorderActivities();
            CutActivityByVehicleChanges();
            RefreshOutOfDay();
            RefreshSummary();
            Activities.First().VehicleChange = _firstVehicleChange;
            RefreshDistanceFromChart(VehicleChanges);
            IsInRefreshState = false;
        }

        /// <summary>
        /// The delegate is copied to a local before invoking, so a handler removed on another
        /// thread cannot leave a null call.
        /// </summary>
        public void OnChartStateChanged()
        {
            var tempEvent = NotifyOfChartStateChanged;
            tempEvent?.Invoke();
        }

        public void OnChartDateChanged()
        {
            ChartStateChangedEventHandler tempEvent = NotifyOfChartDateChanged;
            tempEvent?.Invoke();
        }

        /// <summary>
        /// For each vehicle change, an activity starting exactly at the change time is linked to
        /// it. Otherwise the last activity containing that time is split there, and the new second
        /// part is linked.
        /// </summary>
        private void CutActivityByVehicleChanges()
        {
            foreach (TachographChartVehicleChange vehicleChange in VehicleChanges)
            {
                TachographChartActivity activityToCut = null;
                foreach (TachographChartActivity tachographChartActivity in Activities)
                {
                    if (tachographChartActivity.Contains(vehicleChange.VehicleChangeTime) && tachographChartActivity.StartTime != vehicleChange.VehicleChangeTime)
                    {
                        activityToCut = tachographChartActivity;
                    }
                    else if (tachographChartActivity.StartTime == vehicleChange.VehicleChangeTime)
                    {
                        tachographChartActivity.VehicleChange = vehicleChange;
                    }
                }

                TachographChartActivity cutResult = CutActivity(activityToCut, vehicleChange.VehicleChangeTime);

                if (cutResult != null)
                {
                    cutResult.VehicleChange = vehicleChange;
                }
            }
        }

        /// <summary>
        /// A lone daylong activity gets its start and end both set to the start boundary; otherwise
        /// the last activity containing the start boundary is split there.
        /// </summary>
        private void FitActivitiesToStartTime()
        {
            if (Activities.Count == 1 && Activities[0].IsDaylongActivity)
            {
                Activities[0].ForceNewStartTime(StartBoundary.BoundaryTime);
                Activities[0].ForceNewEndTime(StartBoundary.BoundaryTime);
            }
            else
            {
                TachographChartActivity activityToCut = null;
                foreach (TachographChartActivity tachographChartActivity in Activities)
                {
                    if (tachographChartActivity.Contains(StartBoundary.BoundaryTime))
                    {
                        activityToCut = tachographChartActivity;
                    }
                }

                CutActivity(activityToCut, StartBoundary.BoundaryTime);
            }
        }

        /// <summary>
        /// Splits activityToCut into start–cutTime and cutTime–end, inserts the second part right
        /// after the first and returns it. It returns null when there is no activity or the cut
        /// falls at the activity's own start, so the same time is never split twice.
        /// </summary>
        private TachographChartActivity CutActivity(TachographChartActivity activityToCut, DateTime cutTime)
        {
            if (activityToCut == null || activityToCut.StartTime == cutTime)
            {
                return null;
            }

            TachographChartActivity activityAfterCut = new TachographChartActivity(cutTime, activityToCut.EndTime, activityToCut.Type, this, TimeSpan.Zero);
            activityAfterCut.NoonShift = NoonShift.NoonShift;
            activityToCut.ForceNewEndTime(cutTime);
            int cutPosition = Activities.IndexOf(activityToCut);
            Activities.Insert(cutPosition + 1, activityAfterCut);

            return activityAfterCut;
        }

        /// <summary>
        /// Splits the last activity containing the end boundary so that one activity ends exactly
        /// there, which RefreshOutOfDay looks for.
        /// </summary>
        private void FitActivitiesToEndTime()
        {
            TachographChartActivity activityToCut = null;
            foreach (TachographChartActivity tachographChartActivity in Activities)
            {
                if (tachographChartActivity.Contains(EndBoundary.BoundaryTime))
                {
                    activityToCut = tachographChartActivity;
                }
            }


            CutActivity(activityToCut, EndBoundary.BoundaryTime);
        }

        /// <summary>
        /// Rotates the list so that the last activity containing the start boundary comes first,
        /// moving items from whichever end is shorter. Example with 10 activities: at index 7 the
        /// last item moves to the front 3 times; at index 3 the first item moves to the end 3
        /// times.
        /// </summary>
        private void ReorderActivities()
        {
            TachographChartActivity activityToReorder = null;
            foreach (TachographChartActivity tachographChartActivity in Activities)
            {
                if (tachographChartActivity.Contains(StartBoundary.BoundaryTime))
                {
                    activityToReorder = tachographChartActivity;
                }
            }

            if (activityToReorder != null)
            {
                int index = Activities.IndexOf(activityToReorder);
                if (index > Activities.Count / 2)
                {
                    for (int i = Activities.Count - 1; i >= index; i--)
                    {
                        Activities.Move(Activities.Count - 1, 0);
                    }
                }
                else
                {
                    for (int i = 0; i < index; i++)
                    {
                        Activities.Move(0, Activities.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Flags every activity after the one ending at the end boundary as out of day, which
        /// relies on the list starting at the start boundary. Example: for A, B, C, D with B ending
        /// at the end boundary, C and D are flagged.
        /// </summary>
        private void RefreshOutOfDay()
        {
            bool wasEndBoundaryStarted = false;
            foreach (TachographChartActivity tachographChartActivity in Activities)
            {
                tachographChartActivity.IsOutOfDay = false;
                if (EndBoundary.BoundaryTime == tachographChartActivity.EndTime)
                {
                    wasEndBoundaryStarted = true;
                }
                else if (wasEndBoundaryStarted)
                {
                    tachographChartActivity.IsOutOfDay = true;
                }
            }
        }

        /// <summary>
        /// Wraps past the last index to 0, so walks treat the activities as a ring.
        /// </summary>
        private int GetNextIndex(int currentIndex)
        {
            int possibleIndex = currentIndex + 1;
            if (possibleIndex >= Activities.Count)
            {
                return 0;
            }

            return possibleIndex;
        }

        /// <summary>
        /// Retypes every Work activity to Rest rather than removing it, so the entries keep their
        /// times, then re-cuts. It returns without any event when there is nothing to retype.
        /// </summary>
        public void DeleteAllWorkActivities()
        {
            List<TachographChartActivity> allWorkActivitiesList = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Work).ToList();
            if (!allWorkActivitiesList.Any())
            {
                return;
            }

            allWorkActivitiesList.ForEach(x => x.Type = DriverActivity.ActivityTypes.Rest);
            RefreshBoundaries();
            OnChartStateChanged();
        }

        /// <summary>
        /// Same as DeleteAllWorkActivities, for Availability.
        /// </summary>
        public void DeleteAllAvailabilityActivities()
        {
            List<TachographChartActivity> allWorkActivitiesList = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Availability).ToList();
            if (!allWorkActivitiesList.Any())
            {
                return;
            }

            allWorkActivitiesList.ForEach(x => x.Type = DriverActivity.ActivityTypes.Rest);
            RefreshBoundaries();
            OnChartStateChanged();
        }

        /// <summary>
        /// Same as DeleteAllWorkActivities, for Driving.
        /// </summary>
        public void DeleteAllDrivingActivities()
        {
            List<TachographChartActivity> allWorkActivitiesList = Activities.Where(x => x.Type == DriverActivity.ActivityTypes.Driving).ToList();
            if (!allWorkActivitiesList.Any())
            {
                return;
            }

            allWorkActivitiesList.ForEach(x => x.Type = DriverActivity.ActivityTypes.Rest);
            RefreshBoundaries();
            OnChartStateChanged();
        }

        /// <summary>
        /// IDataErrorInfo lookup. Both odometer properties report an error while the end reading is
        /// below the start, FirstVehicle reports one while no vehicle is set, and every other name
        /// gets an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName.Equals(ExpressionExtender.GetPropertyName(() => FirstVehicleOdometerStart))
                    || columnName.Equals(ExpressionExtender.GetPropertyName(() => FirstVehicleOdometerEnd)))
                {
                    if (FirstVehicleOdometerEnd < FirstVehicleOdometerStart)
                    {
                        return Resources.VehicleOdometerStartBiggerThenEnd;
                    }
                }

                if (columnName.Equals(ExpressionExtender.GetPropertyName(() => FirstVehicle)) && FirstVehicle == null)
                {
                    return Resources.MissingVehicle;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The object-level error is always empty; validation is done per property through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

    }
}
