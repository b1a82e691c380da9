/*
 * Models one activity segment drawn on a 24-hour circular tachograph chart and keeps it consistent
 * with its neighbours in the owning chart's Activities list. Times are stored with the noon shift
 * subtracted and reduced to hour and minute on the fixed MinValue day, while the Shifted
 * properties add the shift back for display and conversion. Setting StartTime or EndTime first
 * fits the value against the adjacent activity and moves that neighbour's edge through
 * ForceNewEndTime or ForceNewStartTime, which skip fitting so the correction does not cascade.
 * Each time or radius change recomputes dial points from the minute of day. The WithNotification
 * setters also tell the chart to refresh its boundaries and state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.TachographChartImport
{
	[DebuggerDisplay("{StartTime}, {EndTime}, {NoonShift}")]
	public class TachographChartActivity : PropertyChangedBase
	{
		public const double ActivityMargin = 48.0;
		/// <summary>
		/// MinValue is the single day every stored time is projected onto; MaxValue is the last
		/// whole minute of that day.
		/// </summary>
		public static readonly DateTime MinValue = new DateTime(2000, 01, 01);
		public static readonly DateTime MaxValue = new DateTime(2000, 01, 01, 23, 59, 0);

		private readonly TachographChart _tachographChart;
		public TachographChart TachographChart => _tachographChart;

		private TachographChartVehicleChange _vehicleChange;
		private bool _isOutOfDay;
		private bool _isSelected;
		private bool _isHover;
		private bool _isActive;
		private TimeSpan _noonShift;
		private DriverActivity.ActivityTypes _type;
		private DateTime _startTime;
		private DateTime _endTime;
		private double _activitiesChartRadius;
		private double _tachographChartRadius;
		private double _tachographChartLeftPosition;
		private double _tachographChartTopPosition;
		private bool _isSelectedActivityLong;
		private TachographChartPoint _tachographChartCenter;
		private TachographChartPoint _activityStartPoint;
		private TachographChartPoint _activityArcSize;
		private TachographChartPoint _activityEndPoint;
		private TachographChartPoint _endPointCenter;
		private bool _ferryTrainCrossing;

		/// <summary>
		/// The fields are written directly rather than through StartTime and EndTime, so nothing is
		/// fitted against the chart's other activities here. For example, a start of 14:30 with a 2
		/// h noon shift is stored as 12:30. Both radii are still zero, so the points computed at
		/// the end sit at the origin until the radius setters run.
		/// </summary>
		public TachographChartActivity(DateTime startTime, DateTime endTime, DriverActivity.ActivityTypes type, TachographChart tachographChart, TimeSpan noonShift)
		{
			_tachographChart = tachographChart;
			var shiftedStartTime = startTime - noonShift;
			var shiftedEndTime = endTime - noonShift;

			_startTime = new DateTime(2000, 1, 1, shiftedStartTime.Hour, shiftedStartTime.Minute, 0);
			_endTime = new DateTime(2000, 1, 1, shiftedEndTime.Hour, shiftedEndTime.Minute, 0);

			_noonShift = noonShift;
			Type = type;

			_tachographChartCenter = new TachographChartPoint(0, 0);
			_activityArcSize = new TachographChartPoint(0, 0);

			RefreshActivityStartPoint();
			RefreshActivityEndPoint();
		}

		public TachographChartVehicleChange VehicleChange
		{
			get { return _vehicleChange; }
			set
			{
				// Only a null-to-null assignment is skipped. The nested-member notification is
				// passed as an expression and is not evaluated, so a null VehicleChange is not
				// dereferenced.
				if (_vehicleChange == null && value == null) 
					return;

				_vehicleChange = value;
				NotifyOfPropertyChange(() => VehicleChange);
				NotifyOfPropertyChange(() => VehicleChange.ChangedVehicleRegistrationNumber);
			}
		}

		public bool IsOutOfDay
		{
			get { return _isOutOfDay; }
			set
			{
				// Unlike the other flags, this one raises a notification only when the value
				// actually changes.
				if (_isOutOfDay == value) 
					return;

				_isOutOfDay = value;
				NotifyOfPropertyChange(() => IsOutOfDay);
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				NotifyOfPropertyChange(() => IsSelected);
			}
		}

		public bool IsHover
		{
			get { return _isHover; }
			set
			{
				_isHover = value;
				NotifyOfPropertyChange(() => IsHover);
				// IsHighlighted depends on both IsHover and IsActive, so each of their setters
				// must announce it.
				NotifyOfPropertyChange(() => IsHighlighted);
			}
		}

		public bool IsActive
		{
			get { return _isActive; }
			set
			{
				_isActive = value;
				NotifyOfPropertyChange(() => IsActive);
				NotifyOfPropertyChange(() => IsHighlighted);
			}
		}

		public bool IsHighlighted => IsHover || IsActive;

		/// <summary>
		/// A new list is built on every read, so callers never share or modify a common instance.
		/// </summary>
		public IList<DriverActivity.ActivityTypes> DriverActivityTypeAvailableValues => new List<DriverActivity.ActivityTypes>
		{
			DriverActivity.ActivityTypes.Driving, DriverActivity.ActivityTypes.Work, DriverActivity.ActivityTypes.Availability, DriverActivity.ActivityTypes.Rest, DriverActivity.ActivityTypes.NoData
		};

		public DriverActivity.ActivityTypes TypeWithNotification
		{
			get { return Type; }
			set
			{
				// The plain Type setter already notifies both names; this wrapper adds the
				// chart-level refresh through OnActivityChanged.
				Type = value;
				OnActivityChanged();
			}
		}

		public TimeSpan NoonShift
		{
			get { return _noonShift; }
			set
			{
				// Stored times are unshifted, so changing the shift moves only the Shifted values
				// and not the dial points.
				_noonShift = value;
				NotifyOfPropertyChange(() => NoonShift);
				NotifyOfPropertyChange(() => ShiftedStartTime);
				NotifyOfPropertyChange(() => ShiftedEndTime);
			}
		}

		public DriverActivity.ActivityTypes Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
				NotifyOfPropertyChange(() => Type);
				NotifyOfPropertyChange(() => TypeWithNotification);
			}
		}

		public DateTime StartTimeWithNotification
		{
			get { return StartTime; }
			set
			{
				StartTime = value;
				OnActivityChanged();
			}
		}

		public DateTime StartTime
		{
			get
			{
				return _startTime;
			}
			set
			{
				// The date and seconds are dropped first. FitStartTimeToChart may then snap the
				// value and moves the previous activity's end to match it. With one or no activity
				// in the chart, the old start is kept.
				_startTime = FitStartTimeToChart(MinValue + new TimeSpan(value.Hour, value.Minute, 0));
				RefreshActivityStartPoint();
				NotifyOfPropertyChange(() => StartTime);
				NotifyOfPropertyChange(() => StartTimeWithNotification);
				NotifyOfPropertyChange(() => Duration);
				NotifyOfPropertyChange(() => IsDaylongActivity);
				NotifyOfPropertyChange(() => ShiftedStartTime);
			}
		}

		public DateTime ShiftedStartTime
		{
			get
			{
				// Wraps past midnight. For example, a stored 22:30 plus a 3 h shift gives 01:30
				// the next day, which is reduced to 01:30 on MinValue.
				var shifted = _startTime + NoonShift;
				return MinValue + new TimeSpan(shifted.Hour, shifted.Minute, 0);
			}
		}

		public DateTime EndTimeWithNotification
		{
			get { return EndTime; }
			set
			{
				EndTime = value;
				OnActivityChanged();
			}
		}

		public DateTime EndTime
		{
			get
			{
				return _endTime;
			}
			set
			{
				// Mirrors StartTime: the value is fitted against the next activity, whose start is
				// moved. With one or no activity in the chart, the old end is kept.
				_endTime = FitEndTimeToChart(MinValue + new TimeSpan(value.Hour, value.Minute, 0));
				RefreshActivityEndPoint();
				NotifyOfPropertyChange(() => EndTime);
				NotifyOfPropertyChange(() => EndTimeWithNotification);
				NotifyOfPropertyChange(() => Duration);
				NotifyOfPropertyChange(() => IsDaylongActivity);
				NotifyOfPropertyChange(() => ShiftedEndTime);
			}
		}

		public DateTime ShiftedEndTime
		{
			get
			{
				var shifted = _endTime + NoonShift;
				return MinValue + new TimeSpan(shifted.Hour, shifted.Minute, 0);
			}
		}

		/// <summary>
		/// Duration only reaches exactly 24 h when the start and end are equal, so equal times mean
		/// a full-day activity.
		/// </summary>
		public bool IsDaylongActivity => Duration == new TimeSpan(24, 0, 0);

		public TimeSpan Duration
		{
			get
			{
				// A negative or zero difference wraps by a day. For example, 22:00 to 02:00 gives
				// -20 h + 24 h = 4 h, and 08:00 to 08:00 gives 24 h.
				var duration = ShiftedEndTime - ShiftedStartTime;
				return duration <= TimeSpan.Zero ? duration + new TimeSpan(24, 0, 0) : ShiftedEndTime - ShiftedStartTime;
			}
		}

		public bool IsSelectedActivityLong
		{
			get { return _isSelectedActivityLong; }
			set
			{
				_isSelectedActivityLong = value;
				NotifyOfPropertyChange(() => IsSelectedActivityLong);
			}
		}

		public TachographChartPoint ActivityStartPoint
		{
			get { return _activityStartPoint; }
			set
			{
				_activityStartPoint = value;
				NotifyOfPropertyChange(() => ActivityStartPoint);
				NotifyOfPropertyChange(() => StartPointXPosition);
				NotifyOfPropertyChange(() => StartPointYPosition);
			}
		}

		/// <summary>
		/// The marker position is offset 5 units left and up from the arc's start point.
		/// </summary>
		public double StartPointXPosition => (ActivityStartPoint.X - 5);

		public double StartPointYPosition => (ActivityStartPoint.Y - 5);

		public double ActivitiesChartRadius
		{
			get { return _activitiesChartRadius; }
			set
			{
				_activitiesChartRadius = value;
				// The arc is circular, so both axes of its size equal the activities radius. Both
				// end points depend on that radius and are recomputed.
				ActivityArcSize = new TachographChartPoint(_activitiesChartRadius, _activitiesChartRadius);
				RefreshActivityStartPoint();
				RefreshActivityEndPoint();
				NotifyOfPropertyChange(() => ActivitiesChartRadius);
			}
		}

		public double TachographChartRadius
		{
			get { return _tachographChartRadius; }
			set
			{
				_tachographChartRadius = value;
				RefreshActivityStartPoint();
				RefreshActivityEndPoint();
				NotifyOfPropertyChange(() => TachographChartRadius);
			}
		}

		public double TachographChartLeftPosition
		{
			get { return _tachographChartLeftPosition; }
			set
			{
				_tachographChartLeftPosition = value;
				NotifyOfPropertyChange(() => TachographChartLeftPosition);
			}
		}

		public double TachographChartTopPosition
		{
			get { return _tachographChartTopPosition; }
			set
			{
				_tachographChartTopPosition = value;
				NotifyOfPropertyChange(() => TachographChartTopPosition);
			}
		}

		public TachographChartPoint TachographChartCenter
		{
			get { return _tachographChartCenter; }
			set
			{
				_tachographChartCenter = value;
				NotifyOfPropertyChange(() => TachographChartCenter);
			}
		}

		public TachographChartPoint ActivityArcSize
		{
			get { return _activityArcSize; }
			set
			{
				_activityArcSize = value;
				NotifyOfPropertyChange(() => ActivityArcSize);
				NotifyOfPropertyChange(() => ActivityDiameter);
			}
		}

		/// <summary>
		/// ActivityArcSize.X holds the radius, so doubling it gives the diameter.
		/// </summary>
		public double ActivityDiameter => ActivityArcSize.X * 2;
	
		public TachographChartPoint ActivityEndPoint
		{
			get { return _activityEndPoint; }
			set
			{
				_activityEndPoint = value;
				NotifyOfPropertyChange(() => ActivityEndPoint);
			}
		}

		public double EndPointXPosition => (EndPointCenter.X - 5);

		public double EndPointYPosition => (EndPointCenter.Y - 5);

		public TachographChartPoint EndPointCenter
		{
			get { return _endPointCenter; }
			set
			{
				_endPointCenter = value;
				NotifyOfPropertyChange(() => EndPointCenter);
				NotifyOfPropertyChange(() => EndPointXPosition);
				NotifyOfPropertyChange(() => EndPointYPosition);
			}
		}

		public bool FerryTrainCrossing
		{
			get { return _ferryTrainCrossing; }
			set
			{
				_ferryTrainCrossing = value;
				NotifyOfPropertyChange(() => FerryTrainCrossing);
				NotifyOfPropertyChange(() => FerryTrainCrossingWithNotification);
			}
		}

		public bool FerryTrainCrossingWithNotification
		{
			get { return FerryTrainCrossing; }
			set
			{
				FerryTrainCrossing = value; 
				OnActivityChanged();
			}
		}

		public TimeSpan GetDurationFromPoint(DateTime startPoint)
		{
			// Measures forward to the end, wrapping by a day. Unlike Duration, a zero difference
			// stays zero rather than becoming 24 h.
			var diff = EndTime - startPoint;
			if (diff < TimeSpan.Zero)
			{
				diff += new TimeSpan(24, 0, 0);
			}
			return diff;
		}

		public DriverActivity ConvertToDriverActivity(TachographChart chart, Vehicle vehicle)
		{
			// The converted start is passed as a second argument when converting the end, so the
			// end is resolved relative to it.
			var startTimeInUtc = chart.GetTimeInUniversalTime(ShiftedStartTime);

			var driverActivity = new DriverActivity
			{
				Changed = true,
				StartTime = startTimeInUtc,
				EndTime = chart.GetTimeInUniversalTime(ShiftedEndTime, startTimeInUtc),
				Type = Type,
				Source = DriverActivity.SourceType.TachographChart,
				FerryTrainCrossing = FerryTrainCrossing
			};

			// Without a vehicle or its last identification, the activity is returned with no
			// related vehicle.
			var vehicleIdentification = vehicle?.LastVehicleIdentification;
			if (vehicleIdentification != null)
			{
				driverActivity.SetRelatedVehicleIdentification(vehicleIdentification.RegistrationNumber,
					vehicleIdentification.VehicleIdentificationId);
			}
			return driverActivity;
		}

		public bool Contains(DateTime date)
		{
			// Equal start and end means a full-day activity, which covers every time. When start
			// is greater than end, the activity crosses midnight. For example, 22:00–02:00
			// excludes only the range [02:00, 22:00). Ranges include the start but not the end.
			if (StartTime == EndTime)
				return true;
			if (StartTime > EndTime)
			{
				if (date >= EndTime && date < StartTime)
					return false;
				return true;
			}
			return date >= StartTime && date < EndTime;
		}

		private void RefreshActivityStartPoint()
		{
			// The minute of day maps to an angle of minutes·2π/1440. The point is the chart centre
			// (R, R) minus r·(cos, sin). For example, 00:00 gives (R−r, R), left of centre, and
			// 06:00 gives (R, R−r), above centre in screen coordinates.
			var result = _startTime.Hour * 60 + _startTime.Minute;
			var yRatio = Math.Sin(result * 2 * Math.PI / (24 * 60));
			var xRatio = Math.Cos(result * 2 * Math.PI / (24 * 60));

			TachographChartLeftPosition = _tachographChartRadius - _activitiesChartRadius;
			ActivityStartPoint = new TachographChartPoint(-(_activitiesChartRadius * xRatio) + _tachographChartRadius, -(_activitiesChartRadius * yRatio) + _tachographChartRadius);
			// More than 12 of the 24 hours means the activity spans over half of the dial.
			IsSelectedActivityLong = (Duration > new TimeSpan(12, 0, 0));
		}

		private void RefreshActivityEndPoint()
		{
			var result = _endTime.Hour * 60 + _endTime.Minute;
			var yRatio = Math.Sin(result * 2 * Math.PI / (24 * 60));
			var xRatio = Math.Cos(result * 2 * Math.PI / (24 * 60));

			// The end marker sits 15 units outside the activity arc, along the same angle as the
			// arc's end point.
			var endPointRadius = _activitiesChartRadius + 15;
			EndPointCenter = new TachographChartPoint(-(endPointRadius * xRatio) + _tachographChartRadius, -(endPointRadius * yRatio) + _tachographChartRadius);
			TachographChartTopPosition = _tachographChartRadius - _activitiesChartRadius;
			ActivityEndPoint = new TachographChartPoint(-(_activitiesChartRadius * xRatio) + _tachographChartRadius, -(_activitiesChartRadius * yRatio) + _tachographChartRadius);
			IsSelectedActivityLong = (Duration > new TimeSpan(12, 0, 0));
		}

		#region fits activity to chart, correct the end/start time of current and previous/next activity

		/// <summary>
		/// Bypasses fitting and leaves neighbours untouched. The fit methods use it to adjust a
		/// neighbour without triggering that neighbour's own fitting in turn. It does not raise the
		/// WithNotification name.
		/// </summary>
		public void ForceNewStartTime(DateTime newStartTime)
		{
			_startTime = MinValue + new TimeSpan(newStartTime.Hour, newStartTime.Minute, 0);
			RefreshActivityStartPoint();
			NotifyOfPropertyChange(() => StartTime);
			NotifyOfPropertyChange(() => ShiftedStartTime);
			NotifyOfPropertyChange(() => Duration);
			NotifyOfPropertyChange(() => IsDaylongActivity);
		}

		public void ForceNewEndTime(DateTime newEndTime)
		{
			_endTime = MinValue + new TimeSpan(newEndTime.Hour, newEndTime.Minute, 0);
			RefreshActivityEndPoint();
			NotifyOfPropertyChange(() => EndTime);
			NotifyOfPropertyChange(() => ShiftedEndTime);
			NotifyOfPropertyChange(() => Duration);
			NotifyOfPropertyChange(() => IsDaylongActivity);
		}

		public void RemoveFromContainer()
		{
			var idx = _tachographChart.Activities.IndexOf(this);
			if (idx < 0)
				return;

			// The gap is closed by extending the previous activity when its type differs or this
			// activity is the last one. Otherwise the next activity is pulled back. For example,
			// removing Drive 10–12 between Work 08–10 and Drive 12–14 makes Work end at 12:00.
			if (idx > 0 && (_tachographChart.Activities[idx - 1].Type != Type || idx == _tachographChart.Activities.Count - 1))
				_tachographChart.Activities[idx - 1].ForceNewEndTime(EndTime);
			else
				_tachographChart.Activities[idx + 1].ForceNewStartTime(StartTime);

			// Clears the highlight before the activity leaves the list.
			IsActive = false;
			_tachographChart.Activities.RemoveAt(idx);
		}

		private DateTime FitStartTimeToChart(DateTime newStartTime)
		{
			if (_tachographChart.Activities.Count <= 1)
				return StartTime;

			// 	find current activity in the chart
			var idx = _tachographChart.Activities.IndexOf(this);

			// take the prev activity, to cut the time from end/start if it should overlap it
			var impactedActivity = idx > 0 ? _tachographChart.Activities[idx - 1] : _tachographChart.Activities.Last();

			// The value is snapped when it lies in neither this activity nor the previous one, or
			// when it equals the previous activity's start, which would turn that activity into a
			// full day. The snap picks the nearer of the previous start +1 min and this end −1
			// min. Distances are plain absolute differences on MinValue, not measured around the
			// dial. For example, with previous 08–10 and this 10–12, dragging to 07:00 snaps to
			// 08:01.
			if (!impactedActivity.Contains(newStartTime) && !Contains(newStartTime) || impactedActivity.StartTime == newStartTime)
			{
				if ((impactedActivity.StartTime - newStartTime).Duration() < (newStartTime - EndTime).Duration())
				{
					var corrected = impactedActivity.StartTime.AddMinutes(1);
					newStartTime = MinValue + new TimeSpan(corrected.Hour, corrected.Minute, 0);
				}
				else
				{
					var corrected = EndTime.AddMinutes(-1);
					newStartTime = MinValue + new TimeSpan(corrected.Hour, corrected.Minute, 0);
				}
			}

			// The previous activity, wrapped from the last entry for index 0, always ends exactly
			// where this one now starts.
			impactedActivity.ForceNewEndTime(newStartTime);
			return newStartTime;
		}

		private DateTime FitEndTimeToChart(DateTime newEndTime)
		{
			if (_tachographChart.Activities.Count <= 1)
				return EndTime;

			// 	find current activity in the chart
			var idx = _tachographChart.Activities.IndexOf(this);

			// take the next activity, to cut the time from start if it should overlap it
			var impactedActivity = idx < _tachographChart.Activities.Count - 1 ? _tachographChart.Activities[idx + 1] : _tachographChart.Activities.First();

			// Mirror of the start case. For example, with this 10–12 and next 12–14, dragging the
			// end to 15:00 gives distances of 1 h to 14:00 and 5 h to 10:00, so the end snaps to
			// 13:59. The next activity, wrapped from the first entry, then starts there.
			if (!impactedActivity.Contains(newEndTime) && !Contains(newEndTime) || newEndTime == StartTime)
			{
				if ((impactedActivity.EndTime - newEndTime).Duration() < (newEndTime - StartTime).Duration())
				{
					var corrected = impactedActivity.EndTime.AddMinutes(-1);
					newEndTime = MinValue + new TimeSpan(corrected.Hour, corrected.Minute, 0);
				}
				else
				{
					var corrected = StartTime.AddMinutes(1);
					newEndTime = MinValue + new TimeSpan(corrected.Hour, corrected.Minute, 0);
				}
			}

			impactedActivity.ForceNewStartTime(newEndTime);
			return newEndTime;
		}

		public void OnActivityChanged()
		{
			// The chart's boundaries are refreshed before the chart's state-changed handling runs.
			_tachographChart.RefreshBoundaries();
			_tachographChart.OnChartStateChanged();
		}

		#endregion
	}

	public static class TachographChartActivityCollectionExtensions
	{
		/// <summary>
		/// Merges each run of adjacent activities of the same type into its first member, which
		/// takes the end time of the removed ones. The index is not advanced after a merge, so
		/// three in a row collapse into one. When the flag is set, a first and last activity of the
		/// same type are then joined across midnight: the first is removed and the last takes its
		/// end time.
		/// </summary>
		public static void MergeSameTypes(this ObservableCollection<TachographChartActivity> activities, bool tryMergeLastActivity)
		{
			var idx = 0;
			while (idx < activities.Count - 1)
			{
				if (activities[idx].Type != activities[idx + 1].Type)
				{
					idx++;
					continue;
				}

				var mergeFrom = activities[idx + 1];
				var mergeInto = activities[idx];

				activities.RemoveAt(idx + 1);
				mergeInto.ForceNewEndTime(mergeFrom.EndTime);
			}

			if (!tryMergeLastActivity || activities.Count < 2)
				return;

			if (activities.First().Type == activities.Last().Type)
			{
				var mergeFrom = activities.First();
				var mergeInto = activities.Last();

				activities.RemoveAt(0);
				mergeInto.ForceNewEndTime(mergeFrom.EndTime);
			}
		}
	}
}
