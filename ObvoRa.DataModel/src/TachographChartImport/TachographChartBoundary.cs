/*
 * Base type for a time mark on the circular chart, carrying a country, colour and hover state.
 * Like activities, it stores the time with the noon shift subtracted and reduced to hour and
 * minute on MinValue. Each time or radius change places the mark on a circle 10 units inside the
 * chart edge. The notifying setters, and Country, raise BoundaryChanged for listeners.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;
using System.Windows.Media;

namespace ObvoRa.DataModel.TachographChartImport
{
	public abstract class TachographChartBoundary : PropertyChangedBase
	{
		public static readonly DateTime MinValue = new DateTime(2000, 01, 01);

		public delegate void BoundaryChangedEventHandler();
		public event BoundaryChangedEventHandler BoundaryChanged;

		private bool _isHover;
		private Country _country;
		private double _countryCodeSize;
		private TimeSpan _noonShift;
		private DateTime _boundaryTime;
		private SolidColorBrush _color;
		private double _tachographChartRadius;
		private TachographChartPoint _boundaryPoint;

		public bool IsHover
		{
			get { return _isHover; }
			set
			{
				_isHover = value;
				NotifyOfPropertyChange(() => IsHover);
			}
		}

		public DateTime BoundaryTimeWithNotification
		{
			get { return BoundaryTime; }
			set
			{
				BoundaryTime = value;
				// The plain BoundaryTime setter does not raise BoundaryChanged; this wrapper does,
				// after storing the time.
				OnBoundaryChanged();
			}
		}

		public Country Country
		{
			get { return _country; }
			set
			{
				_country = value;
				// BoundaryChanged is raised before the Country property notification.
				OnBoundaryChanged();
				NotifyOfPropertyChange(() => Country);
			}
		}

		public double CountryCodeSize
		{
			get { return _countryCodeSize; }
			set
			{
				_countryCodeSize = value;
				NotifyOfPropertyChange(() => CountryCodeSize);
			}
		}

		public TimeSpan NoonShift
		{
			get { return _noonShift; }
			set
			{
				_noonShift = value;
				NotifyOfPropertyChange(() => NoonShift);
				NotifyOfPropertyChange(() => ShiftedBoundaryTime);
			}
		}

		public DateTime ShiftedBoundaryTime
		{
			get
			{
				var shifted = _boundaryTime + NoonShift;
				return MinValue + new TimeSpan(shifted.Hour, shifted.Minute, 0);
			}
			set
			{
				// Removes the shift and goes through the notifying path. For example, with a 2 h
				// shift, setting 08:00 stores 06:00 and raises BoundaryChanged.
				BoundaryTimeWithNotification = value - NoonShift;
			}
		}

		public DateTime BoundaryTime
		{
			get
			{
				return _boundaryTime;
			}
			set
			{
				// The date and seconds are dropped, so only the minute of day affects the point.
				_boundaryTime = MinValue + new TimeSpan(value.Hour, value.Minute, 0);
				RefreshBoundaryPoint();
				NotifyOfPropertyChange(() => BoundaryTime);
				NotifyOfPropertyChange(() => ShiftedBoundaryTime);
				NotifyOfPropertyChange(() => BoundaryTimeWithNotification);
			}
		}

		public SolidColorBrush BoundaryColor
		{
			get { return _color; }
			set
			{
				_color = value;
				NotifyOfPropertyChange(() => BoundaryColor);
			}
		}

		public double TachographChartRadius
		{
			get { return _tachographChartRadius; }
			set
			{
				_tachographChartRadius = value;
				RefreshBoundaryPoint();
				NotifyOfPropertyChange(() => TachographChartRadius);
			}
		}

		public TachographChartPoint BoundaryPoint
		{
			get { return _boundaryPoint; }
			set
			{
				_boundaryPoint = value;
				NotifyOfPropertyChange(() => BoundaryPoint);
				NotifyOfPropertyChange(() => MovePointXPosition);
				NotifyOfPropertyChange(() => MovePointYPosition);
				NotifyOfPropertyChange(() => CountryXPosition);
				NotifyOfPropertyChange(() => CountryYPosition);
			}
		}

		public double MovePointXPosition => (BoundaryPoint.X - 5);

		public double MovePointYPosition => (BoundaryPoint.Y - 5);

		public double CountryXPosition => (BoundaryPoint.X + 5);

		/// <summary>
		/// The country label is raised by two thirds of its code size above the boundary point.
		/// </summary>
		public double CountryYPosition => (BoundaryPoint.Y - (CountryCodeSize / 1.5));

		/// <summary>
		/// The angle is minutes·2π/1440, on radius R−10 around (R, R). For example, 00:00 maps to
		/// (10, R) and 12:00 maps to (2R−10, R). Derived types may override this.
		/// </summary>
		protected virtual void RefreshBoundaryPoint()
		{
			var result = _boundaryTime.Hour*60 + _boundaryTime.Minute;
			var yRatio = Math.Sin(result * 2 * Math.PI / (24*60));
			var xRatio = Math.Cos(result * 2 * Math.PI / (24*60));

			BoundaryPoint = new TachographChartPoint(-((TachographChartRadius - 10)*xRatio) + TachographChartRadius, -((TachographChartRadius - 10)*yRatio) + TachographChartRadius);
		}

		public void OnBoundaryChanged()
		{
			if (BoundaryChanged != null)
				BoundaryChanged();
		}
	}
}
