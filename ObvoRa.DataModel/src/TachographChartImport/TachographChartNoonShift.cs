/*
 * Observable handle for the dial's noon shift, clamped to plus or minus 12 hours and placed at
 * radius minus 80 from the center at (radius, radius). Setting NoonShift only raises property
 * notifications, while setting NoonShiftWithNotification also fires NoonShiftChanged. The handle
 * sits on the same angle at which TachographChartHour draws hour 12 for the same shift.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using ObvoRa.DataModel.Properties;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartNoonShift : PropertyChangedBase
    {
        public delegate void NoonShiftChangedEventHandler();

        private TimeSpan _noonShift;

        private bool _isHover;

        private double _tachographChartRadius;

        private TachographChartPoint _noonShiftPoint;

        private TachographChartPoint _tachographChartCenter;

        public TachographChartNoonShift()
        {
            NoonShiftPoint = new TachographChartPoint(0, 0);
        }

        public event NoonShiftChangedEventHandler NoonShiftChanged;

        /// <summary>
        /// Property for bindings whose edits should also reach NoonShiftChanged subscribers; it
        /// stores the value through NoonShift, so the same clamping applies.
        /// </summary>
        public TimeSpan NoonShiftWithNotification
        {
            get { return NoonShift; }
            set
            {
                NoonShift = value;
                OnNoonShiftChanged();
            }
        }
            
        public TimeSpan NoonShift
        {
            get { return _noonShift; }
            set
            {
                // Values outside the range are pinned, e.g. 13 hours is stored as 12 hours and -15
                // hours as -12 hours.
                if (value < new TimeSpan(-12, 0, 0))
                {
                    value = new TimeSpan(-12, 0, 0);
                }
                if (value > new TimeSpan(12, 0, 0))
                {
                    value = new TimeSpan(12, 0, 0);
                }
                _noonShift = value;
                RefreshNoonShiftPoint();
                NotifyOfPropertyChange(() => NoonShift);
                // Both property names are raised because both getters return this same value.
                NotifyOfPropertyChange(() => NoonShiftWithNotification);
            }
        }

        public bool IsHover
        {
            get { return _isHover; }
            set
            {
                _isHover = value;
                NotifyOfPropertyChange(() => IsHover);
            }
        }

        public double TachographChartRadius
        {
            get { return _tachographChartRadius; }
            set
            {
                _tachographChartRadius = value;
                RefreshNoonShiftPoint();
                NotifyOfPropertyChange(() => TachographChartRadius);
            }
        }

        public TachographChartPoint NoonShiftPoint
        {
            get { return _noonShiftPoint; }
            set
            {
                _noonShiftPoint = value;
                NotifyOfPropertyChange(() => NoonShiftPoint);
                NotifyOfPropertyChange(() => MovePointXPosition);
                NotifyOfPropertyChange(() => MovePointYPosition);
            }
        }

        /// <summary>
        /// Moves the handle's top-left corner 5 units left and up from NoonShiftPoint.
        /// </summary>
        public double MovePointXPosition
        {
            get { return NoonShiftPoint.X - 5; }
        }

        public double MovePointYPosition
        {
            get { return NoonShiftPoint.Y - 5; }
        }

        public TachographChartPoint TachographChartCenter
        {
            get { return _tachographChartCenter; }
            set { _tachographChartCenter = value;
            NotifyOfPropertyChange(() => TachographChartCenter);}
        }

        /// <summary>
        /// Public, so callers can raise the event without changing the value; it does nothing when
        /// there are no subscribers.
        /// </summary>
        public void OnNoonShiftChanged()
        {
            if (NoonShiftChanged != null)
                NoonShiftChanged();
        }


        protected virtual void RefreshNoonShiftPoint()
        {
            // The angle is 12 hours minus the shift. With shift 0 the angle is pi, so dx is -1 and
            // the handle lands at (2 * radius - 80, radius) on the right, which is where hour 12
            // is drawn when there is no shift.
            var dy = Math.Sin(((-_noonShift.TotalHours + 12)) * 2 * Math.PI / 24);
            var dx = Math.Cos(((-_noonShift.TotalHours + 12)) * 2 * Math.PI / 24);

            NoonShiftPoint = new TachographChartPoint(-((TachographChartRadius - 80) * dx) + TachographChartRadius,
                -((TachographChartRadius - 80) * dy) + TachographChartRadius);
        }
    }
}
