/*
 * Holds the state of one tachograph chart being loaded and edited for display. This covers file
 * and position numbering, the scanned image with its centre and angle, driver, vehicle and day,
 * processed activities and distances, countries, notes and read status. Backed properties raise
 * PropertyChanged through Caliburn.Micro's PropertyChangedBase on every set, and ReadStatus also
 * raises the derived ErrorIndicator. The auto-properties (the id, the processed lists, the
 * distance circle values and Error) raise nothing, so bindings do not see later changes to them. A
 * new instance starts with ReadStatus set to ToCompleted and a fresh violations object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.TachographChartImport;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Models.LoadedObjects
{
    public class LoadedTachoChartInfo : PropertyChangedBase
    {
        /// <summary>
        /// Backing fields are written only by their property setters, except _readStatus, which the
        /// constructor also sets.
        /// </summary>
        private string _fileName;
        private int _chartNumber;
        private int _fileNumber;
        private int _chartInFileNumber;
        private int _chartsInFile;
        private Image _chartImage;
        private Driver _driver;
        private Vehicle _vehicle;
        private DateTime _dayDate;
        private TimeSpan _noonShift;
        private TachographStatus _tachographStatus;
        private bool _isClosed;
        private bool _addManualEntryOnDayStart;
        private bool _addManualEntryOnDayEnd;
        private TachographChartViolations _violations;
        private string _filePath;
        private int _centerX;
        private int _centerY;
        private float _angle;
        private bool _dontReadActivities;
        private ReadChartStatus _readStatus;
        private DateTime? _firstActivityTime;
        private DateTime? _lastActivityTime;
        private TimeSpan? _previousDownload;
        private Country _beginCountry;
        private Country _endCountry;
        private string _dayNote;
        private string _createdBy;

        public LoadedTachoChartInfo()
        {
            // The field is written directly, so no notification is raised during construction.
            // ReadStatus reads ToCompleted before anyone sets it.
            _readStatus = ReadChartStatus.ToCompleted;
            // Assigned through the property, so Violations is non-null unless someone later
            // assigns null.
            Violations = new TachographChartViolations();
        }

        /// <summary>
        /// A plain auto-property with no change notification; it is zero until set.
        /// </summary>
        public long TachographChartId { get; set; }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                NotifyOfPropertyChange(() => FileName);
            }
        }

        /// <summary>
        /// The four numbering properties are independent ints, all zero until set. Nothing in this
        /// class keeps them consistent with each other.
        /// </summary>
        public int ChartNumber
        {
            get { return _chartNumber; }
            set
            {
                _chartNumber = value;
                NotifyOfPropertyChange(() => ChartNumber);
            }
        }

        public int FileNumber
        {
            get { return _fileNumber; }
            set
            {
                _fileNumber = value;
                NotifyOfPropertyChange(()=>FileNumber);
            }
        }

        public int ChartInFileNumber
        {
            get { return _chartInFileNumber; }
            set
            {
                _chartInFileNumber = value;
                NotifyOfPropertyChange(() => ChartInFileNumber);
            }
        }

        public int ChartsInFile
        {
            get { return _chartsInFile; }
            set
            {
                _chartsInFile = value;
                NotifyOfPropertyChange(() => ChartsInFile);
            }
        }

        public Image ChartImage
        {
            get { return _chartImage; }
            // The setter only stores the reference and does nothing with a previously held image.
            set
            {
                _chartImage = value;
                NotifyOfPropertyChange(() => ChartImage);
            }
        }

        public Driver Driver
        {
            get { return _driver; }
            set
            {
                _driver = value;
                NotifyOfPropertyChange(() => Driver);
            }
        }

        public Vehicle Vehicle
        {
            get { return _vehicle; }
            set
            {
                _vehicle = value;
                NotifyOfPropertyChange(() => Vehicle);
            }
        }

        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until set.
        /// </summary>
        public DateTime DayDate
        {
            get { return _dayDate; }
            set
            {
                _dayDate = value;
                NotifyOfPropertyChange(() => DayDate);
            }
        }

        /// <summary>
        /// Reads TimeSpan.Zero until set.
        /// </summary>
        public TimeSpan NoonShift
        {
            get { return _noonShift; }
            set
            {
                _noonShift = value;
                NotifyOfPropertyChange(() => NoonShift);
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

        public bool IsClosed
        {
            get { return _isClosed; }
            set
            {
                _isClosed = value;
                NotifyOfPropertyChange(() => IsClosed);
            }
        }

        /// <summary>
        /// AddManualEntryOnDayStart and AddManualEntryOnDayEnd are plain flags; nothing in this
        /// class acts on them.
        /// </summary>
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
        /// These lists have no initializer, so they are null until assigned, and replacing them
        /// raises no notification.
        /// </summary>
        public List<DriverActivity> ProcessedActivities { get; set; }
        public List<VehiclesUsed> ProcessedVehiclesUsed { get; set; }
        public List<TachographChartDistance> DistancePoints { get; set; }
        public List<GpsData> CountryChanges { get; set; }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                NotifyOfPropertyChange(()=>FilePath);
            }
        }

        /// <summary>
        /// CenterX, CenterY and Angle raise notifications, unlike the distance circle values below.
        /// </summary>
        public int CenterX
        {
            get { return _centerX; }
            set
            {
                _centerX = value;
                NotifyOfPropertyChange(()=>CenterX);
            }
        }
        public int CenterY
        {
            get { return _centerY; }
            set
            {
                _centerY = value;
                NotifyOfPropertyChange(()=>CenterY);
            }
        }
        public float Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                NotifyOfPropertyChange(()=>Angle);
            }
        }
        /// <summary>
        /// The distance circle values are plain ints with no notification, zero until set.
        /// </summary>
        public int DistanceCircleCenterX { get; set; }
        public int DistanceCircleCenterY { get; set; }
        public int DistanceCircleStartPointsRadius { get; set; }
        public int DistanceCircleEndPointsRadius { get; set; }

        /// <summary>
        /// Error raises no notification and is separate from the ReadStatus-driven ErrorIndicator.
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// This flag is only stored and notified; this class never reads it.
        /// </summary>
        public bool DontReadActivities
        {
            get { return _dontReadActivities; }
            set
            {
                _dontReadActivities = value;
                NotifyOfPropertyChange(()=>DontReadActivities);
            }
        }
        public ReadChartStatus ReadStatus
        {
            get { return _readStatus; }
            set
            {
                _readStatus = value;
                // ErrorIndicator has no field, so its change is raised together with ReadStatus to
                // refresh bound text.
                NotifyOfPropertyChange(()=>ReadStatus);
                NotifyOfPropertyChange(()=>ErrorIndicator);
            }
        }

        /// <summary>
        /// FirstActivityTime and LastActivityTime are nullable and null until set. Nothing here
        /// checks that the first precedes the last.
        /// </summary>
        public DateTime? FirstActivityTime
        {
            get { return _firstActivityTime; }
            set
            {
                _firstActivityTime = value;
                NotifyOfPropertyChange(() => FirstActivityTime);
            }
        }

        public DateTime? LastActivityTime
        {
            get { return _lastActivityTime; }
            set
            {
                _lastActivityTime = value;
                NotifyOfPropertyChange(() => LastActivityTime);
            }
        }

        /// <summary>
        /// Nullable, so null stays distinct from a zero TimeSpan.
        /// </summary>
        public TimeSpan? PreviousDownload
        {
            get { return _previousDownload; }
            set
            {
                _previousDownload = value;
                NotifyOfPropertyChange(() => PreviousDownload);
            }
        }

        /// <summary>
        /// BeginCountry and EndCountry hold Country references as set, and are null until assigned.
        /// </summary>
        public Country BeginCountry
        {
            get { return _beginCountry; }
            set
            {
                _beginCountry = value;
                NotifyOfPropertyChange(() => BeginCountry);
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

        public string ErrorIndicator
        {
            get
            {
                // Only Error gives (!); every other status, ToCompleted included, gives an empty
                // string. Unlike LoadedFileInfo, there is no warning marker here.
                return ReadStatus == ReadChartStatus.Error ? "(!)" : string.Empty;
            }
        }

        public string DayNote
        {
            get { return _dayNote; }
            set
            {
                _dayNote = value;
                NotifyOfPropertyChange(() => DayNote);
            }
        }

        /// <summary>
        /// Like the other backed setters, it raises the change even when the value is the same.
        /// </summary>
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                _createdBy = value;
                NotifyOfPropertyChange(() => CreatedBy);
            }
        }
    }
}
