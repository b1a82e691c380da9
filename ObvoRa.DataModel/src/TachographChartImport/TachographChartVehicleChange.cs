/*
 * Holds one vehicle change marked on a round tachograph chart, as a bindable object. Every stored
 * time is cut down to hour and minute on the fixed MinValue day. A change to that time or to the
 * chart radius recomputes the marker point on the circle, and the new point raises notifications
 * for the derived marker coordinates. Setting the time through VehicleChangeTimeWithNotification
 * also raises VehicleChangeChanged, which the plain VehicleChangeTime setter does not do.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Vehicle;
using System;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartVehicleChange : PropertyChangedBase
    {
        private TimeSpan _noonShift;
        private int _distanceFromChart;
        private Vehicle _newVehicle;
        private DateTime _vehicleChangeTime;
        private bool _isHover;
        private double _tachographChartRadius;
        private TachographChartPoint _vehicleChangePoint;
        private TachographChartPoint _tachographChartCenter;

        public delegate void VehicleChangeChangedEventHandler();
        public event VehicleChangeChangedEventHandler VehicleChangeChanged;
        /// <summary>
        /// This is the common day for every stored time, so two changes differ only by their time
        /// of day.
        /// </summary>
        public static readonly DateTime MinValue = new DateTime(2000, 01, 01, 00, 00, 00);

        public TachographChartVehicleChange(DateTime changeTime, TimeSpan noonShift)
        {
            VehicleChangePoint = new TachographChartPoint(0.0, 0.0);
            VehicleChangeTime = changeTime;
            NoonShift = noonShift;
        }

        public bool IsFirstVehicleChange { get; set; }

        public DateTime VehicleChangeTimeWithNotification
        {
            get { return VehicleChangeTime; }
            set
            {
                VehicleChangeTime = value;
                OnVehicleChangeChanged();
            }
        }

        public TimeSpan NoonShift
        {
            get => _noonShift;
            set
            {
                _noonShift = value;
                NotifyOfPropertyChange(() => NoonShift);
                NotifyOfPropertyChange(() => ShiftedVehicleChangeTime);
            }
        }

        public DateTime ShiftedVehicleChangeTime
        {
            get
            {
                // NoonShift is added first and then only hour and minute are kept, so the result
                // wraps past midnight: 23:30 with a one-hour shift gives 00:30 on the MinValue
                // day.
                var dateTime = _vehicleChangeTime + NoonShift;
                return MinValue + new TimeSpan(dateTime.Hour, dateTime.Minute, 0);
            }
        }

        public int OdometerStart { get; set; }

        public int OdometerEnd { get; set; }

        public int DistanceFromChart
        {
            get => _distanceFromChart;
            set
            {
                _distanceFromChart = value;
                NotifyOfPropertyChange(() => DistanceFromChart);
            }
        }

        public Vehicle NewVehicle
        {
            get => _newVehicle;
            set
            {
                _newVehicle = value;
                NotifyOfPropertyChange(() => NewVehicle);
                NotifyOfPropertyChange(() => ChangedVehicleRegistrationNumber);
            }
        }

        public string ChangedVehicleRegistrationNumber => NewVehicle?.RegistrationNumber?.AliasOfRegistrationNumber;

        public DateTime VehicleChangeTime
        {
            get => _vehicleChangeTime;
            set
            {
                // The date and the seconds are dropped, so 14:37:52 on any date is stored as 14:37
                // on the MinValue day.
                _vehicleChangeTime = MinValue + new TimeSpan(value.Hour, value.Minute, 0);
                RefreshVehicleChangePoint();

                NotifyOfPropertyChange(() => VehicleChangeTime);
                NotifyOfPropertyChange(() => VehicleChangeTimeWithNotification);
            }
        }

        public bool IsHover
        {
            get => _isHover;
            set
            {
                _isHover = value;
                NotifyOfPropertyChange(() => IsHover);
            }
        }

        public double TachographChartRadius
        {
            get => _tachographChartRadius;
            set
            {
                _tachographChartRadius = value;
                // The marker position scales with the radius, so it is recomputed here as well.
                RefreshVehicleChangePoint();
                NotifyOfPropertyChange(() => TachographChartRadius);
            }
        }

        public TachographChartPoint VehicleChangePoint
        {
            get => _vehicleChangePoint;
            set
            {
                _vehicleChangePoint = value;
                NotifyOfPropertyChange(() => VehicleChangePoint);
                NotifyOfPropertyChange(() => MovePointXPosition);
                NotifyOfPropertyChange(() => MovePointYPosition);
            }
        }

        /// <summary>
        /// These marker coordinates are 5 less than the change point on each axis.
        /// </summary>
        public double MovePointXPosition => VehicleChangePoint.X - 5;
        public double MovePointYPosition => VehicleChangePoint.Y - 5;

        public TachographChartPoint TachographChartCenter
        {
            get => _tachographChartCenter;
            set
            {
                _tachographChartCenter = value;
                NotifyOfPropertyChange(() => TachographChartCenter);
            }
        }

        public void OnVehicleChangeChanged()
        {
            VehicleChangeChanged?.Invoke();
        }

        /// <summary>
        /// Gives the registration alias followed by the odometer range, as in "ALIAS (1000 -
        /// 1250)", and an empty string when no vehicle is set.
        /// </summary>
        public override string ToString()
        {
            if (NewVehicle == null)
            {
                return string.Empty;
            }

            return $"{ChangedVehicleRegistrationNumber} ({OdometerStart} - {OdometerEnd})";
        }

        protected virtual void RefreshVehicleChangePoint()
        {
            // The angle grows by 2π over the 1440 minutes of a day. The point lies on a circle of
            // radius R - 60 around (R, R), where R is TachographChartRadius. With R = 200, 00:00
            // gives (60, 200) and 06:00 gives (200, 60). The constructor assigns
            // VehicleChangeTime, so this also runs during construction, while the radius is still
            // 0.
            var startVectorY = System.Math.Sin(((_vehicleChangeTime.Hour * 60) + _vehicleChangeTime.Minute) * 2 * System.Math.PI / (24 * 60));
            var startVectorX = System.Math.Cos(((_vehicleChangeTime.Hour * 60) + _vehicleChangeTime.Minute) * 2 * System.Math.PI / (24 * 60));

            VehicleChangePoint =
                new TachographChartPoint(-(TachographChartRadius - 60) * startVectorX + TachographChartRadius,
                    -(TachographChartRadius - 60) * startVectorY + TachographChartRadius);
        }
    }
}
