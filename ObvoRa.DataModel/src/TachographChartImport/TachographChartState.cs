/*
 * Captures the editable state of a tachograph chart as plain lists and values, and writes that
 * state back into a chart. One constructor builds the state from a live TachographChart by
 * converting its activities, vehicle changes and country changes into UTC-based DriverActivity,
 * VehiclesUsed and GpsData lists. The other takes data that a LoadedTachoChartInfo has already
 * processed. SetStateToChart reverses the conversion: it rebuilds chart activities before vehicle
 * changes, because vehicle changes are matched to activity start times, and it refreshes the chart
 * boundaries last. Equals compares two states field by field and list by list in order. Vehicles
 * are loaded from storage while restoring.
 */
namespace ObvoRa.DataModel.TachographChartImport
{
	#region Using

	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Caliburn.Micro;

	using ObvoRa.DataAccess;
	using ObvoRa.DataModel.Containers.Dictionaries;
	using ObvoRa.DataModel.Containers.DriverActivity;
	using ObvoRa.DataModel.Containers.Gps;
	using ObvoRa.DataModel.Dictionaries;
	using ObvoRa.DataModel.Extensions;
	using ObvoRa.DataModel.Models.LoadedObjects;
	using ObvoRa.DataModel.Storage;

	#endregion


	public class TachographChartState
	{
		/// <summary>
		/// Opens connections for the vehicle lookups in LoadVehicle and is also handed to the
		/// countries dictionary.
		/// </summary>
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		/// <summary>
		/// Turns country names stored in GpsData back into Country objects when country changes are
		/// restored to a chart.
		/// </summary>
		private readonly ICountriesDictionary _countriesDictionary;

		/// <summary>
		/// UTC activities. When built from a chart they are sorted by start time and may begin or
		/// end with a manual rest entry that reaches local midnight.
		/// </summary>
		public List<DriverActivity> ChartActivities { get; set; }
		/// <summary>
		/// One entry per run of activities that starts at a vehicle change.
		/// </summary>
		public List<Containers.DriverActivity.VehiclesUsed> ChartVehiclesUsed { get; set; }
		/// <summary>
		/// Holds copies, so later edits to the chart's distance points do not alter this state.
		/// </summary>
		public List<TachographChartDistance> DistanceStartPoints { get; set; }
		public List<TachographChartDistance> DistanceEndPoints { get; set; }
		/// <summary>
		/// Each entry runs from a UTC arrival to a UTC leave time. For the last change, the leave
		/// time can be null.
		/// </summary>
		public List<GpsData> CountryChanges { get; set; }

		public Containers.Driver.Driver Driver { get; set; }
		public Containers.Vehicle.Vehicle Vehicle { get; set; }

		public DateTime ChartDate { get; set; }
		public TachographChartViolations Violations { get; set; }
		public TimeSpan NoonShift { get; set; }

		public Country BeginCountry { get; set; }
		public Country EndCountry { get; set; }

		public bool AddManualEntryOnDayStart { get; set; }
		public bool AddManualEntryOnDayEnd { get; set; }

		public bool IsClosed { get; set; }
		public bool IsCrewWork { get; set; }

		public TachographStatus TachographStatus { get; set; }
		
		public string DayNote { get; set; }
		public bool IsDayNoteModified { get; set; }

		public int DistanceCircleCenterX { get; set; }
		public int DistanceCircleCenterY { get; set; }
		public int DistanceCircleStartPointsRadius { get; set; }
		public int DistanceCircleEndPointsRadius { get; set; }

		/// <summary>
		/// Builds the state from data that was already processed when it was loaded, rather than
		/// from a live chart.
		/// </summary>
		public TachographChartState(IUnitOfWorkFactory unitOfWorkFactory, LoadedTachoChartInfo loadedTachoChart, bool isCrewWork, string dayNote)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_countriesDictionary = new CountriesDictionary(_unitOfWorkFactory);
			InitState(loadedTachoChart, isCrewWork, dayNote);
		}

		/// <summary>
		/// Builds the state from a live chart. The chart's activities, vehicle changes and country
		/// changes are converted to UTC here.
		/// </summary>
		public TachographChartState(IUnitOfWorkFactory unitOfWorkFactory, TachographChart chart, Containers.Driver.Driver driver, bool addManualEntryOnDayStart, bool addManualEntryOnDayEnd,
									bool isClosed, TachographStatus status, bool isCrewWork)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_countriesDictionary = new CountriesDictionary(_unitOfWorkFactory);
			InitState(chart, driver, addManualEntryOnDayStart, addManualEntryOnDayEnd, isClosed, status, isCrewWork);
		}

		/// <summary>
		/// The activity and vehicle conversions read chart.Activities directly. Distance points and
		/// violations are copied or cloned so the state stays independent of the chart.
		/// </summary>
		private void InitState(TachographChart chart, Containers.Driver.Driver driver, bool addManualEntryOnDayStart,
							   bool addManualEntryOnDayEnd, bool isClosed, TachographStatus status, bool isCrewWork)
		{
			ChartActivities = ConvertToDriverActivity(chart, addManualEntryOnDayStart, addManualEntryOnDayEnd, isCrewWork);
			ChartVehiclesUsed = ConvertToVehicleUsed(chart, driver);

			DistanceStartPoints = chart.DistanceStartPoints.Select(x => x.Copy()).ToList();
			DistanceEndPoints = chart.DistanceEndPoints.Select(x => x.Copy()).ToList();

			// This call returns an empty list when the chart has no country changes.
			CountryChanges = ConvertCountryChanges(chart, driver);

			Driver = driver;
			Vehicle = chart.FirstVehicle;
			ChartDate = chart.SelectedDate;
			Violations = chart.Violations.Clone();
			NoonShift = chart.NoonShift.NoonShift;
			AddManualEntryOnDayStart = addManualEntryOnDayStart;
			AddManualEntryOnDayEnd = addManualEntryOnDayEnd;
			IsClosed = isClosed;
			TachographStatus = status;
			IsCrewWork = isCrewWork;
			DayNote = chart.DayNote;
			IsDayNoteModified = chart.IsDayNoteModified;
			DistanceCircleCenterX = chart.DistanceCircleCenterX;
			DistanceCircleCenterY = chart.DistanceCircleCenterY;
			DistanceCircleStartPointsRadius = chart.DistanceCircleStartPointsRadius;
			DistanceCircleEndPointsRadius = chart.DistanceCircleEndPointsRadius;

			BeginCountry = chart.StartBoundary.Country;
			EndCountry = chart.EndBoundary.Country;
		}

		/// <summary>
		/// Sorts country changes by their UTC time, so the next element marks where the current
		/// stay ends. Each arrival is converted with the previous change's shifted time as the
		/// reference argument. The first change has no reference (null).
		/// </summary>
		private List<GpsData> ConvertCountryChanges(TachographChart chart, Containers.Driver.Driver driver)
		{
			List<GpsData> result = new List<GpsData>();
			if (chart.CountryChanges == null)
			{
				CountryChanges = new List<GpsData>();
				return result;
			}

			DateTime? shiftedCountryArriveDateParent = null;
			List<TachographChartCountryChange> orderedCountryChanges = chart.CountryChanges.OrderBy(x => chart.GetTimeInUniversalTime(x.ShiftedCountryChangeTime)).ToList();
			for (int i = 0; i < orderedCountryChanges.Count; i++)
			{
				TachographChartCountryChange countryChange = orderedCountryChanges[i];
				TachographChartCountryChange nextCountryChange = i + 1 < orderedCountryChanges.Count ? orderedCountryChanges[i + 1] : null;

				// The shifted time of the change just handled becomes the reference for the next
				// one. Each conversion therefore depends on the order produced by the sort above.
				DateTime arriveDate = chart.GetTimeInUniversalTime(countryChange.ShiftedCountryChangeTime, shiftedCountryArriveDateParent);
				result.Add(new GpsData(arriveDate, GetCountryLeaveDate(chart, nextCountryChange, countryChange), driver, countryChange.Country.Name));
				shiftedCountryArriveDateParent = countryChange.ShiftedCountryChangeTime;
			}

			return result;
		}

		/// <summary>
		/// For a change that has a successor, the leave time is the successor's time, converted
		/// with this change as reference. For the last change, the chart's end boundary is used
		/// only if the change lies before it. Example: a change at 22:00 with the end boundary at
		/// 20:00 returns null, which leaves the stay open.
		/// </summary>
		private DateTime? GetCountryLeaveDate(TachographChart chart, TachographChartCountryChange nextCountryChange, TachographChartCountryChange countryChange)
		{
			if (nextCountryChange != null)
				return chart.GetTimeInUniversalTime(nextCountryChange.ShiftedCountryChangeTime, countryChange.ShiftedCountryChangeTime);

			if (countryChange.ShiftedCountryChangeTime < chart.EndBoundary.ShiftedBoundaryTime)
				return chart.GetTimeInUniversalTime(chart.EndBoundary.ShiftedBoundaryTime);

			return null;
		}

		/// <summary>
		/// Activities and vehicles-used lists are taken by reference, while distance points and
		/// country changes are copied. IsDayNoteModified is not set here, so it keeps its default
		/// of false.
		/// </summary>
		private void InitState(LoadedTachoChartInfo loadedTachoChart, bool isCrewWork, string dayNote)
		{
			ChartActivities = loadedTachoChart.ProcessedActivities;
			ChartVehiclesUsed = loadedTachoChart.ProcessedVehiclesUsed;

			// Loaded data keeps all distance points in one list, which is split here by IsStart. A
			// null list gives two empty lists.
			DistanceStartPoints = loadedTachoChart.DistancePoints != null ? loadedTachoChart.DistancePoints.Where(x => x.IsStart).Select(x => x.Copy()).ToList() : new List<TachographChartDistance>();
			DistanceEndPoints = loadedTachoChart.DistancePoints != null ? loadedTachoChart.DistancePoints.Where(x => !x.IsStart).Select(x => x.Copy()).ToList() : new List<TachographChartDistance>();

			CountryChanges = loadedTachoChart.CountryChanges != null ? loadedTachoChart.CountryChanges.Select(x => x.Copy()).ToList() : new List<GpsData>();

			Driver = loadedTachoChart.Driver;
			Vehicle = loadedTachoChart.Vehicle;
			ChartDate = loadedTachoChart.DayDate;
			Violations = loadedTachoChart.Violations.Clone();
			NoonShift = loadedTachoChart.NoonShift;
			AddManualEntryOnDayStart = loadedTachoChart.AddManualEntryOnDayStart;
			AddManualEntryOnDayEnd = loadedTachoChart.AddManualEntryOnDayEnd;
			IsClosed = loadedTachoChart.IsClosed;
			TachographStatus = loadedTachoChart.TachographStatus;
			IsCrewWork = isCrewWork;
			DayNote = dayNote;
			DistanceCircleCenterX = loadedTachoChart.DistanceCircleCenterX;
			DistanceCircleCenterY = loadedTachoChart.DistanceCircleCenterY;
			DistanceCircleStartPointsRadius = loadedTachoChart.DistanceCircleStartPointsRadius;
			DistanceCircleEndPointsRadius = loadedTachoChart.DistanceCircleEndPointsRadius;
			BeginCountry = loadedTachoChart.BeginCountry;
			EndCountry = loadedTachoChart.EndCountry;
		}

		/// <summary>
		/// Scalar values go first. Activities must be rebuilt before vehicles, because
		/// SetVehiclesUsedToChart reads chart.Activities and matches vehicles to activity start
		/// times. RefreshBoundaries runs only after every collection has been replaced.
		/// </summary>
		public void SetStateToChart(TachographChart chart)
		{
			chart.SelectedDate = ChartDate;
			chart.Violations.SetState(Violations);
			chart.NoonShift.NoonShift = NoonShift;
			chart.SetDayNote(DayNote);
			chart.IsDayNoteModified = IsDayNoteModified;
			chart.StartBoundary.Country = BeginCountry;
			chart.EndBoundary.Country = EndCountry;

			SetNoonShiftStateToChart(chart);
			SetActivitiesStateToChart(chart);
			SetVehiclesUsedToChart(chart);
			SetDistancePointsStateToChart(chart);
			SetCountryChangesToChart(chart);

			chart.RefreshBoundaries();
		}

		/// <summary>
		/// The same noon shift is applied to the chart and to both boundaries, so that all shifted
		/// times on the chart use one offset.
		/// </summary>
		public void SetNoonShiftStateToChart(TachographChart chart)
		{
			chart.NoonShift.NoonShift = NoonShift;
			chart.StartBoundary.NoonShift = NoonShift;
			chart.EndBoundary.NoonShift = NoonShift;
		}

		/// <summary>
		/// A null activity list leaves the chart untouched. An empty list still produces a single
		/// zero-length NoData activity, whose start and end boundaries are equal, so no filler is
		/// added.
		/// </summary>
		public void SetActivitiesStateToChart(TachographChart chart)
		{
			if (ChartActivities == null) return;

			chart.Activities = ConvertToTachographActivity(chart);
			if (chart.Activities.Count <= 0) return;

			// Boundaries are taken from the first start and the last end in list order.
			// ConvertToTachographActivity keeps the state's order and does not re-sort.
			chart.StartBoundary.BoundaryTime = chart.Activities.First().StartTime;
			chart.EndBoundary.BoundaryTime = chart.Activities.Last().EndTime;

			// When the day does not close on itself, a NoData activity fills the gap from the last
			// activity's end back to the first activity's start.
			if (chart.StartBoundary.BoundaryTime != chart.EndBoundary.BoundaryTime)
				chart.Activities.Add(new TachographChartActivity(chart.Activities.Last().ShiftedEndTime, chart.Activities.First().ShiftedStartTime, DriverActivity.ActivityTypes.NoData, chart, NoonShift));
		}

		/// <summary>
		/// Only entries that have an arrival time are restored. Leave times are dropped, and the
		/// country is looked up by name. If there are no entries, or none has an arrival, the chart
		/// keeps its existing country changes.
		/// </summary>
		public void SetCountryChangesToChart(TachographChart chart)
		{
			if (CountryChanges == null || !CountryChanges.Any())
				return;

			GpsData firstArrive = CountryChanges.FirstOrDefault(x => x.ArriveDate.HasValue);
			if (firstArrive == null)
				return;

			// Like the activities, every arrival uses the offset of the first arrival. Example:
			// the first arrival is 10:30 UTC and its local time is 12:30, so the offset is 2h. A
			// later arrival at 14:15 UTC then becomes MinValue plus 16:15, with seconds dropped.
			TimeSpan localTimeDiff = firstArrive.ArriveDate.Value.ConvertToLocalTime() - firstArrive.ArriveDate.Value;
			BindableCollection<TachographChartCountryChange> changes = new BindableCollection<TachographChartCountryChange>();
			foreach (GpsData item in CountryChanges.Where(x => x.ArriveDate.HasValue))
			{
				changes.Add(new TachographChartCountryChange(chart)
				{
					CountryChangeTime = TachographChartActivity.MinValue + new TimeSpan(item.ArriveDate.Value.Hour, item.ArriveDate.Value.Minute, 0) + localTimeDiff,
					Country = _countriesDictionary.FindCountryByName(item.Country, true),
					NoonShift = NoonShift
				});
			}

			chart.CountryChanges = changes;
		}

		/// <summary>
		/// An empty or null list leaves the chart's existing points in place. Circle geometry is
		/// always written. The points are copied again, so chart edits do not reach back into this
		/// state.
		/// </summary>
		public void SetDistancePointsStateToChart(TachographChart chart)
		{
			if (DistanceStartPoints != null && DistanceStartPoints.Any())
				chart.DistanceStartPoints = new BindableCollection<TachographChartDistance>(DistanceStartPoints.Select(x => x.Copy()));

			if (DistanceEndPoints != null && DistanceEndPoints.Any())
				chart.DistanceEndPoints = new BindableCollection<TachographChartDistance>(DistanceEndPoints.Select(x => x.Copy()));

			chart.DistanceCircleCenterX = DistanceCircleCenterX;
			chart.DistanceCircleCenterY = DistanceCircleCenterY;
			chart.DistanceCircleStartPointsRadius = DistanceCircleStartPointsRadius;
			chart.DistanceCircleEndPointsRadius = DistanceCircleEndPointsRadius;
		}

		/// <summary>
		/// The first VehiclesUsed entry restores the chart's first vehicle and the odometers of the
		/// first activity. Each later entry becomes a vehicle change at the activity whose UTC
		/// start matches it exactly.
		/// </summary>
		public void SetVehiclesUsedToChart(TachographChart chart)
		{
			if (ChartVehiclesUsed == null || !ChartVehiclesUsed.Any() || chart.Activities == null || !chart.Activities.Any())
				return;

			List<TachographChartVehicleChange> vehicleChanges = new List<TachographChartVehicleChange>();
			// Keys are UTC start times. Lookups below need an exact DateTime match, so any
			// difference, even in seconds, misses.
			Dictionary<DateTime, TachographChartActivity> activitiesByStartTime = GetActivitiesByStartTime(chart);

			// A storage lookup runs here and for each later entry.
			chart.RestoreVehicleFromState(LoadVehicle(ChartVehiclesUsed.First().VehicleIdentificationId));
			chart.Activities.First().VehicleChange.OdometerStart = ChartVehiclesUsed.First().OdometerBegin;
			chart.Activities.First().VehicleChange.OdometerEnd = ChartVehiclesUsed.First().OdometerEnd;

			for (int i = 1; i < ChartVehiclesUsed.Count; i++)
			{
				Containers.DriverActivity.VehiclesUsed item = ChartVehiclesUsed[i];
				// An entry with no activity starting at the same UTC time is skipped without
				// creating a vehicle change.
				if (!activitiesByStartTime.ContainsKey(item.StartTime))
					continue;

				TachographChartVehicleChange vehicleChange = new TachographChartVehicleChange(activitiesByStartTime[item.StartTime].StartTime, NoonShift)
				{
					OdometerStart = item.OdometerBegin,
					OdometerEnd = item.OdometerEnd,
					NewVehicle = LoadVehicle(item.VehicleIdentificationId),
					DistanceFromChart = item.DistanceFromTachographChart
				};
				// Each restored change refreshes the chart boundaries whenever it changes.
				vehicleChange.VehicleChangeChanged += chart.RefreshBoundaries;
				vehicleChanges.Add(vehicleChange);
			}

			chart.VehicleChanges = new BindableCollection<TachographChartVehicleChange>(vehicleChanges);
			// The first vehicle's odometers were set on the activity's VehicleChange, not through
			// these properties, so their change notices are raised by hand.
			chart.NotifyOfPropertyChange(() => chart.FirstVehicleOdometerStart);
			chart.NotifyOfPropertyChange(() => chart.FirstVehicleOdometerEnd);
			chart.NotifyOfPropertyChange(() => chart.FirstVehicleOdometerDistance);
		}

		/// <summary>
		/// Compares the list contents first and returns at the first mismatch, then compares the
		/// scalar fields. This is an overload, not an override of object.Equals. Distance circle
		/// geometry and IsDayNoteModified are not compared.
		/// </summary>
		public bool Equals(TachographChartState chartState)
		{
			if (!EqualsActivity(chartState))
				return false;

			if (!EqualsVehicles(chartState))
				return false;

			if (!EqualsDistanceStartPoints(chartState) || !EqualsDistanceEndPoints(chartState))
				return false;

			if (!EqualsCountryChange(chartState))
				return false;

			if (AddManualEntryOnDayStart == chartState.AddManualEntryOnDayStart &&
				AddManualEntryOnDayEnd == chartState.AddManualEntryOnDayEnd &&
				IsCrewWork == chartState.IsCrewWork &&
				IsClosed == chartState.IsClosed &&
				ChartDate == chartState.ChartDate &&
				TachographStatus == chartState.TachographStatus &&
				NoonShift == chartState.NoonShift &&
				string.Equals(DayNote, chartState.DayNote) &&
				(Driver == null && chartState.Driver == null || Driver != null && chartState.Driver != null && Driver.Equals(chartState.Driver)) &&
				(BeginCountry == null && chartState.BeginCountry == null || BeginCountry != null && chartState.BeginCountry != null && BeginCountry.Equals(chartState.BeginCountry)) &&
				(EndCountry == null && chartState.EndCountry == null || EndCountry != null && chartState.EndCountry != null && EndCountry.Equals(chartState.EndCountry)) &&
				(Vehicle == null && chartState.Vehicle == null || Vehicle != null && chartState.Vehicle != null && Vehicle.Equals(chartState.Vehicle)) &&
				(Violations == null && chartState.Violations == null || Violations != null && chartState.Violations != null && Violations.Equals(chartState.Violations)))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The comparison is order-sensitive: two lists holding the same activities in another
		/// order differ. FerryTrainCrossing is checked separately, alongside DriverActivity.Equals.
		/// The count check is reached only when both lists are non-null, because of
		/// short-circuiting.
		/// </summary>
		private bool EqualsActivity(TachographChartState chartState)
		{
			if (ChartActivities == null && chartState.ChartActivities == null)
				return true;

			if (ChartActivities != null && chartState.ChartActivities == null || ChartActivities == null && chartState.ChartActivities != null || ChartActivities.Count != chartState.ChartActivities.Count)
				return false;

			for (int i = 0; i < ChartActivities.Count; i++)
			{
				if (!ChartActivities[i].Equals(chartState.ChartActivities[i]) || ChartActivities[i].FerryTrainCrossing != chartState.ChartActivities[i].FerryTrainCrossing)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Null on both sides counts as equal, and null on one side counts as different. Otherwise
		/// the points are compared pairwise in order.
		/// </summary>
		private bool EqualsDistanceStartPoints(TachographChartState chartState)
		{
			if (DistanceStartPoints == null && chartState.DistanceStartPoints == null)
				return true;

			if (DistanceStartPoints != null && chartState.DistanceStartPoints == null || DistanceStartPoints == null && chartState.DistanceStartPoints != null || DistanceStartPoints.Count != chartState.DistanceStartPoints.Count)
				return false;

			for (int i = 0; i < DistanceStartPoints.Count; i++) 
			{
				if (!DistanceStartPoints[i].Equals(chartState.DistanceStartPoints[i]))
					return false;
			}

			return true;
		}

		private bool EqualsDistanceEndPoints(TachographChartState chartState)
		{
			if (DistanceEndPoints == null && chartState.DistanceEndPoints == null)
				return true;

			if (DistanceEndPoints != null && chartState.DistanceEndPoints == null || DistanceEndPoints == null && chartState.DistanceEndPoints != null || DistanceEndPoints.Count != chartState.DistanceEndPoints.Count)
				return false;

			for (int i = 0; i < DistanceEndPoints.Count; i++)
			{
				if (!DistanceEndPoints[i].Equals(chartState.DistanceEndPoints[i]))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Only start, end, both odometer readings and the vehicle identification id are compared.
		/// Source and DistanceFromTachographChart are ignored.
		/// </summary>
		private bool EqualsVehicles(TachographChartState chartState)
		{
			if (ChartVehiclesUsed == null && chartState.ChartVehiclesUsed == null)
				return true;

			if (ChartVehiclesUsed != null && chartState.ChartVehiclesUsed == null || ChartVehiclesUsed == null && chartState.ChartVehiclesUsed != null || ChartVehiclesUsed.Count != chartState.ChartVehiclesUsed.Count)
				return false;

			for (int i = 0; i < ChartVehiclesUsed.Count; i++)
			{
				if (ChartVehiclesUsed[i].StartTime != chartState.ChartVehiclesUsed[i].StartTime ||
					ChartVehiclesUsed[i].EndTime != chartState.ChartVehiclesUsed[i].EndTime ||
					ChartVehiclesUsed[i].OdometerBegin != chartState.ChartVehiclesUsed[i].OdometerBegin ||
					ChartVehiclesUsed[i].OdometerEnd != chartState.ChartVehiclesUsed[i].OdometerEnd ||
					ChartVehiclesUsed[i].VehicleIdentificationId != chartState.ChartVehiclesUsed[i].VehicleIdentificationId)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A missing arrival equals only another missing arrival, and the same holds for Country.
		/// Leave dates are not compared.
		/// </summary>
		private bool EqualsCountryChange(TachographChartState chartState)
		{
			if (CountryChanges == null && chartState.CountryChanges == null)
				return true;

			if (CountryChanges != null && chartState.CountryChanges == null || CountryChanges == null && chartState.CountryChanges != null || CountryChanges.Count != chartState.CountryChanges.Count)
				return false;

			for (int i = 0; i < CountryChanges.Count; i++)
			{
				if (CountryChanges[i].ArriveDate.HasValue || chartState.CountryChanges[i].ArriveDate.HasValue)
				{
					if (!CountryChanges[i].ArriveDate.HasValue || !chartState.CountryChanges[i].ArriveDate.HasValue || !CountryChanges[i].ArriveDate.Equals(chartState.CountryChanges[i].ArriveDate))
						return false;
				}

				if (CountryChanges[i].Country != null || chartState.CountryChanges[i].Country != null)
				{
					if (CountryChanges[i].Country == null || chartState.CountryChanges[i].Country == null || !CountryChanges[i].Country.Equals(chartState.CountryChanges[i].Country))
						return false;
				}
			}

			return true;
		}

		#region Private methods

		/// <summary>
		/// Manual entries are left out, so the midnight rest entries added by
		/// ConvertToDriverActivity do not come back as chart activities. If only manual entries
		/// exist, the chart gets one zero-length NoData activity at MinValue.
		/// </summary>
		private BindableCollection<TachographChartActivity> ConvertToTachographActivity(TachographChart chart)
		{
			BindableCollection<TachographChartActivity> activities = new BindableCollection<TachographChartActivity>();
			if (!ChartActivities.Any(x => !x.ManualEntry))
			{
				activities.Add(new TachographChartActivity(TachographChartActivity.MinValue, TachographChartActivity.MinValue, DriverActivity.ActivityTypes.NoData, chart, NoonShift));
				return activities;
			}

			List<DriverActivity> orderedActivities = ChartActivities.Where(x => !x.ManualEntry).ToList();
			// One local-time offset, taken from the first non-manual activity, is used for every
			// activity. If the offset changes during the day (a DST switch), later activities
			// shift by the first offset and not their own.
			TimeSpan localTimeDiff = orderedActivities[0].StartTime.ConvertToLocalTime() - orderedActivities[0].StartTime;
			foreach (DriverActivity item in orderedActivities)
			{
				// Only the hour and minute of each UTC time are kept, placed on MinValue and
				// shifted by the offset. Example: an activity from 06:45 to 08:10 UTC with an
				// offset of +1h becomes MinValue plus 07:45 to MinValue plus 09:10.
				activities.Add(new TachographChartActivity(TachographChartActivity.MinValue + new TimeSpan(item.StartTime.Hour, item.StartTime.Minute, 0) + localTimeDiff,
														   TachographChartActivity.MinValue + new TimeSpan(item.EndTime.Hour, item.EndTime.Minute, 0) + localTimeDiff,
														   item.Type, chart, NoonShift)
				{
					FerryTrainCrossing = item.FerryTrainCrossing
				});
			}

			return activities;
		}

		/// <summary>
		/// Maps the UTC start time of each chart activity to that activity. When two activities
		/// share a start time, the first in chart order wins.
		/// </summary>
		private Dictionary<DateTime, TachographChartActivity> GetActivitiesByStartTime(TachographChart chart)
		{
			Dictionary<DateTime, TachographChartActivity> result = new Dictionary<DateTime, TachographChartActivity>();
			foreach (TachographChartActivity item in chart.Activities)
			{
				DateTime key = chart.GetTimeInUniversalTime(item.ShiftedStartTime);
				if (!result.ContainsKey(key))
					result[key] = item;
			}

			return result;
		}

		/// <summary>
		/// Each call opens its own connection and disposes of it before returning.
		/// </summary>
		private Containers.Vehicle.Vehicle LoadVehicle(int vehicleIdentificationId)
		{
			using (IUnitOfWork connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				VehicleStorage storage = new VehicleStorage(connection);
				return storage.GetVehicleByVehicleIdentificationId(vehicleIdentificationId);
			}
		}

		/// <summary>
		/// Walks the chart activities in chart order and tracks the vehicle from the latest
		/// VehicleChange. That vehicle is updated even on out-of-day activities, so a change there
		/// still applies to later activities. The result is sorted by UTC start. An empty result
		/// returns before any manual entries are added.
		/// </summary>
		private List<DriverActivity> ConvertToDriverActivity(TachographChart chart, bool addManualEntryOnDayStart, bool addManualEntryOnDayEnd, bool isCrewWork)
		{
			List<DriverActivity> activities = new List<DriverActivity>();
			Containers.Vehicle.Vehicle currentVehicle = null;
			foreach (TachographChartActivity chartActivity in chart.Activities)
			{
				if (chartActivity.VehicleChange != null)
					currentVehicle = chartActivity.VehicleChange.NewVehicle;

				if (chartActivity.IsOutOfDay)
					continue;

				DriverActivity driverActivity = chartActivity.ConvertToDriverActivity(chart, currentVehicle);
				driverActivity.Crew = isCrewWork;
				activities.Add(driverActivity);
			}

			List<DriverActivity> orderedActivities = activities.OrderBy(x => x.StartTime).ToList();
			if (!orderedActivities.Any())
				return orderedActivities;
			
			if (addManualEntryOnDayStart)
			{
				// Example: the first activity starts at 05:30 UTC and the local offset is +2h, so
				// local time is 07:30. Local midnight converts to 22:00 UTC on the previous day,
				// and a rest runs from there to 05:30. Nothing is added when the activity starts
				// exactly at local midnight.
				DateTime localDateTime = orderedActivities.First().StartTime.ConvertToLocalTime();
				DateTime actStartLocalMidnightTime = localDateTime.Date.ConvertToUniversalTime();

				if (actStartLocalMidnightTime < orderedActivities.First().StartTime)
				{
					DriverActivity newActivity = new DriverActivity
					{
						StartTime = actStartLocalMidnightTime,
						EndTime = orderedActivities.First().StartTime,
						Type = DriverActivity.ActivityTypes.Rest,
						ManualEntry = true,
						Source = DriverActivity.SourceType.TachographChart
					};
					newActivity.SetRelatedVehicleIdentification(orderedActivities.First().VehicleRegistrationNumber, orderedActivities.First().VehicleIdentificationId);
					orderedActivities.Insert(0, newActivity);
				}
			}

			if (addManualEntryOnDayEnd)
			{
				// Example: the last activity ends at 18:00 UTC with an offset of +2h, giving 20:00
				// local. The next local midnight is 22:00 UTC, so a rest runs from 18:00 to 22:00
				// UTC.
				DateTime localDateTime = orderedActivities.Last().EndTime.ConvertToLocalTime();
				localDateTime = localDateTime.Date;

				DateTime actStartLocalMidnightTime = localDateTime.AddDays(1).ConvertToUniversalTime();

				if (actStartLocalMidnightTime > orderedActivities.Last().EndTime)
				{
					DriverActivity newActivity = new DriverActivity
					{
						StartTime = orderedActivities.Last().EndTime,
						EndTime = actStartLocalMidnightTime,
						Type = DriverActivity.ActivityTypes.Rest,
						ManualEntry = true,
						Source = DriverActivity.SourceType.TachographChart
					};
					newActivity.SetRelatedVehicleIdentification(orderedActivities.Last().VehicleRegistrationNumber, orderedActivities.Last().VehicleIdentificationId);
					orderedActivities.Add(newActivity);
				}
			}

			return orderedActivities;
		}

		/// <summary>
		/// A VehiclesUsed entry opens at each in-day activity carrying a VehicleChange and is
		/// extended by every following in-day activity, up to the next change. Activities before
		/// the first change produce no entry. A change on an out-of-day activity closes the current
		/// run but opens no new one.
		/// </summary>
		private List<Containers.DriverActivity.VehiclesUsed> ConvertToVehicleUsed(TachographChart chart, Containers.Driver.Driver driver)
		{
			List<Containers.DriverActivity.VehiclesUsed> vehiclesUsed = new List<Containers.DriverActivity.VehiclesUsed>();
			Containers.DriverActivity.VehiclesUsed currentVehOperation = null;
			foreach (TachographChartActivity chartActivity in chart.Activities)
			{
				if (currentVehOperation != null && chartActivity.VehicleChange != null)
					currentVehOperation = null;

				if (chartActivity.IsOutOfDay)
					continue;

				if (currentVehOperation != null)
				{
					// The end time is converted with the run's start as the reference argument.
					currentVehOperation.EndTime = chart.GetTimeInUniversalTime(chartActivity.ShiftedEndTime, currentVehOperation.StartTime);
				}
				else if (chartActivity.VehicleChange != null)
				{
					currentVehOperation = new Containers.DriverActivity.VehiclesUsed
					{
						StartTime = chart.GetTimeInUniversalTime(chartActivity.ShiftedStartTime),
						EndTime = chart.GetTimeInUniversalTime(chartActivity.ShiftedEndTime),
						OdometerBegin = chartActivity.VehicleChange.OdometerStart,
						OdometerEnd = chartActivity.VehicleChange.OdometerEnd,
						Source = ObvoRa.DataAccess.Entities.VehiclesUsedSource.TachographChartInUtc,
						DistanceFromTachographChart = chartActivity.VehicleChange.DistanceFromChart
					};

					// When the driver or their card is missing, the card number falls back to an
					// empty string and the issuing nation code to 0.
					currentVehOperation.SetRelatedDriver(new Containers.Driver.DriverCardNumber(driver?.CardNumber?.Value ?? string.Empty, driver?.LastValidDriverCard?.CardIssuingNationCode ?? 0), 0);

					// The vehicle identification is attached only when the new vehicle has a
					// registration number.
					if (chartActivity.VehicleChange?.NewVehicle?.RegistrationNumber != null)
						currentVehOperation.SetRelatedVehicleIdentification(chartActivity.VehicleChange.NewVehicle.RegistrationNumber, chartActivity.VehicleChange.NewVehicle.LastVehicleIdentification.VehicleIdentificationId);
					
					vehiclesUsed.Add(currentVehOperation);
				}
			}

			return vehiclesUsed;
		}

		#endregion
	}
}
