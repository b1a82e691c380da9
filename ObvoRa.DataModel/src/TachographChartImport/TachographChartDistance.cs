/*
 * Observable model of a marker placed on a circular chart, raising Caliburn.Micro change
 * notifications for bound views. Setting TachographChartScale recomputes DistancePoint from the
 * stored position, and that in turn notifies the two start-point coordinates derived from it.
 * GetDistancePointTime turns the stored position into a time of day from its angle around a center
 * at (radius, radius).
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartDistance : PropertyChangedBase
    {
        private bool _isStart;

        private double _positionX;

        private double _positionY;

        private TachographChartPoint _distancePoint;

        private double _tachographChartScale;

        private TachographChartPoint _tachographChartCenter;

        public bool IsStart
        {
            get { return _isStart; }
            set
            {
                _isStart = value;
                NotifyOfPropertyChange(() => IsStart);
            }
        }

        public double PositionX
        {
            get { return _positionX; }
            set
            {
                _positionX = value;
                NotifyOfPropertyChange(() => PositionX);
            }
        }

        public double PositionY
        {
            get { return _positionY; }
            set
            {
                _positionY = value;
                NotifyOfPropertyChange(() => PositionY);
            }
        }

        public TachographChartPoint DistancePoint
        {
            get { return _distancePoint; }
            set
            {
                _distancePoint = value;
                NotifyOfPropertyChange(() => DistancePoint);
                NotifyOfPropertyChange(() => StartPointXPosition);
                NotifyOfPropertyChange(() => StartPointYPosition);
            }
        }

        /// <summary>
        /// Reads DistancePoint, which stays null until TachographChartScale has been set at least
        /// once.
        /// </summary>
        public double StartPointXPosition
        {
            get { return DistancePoint.X - 4; }
        }

        public double StartPointYPosition
        {
            get { return DistancePoint.Y - 4; }
        }

        /// <summary>
        /// Only this setter rebuilds DistancePoint; changing PositionX or PositionY afterwards
        /// leaves it unchanged until the scale is set again.
        /// </summary>
        public double TachographChartScale
        {
            get { return _tachographChartScale; }
            set {
                _tachographChartScale = value;
                RefreshDistancePoint();
                NotifyOfPropertyChange(() => TachographChartScale);
            }
        }

        public TachographChartPoint TachographChartCenter
        {
            get { return _tachographChartCenter; }
            set { _tachographChartCenter = value;
            NotifyOfPropertyChange(() => TachographChartCenter);}
        }

        /// <summary>
        /// The copy carries only the three fields that Equals compares; scale, center and
        /// DistancePoint keep their defaults.
        /// </summary>
        public TachographChartDistance Copy()
        {
            return new TachographChartDistance
            {
                IsStart = IsStart,
                PositionX = PositionX,
                PositionY = PositionY
            };
        }

        public bool Equals(TachographChartDistance other)
        {
            if ((object)other == null)
                return false;

            return (IsStart == other.IsStart &&
                    PositionX == other.PositionX &&
                    PositionY == other.PositionY);
        }

        public TimeSpan GetDistancePointTime(double defaultTachographChartRadius)
        {
            var dy = PositionY - defaultTachographChartRadius;
            var dx = PositionX - defaultTachographChartRadius;
            // The angle in degrees is shifted by 180 and mapped onto 1440 minutes. A point to the
            // right of center gives 0 + 180 = 180 degrees, which is 720 minutes or 12:00. A point
            // above center gives -90 + 180 = 90 degrees, or 06:00. A point straight left gives 360
            // degrees, or 1440 minutes, which becomes a TimeSpan of 24 hours.
            var minutes = (int)Math.Round((((Math.Atan2(dy, dx) * 360 / (2 * Math.PI)) + 180) * 1440) / 360, MidpointRounding.AwayFromZero);
            return new TimeSpan(minutes / 60, minutes % 60, 0);
        }

        private void RefreshDistancePoint()
        {
            // Position (10, 20) with scale 2 gives ((10 + 40) * 2, (20 + 40) * 2) = (100, 120).
            DistancePoint = new TachographChartPoint((PositionX + 40) * TachographChartScale, (PositionY + 40) * TachographChartScale);
        }
    }
}
