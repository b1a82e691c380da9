/*
 * Holds the details of one tachograph chart for data binding: driver, date, day start and end with
 * countries, vehicle and odometer readings, status, type, violations, chart image, and lists of
 * activities, vehicles, distance points and GPS data. Each notifying setter stores the value and
 * raises PropertyChanged through Caliburn.Micro's PropertyChangedBase. Setters whose value feeds a
 * computed property also notify that property, so bound views refresh DriverFullName,
 * VehicleDistance and IsCrew without extra calls. The identifiers and the distance circle geometry
 * are plain auto-properties and raise no notification.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.TachographChartImport;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Gps;

namespace ObvoRa.DataModel.Models.Drivers
{
    /// <summary>
    /// Every notifying setter raises PropertyChanged even when the new value equals the old one.
    /// </summary>
    public class TachographChartDetailsModel : PropertyChangedBase
    {
        private bool _isSelected;

        private Driver _driver;

        private DateTime _chartDate;

        private DateTime? _dayStartDate;

        private Country _beginCountry;

        private DateTime? _dayEndDate;

        private Country _endCountry;

        private string _vehicle;

        private int _odometerStart;

        private int _odometerEnd;

        private int _distanceFromTachographChart;

        private TachographStatus _tachographStatus;

        private TachographType _tachographType;

        private DriverDayType _dayType;

        private bool? _isClosed;

        private bool _addManualEntryOnDayStart;

        private bool _addManualEntryOnDayEnd;
        
        private TachographChartViolations _violations;

        private Image _tachographChartImage;

        private TimeSpan _noonShift;

        private DateTime? _createdDate;

        private DateTime? _modifiedDate;

        /// <summary>
        /// TachographChartId and ScannedTachographChartsId raise no notification when changed;
        /// ScannedTachographChartsId may be null.
        /// </summary>
        public long TachographChartId { get; set; }

        public long? ScannedTachographChartsId { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public Driver Driver
        {
            get { return _driver; }
            set
            {
                _driver = value;
                NotifyOfPropertyChange(() => Driver);
                // DriverFullName is computed from the driver, so it is notified here too, or bound
                // views would keep showing the old name.
                NotifyOfPropertyChange(() => DriverFullName);
            }
        }

        /// <summary>
        /// Returns an empty string when there is no driver or its FullName is null.
        /// </summary>
        public string DriverFullName => _driver?.FullName ?? string.Empty;

        public DateTime ChartDate
        {
            get { return _chartDate; }
            set
            {
                _chartDate = value; 
                NotifyOfPropertyChange(() => ChartDate);
            }
        }

        /// <summary>
        /// Null means no day start has been set; the same holds for DayEndDate below.
        /// </summary>
        public DateTime? DayStartDate
        {
            get { return _dayStartDate; }
            set
            {
                _dayStartDate = value;
                NotifyOfPropertyChange(() => DayStartDate);
            }
        }

        public Country BeginCountry
        {
            get { return _beginCountry; }
            set
            {
                _beginCountry = value;
                NotifyOfPropertyChange(() => BeginCountry);
            }
        }

        public DateTime? DayEndDate
        {
            get { return _dayEndDate; }
            set
            {
                _dayEndDate = value;
                NotifyOfPropertyChange(() => DayEndDate);
            }
        }

        public Country EndCountry
        {
            get { return _endCountry; }
            set
            {
                _endCountry = value;
                NotifyOfPropertyChange(() => EndCountry);
            }
        }

        public string Vehicle
        {
            get { return _vehicle; }
            set
            {
                _vehicle = value;
                NotifyOfPropertyChange(() => Vehicle);
            }
        }

        public int VehicleOdometerBegin
        {
            get { return _odometerStart; }
            set
            {
                _odometerStart = value;
                NotifyOfPropertyChange(() => VehicleOdometerBegin);
                // Both odometer setters notify VehicleDistance because it is derived from the two
                // readings.
                NotifyOfPropertyChange(() => VehicleDistance);
            }
        }
        public int VehicleOdometerEnd
        {
            get { return _odometerEnd; }
            set
            {
                _odometerEnd = value;
                NotifyOfPropertyChange(() => VehicleOdometerEnd);
                NotifyOfPropertyChange(() => VehicleDistance);
            }
        }

        /// <summary>
        /// End minus begin, e.g. 1450 - 1200 = 250; it is negative when the end reading is lower,
        /// and it is separate from DistanceFromTachographChart.
        /// </summary>
        public int VehicleDistance => VehicleOdometerEnd - VehicleOdometerBegin;

        public int DistanceFromTachographChart
        {
            get { return _distanceFromTachographChart; }
            set
            {
                _distanceFromTachographChart = value; 
                NotifyOfPropertyChange(() => DistanceFromTachographChart);
            }
        }

        public TachographStatus TachographStatus
        {
            get { return _tachographStatus; }
            set
            {
                _tachographStatus = value;
                NotifyOfPropertyChange(() => TachographStatus);
            }
        }

        public TachographType TachographType
        {
            get { return _tachographType; }
            set
            {
                _tachographType = value;
                NotifyOfPropertyChange(() => TachographType);
            }
        }

        public DriverDayType DayType
        {
            get { return _dayType; }
            set
            {
                _dayType = value;
                NotifyOfPropertyChange(() => DayType);
            }
        }

        /// <summary>
        /// Nullable, so true, false and not set are three distinct states.
        /// </summary>
        public bool? IsClosed
        {
            get { return _isClosed; }
            set
            {
                _isClosed = value;
                NotifyOfPropertyChange(() => IsClosed);
            }
        }

        public bool AddManualEntryOnDayStart
        {
            get { return _addManualEntryOnDayStart; }
            set
            {
                _addManualEntryOnDayStart = value;
                NotifyOfPropertyChange(() => AddManualEntryOnDayStart);
            }
        }

        public bool AddManualEntryOnDayEnd
        {
            get { return _addManualEntryOnDayEnd; }
            set
            {
                _addManualEntryOnDayEnd = value;
                NotifyOfPropertyChange(() => AddManualEntryOnDayEnd);
            }
        }
        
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
        /// The image is held by reference; this model neither copies nor disposes it.
        /// </summary>
        public Image TachographChartImage
        {
            get { return _tachographChartImage; }
            set
            {
                _tachographChartImage = value;
                NotifyOfPropertyChange(() => TachographChartImage);
            }
        }

        public TimeSpan NoonShift
        {
            get { return _noonShift; }
            set
            {
                _noonShift = value;
                NotifyOfPropertyChange(() => NoonShift);
            }
        }

        public DateTime? CreatedDate
        {
            get { return _createdDate; }
            set
            {
                _createdDate = value; 
                NotifyOfPropertyChange(() => CreatedDate);
            }
        }

        public DateTime? ModifiedDate
        {
            get { return _modifiedDate; }
            set
            {
                _modifiedDate = value; 
                NotifyOfPropertyChange(() => ModifiedDate);
            }
        }

        /// <summary>
        /// The four list properties below notify only when a list is replaced; adding or removing
        /// items in an existing list raises nothing here.
        /// </summary>
        private List<DriverActivity> _activitiesFromChart;

        private List<VehiclesUsed> _vehiclesUsedFromChart;

        private List<TachographChartDistance> _distancePoints;

        private List<GpsData> _countryChanges;

        public bool IsCrew
        {
            // True only when there is at least one activity and the first one has Crew set; later
            // activities are not checked, and a null or empty list gives false.
            get { return ActivitiesFromChart != null && ActivitiesFromChart.Any() && ActivitiesFromChart.First().Crew; }
        }

        public bool CanExecuteAction
        {
            // True only for analog charts; it is computed on each read, but changing
            // TachographType does not notify it.
            get { return TachographType == TachographType.Analog; }
        }

        public List<DriverActivity> ActivitiesFromChart
        {
            get { return _activitiesFromChart; }
            set
            {
                _activitiesFromChart = value;
                NotifyOfPropertyChange(() => ActivitiesFromChart);
                // IsCrew depends on this list, so it is notified with it.
                NotifyOfPropertyChange(() => IsCrew);
            }
        }

        public List<VehiclesUsed> VehiclesUsedFromChart
        {
            get { return _vehiclesUsedFromChart; }
            set { _vehiclesUsedFromChart = value; NotifyOfPropertyChange(() => VehiclesUsedFromChart); }
        }

        public List<TachographChartDistance> DistancePoints
        {
            get { return _distancePoints; }
            set { _distancePoints = value; NotifyOfPropertyChange(() => DistancePoints); }
        }

        public List<GpsData> CountryChanges
        {
            get { return _countryChanges; }
            set { _countryChanges = value; NotifyOfPropertyChange(() => CountryChanges); }
        }

        /// <summary>
        /// The distance circle centre and radii raise no change notification, so views bound to
        /// them do not refresh when they change.
        /// </summary>
        public int DistanceCircleCenterX { get; set; }

        public int DistanceCircleCenterY { get; set; }

        public int DistanceCircleStartPointsRadius { get; set; }

        public int DistanceCircleEndPointsRadius { get; set; }
    }
}
