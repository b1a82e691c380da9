/*
 * Observable model of one hour mark on a 24-hour dial: a label point plus two short tick segments,
 * all placed around a center at (radius, radius). The angle is the hour minus the noon shift, at
 * 15 degrees per hour. Every point is recomputed when NoonShift or TachographChartRadius is set.
 * Tick lengths scale with the ratio of the current radius to DefaultTachographChartRadius, so that
 * value has to be set before the radius or the shift for the ticks to use it.
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartHour : PropertyChangedBase
    {
        /// <summary>
        /// Fixed at construction; there is no setter, so one instance always represents the same
        /// hour.
        /// </summary>
        private readonly int _hour;

        private double _hourSize;

        private TimeSpan _noonShift;

        private double _defaultTachographChartRadius;

        private double _tachographChartRadius;

        private bool _isVisible;

        private TachographChartPoint _hourPoint;

        private TachographChartPoint _firstLineStartPoint;

        private TachographChartPoint _secondLineStartPoint;

        private TachographChartPoint _firstLineEndPoint;

        private TachographChartPoint _secondLineEndPoint;

        private TachographChartPoint _tachographChartCenter;

        public TachographChartHour(int hour)
        {
            _hour = hour;
            IsVisible = false;
            // The four tick points stay null until RefreshHourPoint first runs.
            HourPoint = new TachographChartPoint(0, 0);
            TachographChartCenter = new TachographChartPoint(0, 0);
        }

        public int Hour
        {
            get { return _hour; }
        }

        public double HourSize
        {
            get { return _hourSize; }
            set
            {
                _hourSize = value;
                NotifyOfPropertyChange(() => HourSize);
            }
        }

        public TimeSpan NoonShift
        {
            get { return _noonShift; }
            set
            {
                _noonShift = value;
                RefreshHourPoint();
                NotifyOfPropertyChange(() => NoonShift);
            }
        }
        /// <summary>
        /// Setting this alone triggers no refresh, so the tick points keep the ratio from the
        /// previous refresh until the radius or the noon shift changes.
        /// </summary>
        public double DefaultTachographChartRadius
        {
            get { return _defaultTachographChartRadius; }
            set
            {
                _defaultTachographChartRadius = value; 
                NotifyOfPropertyChange(() => DefaultTachographChartRadius);
            }
        }

        public double TachographChartRadius
        {
            get { return _tachographChartRadius; }
            set
            {
                _tachographChartRadius = value;
                RefreshHourPoint();
                NotifyOfPropertyChange(() => TachographChartRadius);
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                NotifyOfPropertyChange(() => IsVisible);
            }
        }

        public TachographChartPoint HourPoint
        {
            get { return _hourPoint; }
            set
            {
                _hourPoint = value;
                NotifyOfPropertyChange(() => HourPoint);
            }
        }

        public TachographChartPoint FirstLineStartPoint
        {
            get { return _firstLineStartPoint; }
            set
            {
                _firstLineStartPoint = value;
                NotifyOfPropertyChange(() => FirstLineStartPoint);
            }
        }

        public TachographChartPoint SecondLineStartPoint
        {
            get { return _secondLineStartPoint; }
            set
            {
                _secondLineStartPoint = value;
                NotifyOfPropertyChange(() => SecondLineStartPoint);
            }
        }

        public TachographChartPoint FirstLineEndPoint
        {
            get { return _firstLineEndPoint; }
            set
            {
                _firstLineEndPoint = value;
                NotifyOfPropertyChange(() => FirstLineEndPoint);
            }
        }

        public TachographChartPoint SecondLineEndPoint
        {
            get { return _secondLineEndPoint; }
            set
            {
                _secondLineEndPoint = value;
                NotifyOfPropertyChange(() => SecondLineEndPoint);
            }
        }

        public TachographChartPoint TachographChartCenter
        {
            get { return _tachographChartCenter; }
            set { _tachographChartCenter = value;
            NotifyOfPropertyChange(() => TachographChartCenter);}
        }

        /// <summary>
        /// Virtual, so a subclass can place the points in another way; it is called from both the
        /// NoonShift and the TachographChartRadius setters.
        /// </summary>
        protected virtual void RefreshHourPoint()
        {
            // Hour 6 with no shift gives an angle of pi/2, so dx is about 0 and dy is 1, and
            // HourPoint is (radius, 15), near the top. A 2-hour shift moves hour 8 to that same
            // spot.
            var dy = Math.Sin(((_hour - _noonShift.TotalHours)) * 2 * Math.PI / 24);
            var dx = Math.Cos(((_hour - _noonShift.TotalHours)) * 2 * Math.PI / 24);

            HourPoint = new TachographChartPoint(-((TachographChartRadius - 15) * dx) + TachographChartRadius,
                -((TachographChartRadius - 15) * dy) + TachographChartRadius);
            
            // Without a positive default radius, the ratio used below would divide by zero, so
            // every tick point collapses to (0, 0) instead.
            if (_defaultTachographChartRadius <= 0)
            {
                FirstLineStartPoint = new TachographChartPoint(0, 0);
                FirstLineEndPoint = new TachographChartPoint(0, 0);
                SecondLineStartPoint = new TachographChartPoint(0, 0);
                SecondLineEndPoint = new TachographChartPoint(0,0);
            }
            else
            {
                // With ratio k = radius / default radius, the first segment runs from radius - 60k
                // to radius - 40k away from center; for radius = default = 200 that is from 140 to
                // 160, inside the rim.
                FirstLineStartPoint =
                    new TachographChartPoint(
                        -((TachographChartRadius - 60*TachographChartRadius/_defaultTachographChartRadius)*dx) +
                        TachographChartRadius,
                        -((TachographChartRadius - 60*TachographChartRadius/_defaultTachographChartRadius)*dy) +
                        TachographChartRadius);
                FirstLineEndPoint =
                    new TachographChartPoint(
                        -((TachographChartRadius - 40*TachographChartRadius/_defaultTachographChartRadius)*dx) +
                        TachographChartRadius,
                        -((TachographChartRadius - 40*TachographChartRadius/_defaultTachographChartRadius)*dy) +
                        TachographChartRadius);
                // This segment starts exactly on the rim; the X part simply leaves out the zero
                // term that the Y part keeps.
                SecondLineStartPoint =
                    new TachographChartPoint(
                        -((TachographChartRadius)*dx) +
                        TachographChartRadius,
                        -((TachographChartRadius - 0*TachographChartRadius/_defaultTachographChartRadius)*dy) +
                        TachographChartRadius);
                // The doubled negative term places the end 20k beyond the rim, so this tick is
                // drawn outside the dial.
                SecondLineEndPoint =
                    new TachographChartPoint(
                        -((TachographChartRadius - (-20)*TachographChartRadius/_defaultTachographChartRadius)*dx) +
                        TachographChartRadius,
                        -((TachographChartRadius - (-20)*TachographChartRadius/_defaultTachographChartRadius)*dy) +
                        TachographChartRadius);
            }
        }
    }
}
