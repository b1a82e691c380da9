/*
 * Describes one activity day: which card and vehicle data exist, and summaries taken from TMS and
 * GPS data for that day. ActualizeTmsData picks the waybills that load or unload on
 * ActivityDayLocalTimeDate, builds a loading text and an unloading text, and sets HasTmsData and
 * TmsType. ActualizeBorderCrossingsInfo picks the GPS stays that touch the day, classifies them as
 * driver or vehicle events and as crossings or stays, chooses one GpsEventType by priority, and
 * builds BorderCrossingsInfo. Both methods read ActivityDayLocalTimeDate, so it must be set before
 * they are called. Both return early on null input and leave the earlier values in place.
 */
namespace ObvoRa.DataModel.Containers.Base
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	using Caliburn.Micro;
	using ObvoRa.Localization.Properties;

	using Extensions;
	using Tms;
	using Vehicle;

	public class DayActivityBase: PropertyChangedBase
	{
		/// <summary>
		/// Compared for equality with ToDay() of waybill dates, so it must be in the same form that
		/// ToDay produces.
		/// </summary>
		public DateTime ActivityDayLocalTimeDate { get; set; } // Dzien aktywnosci kierowcy, wyliczony od poczatku dnia w strefie czasowej kierowcy

		public bool DriverCardActivityPresent { get; set; }

		public bool CompleteDriverCardActivity { get; set; }

		public bool CoDriverCardActivityPresent { get; set; }

		public bool CompleteCoDriverActivity { get; set; }

		public bool VehicleActivityPresent { get; set; }

		public bool CompleteVehicleActivity { get; set; }

		public bool IsCrew { get; set; } // Wynika z aktywnosci kart

		public bool BeyondScope { get; set; }

		private GpsEventType _gpsEventType;
		public GpsEventType GpsEventType
		{
			get
			{
				return _gpsEventType;
			}

			set
			{
				this._gpsEventType = value;
			}
		}

		private bool _hasGpsData;
		public bool HasGpsData
		{
			get
			{
				return this._hasGpsData;
			}

			set
			{
				this._hasGpsData = value;
			}
		}


		private bool _hasAnalogTachographData;
		public bool HasAnalogTachographData
		{
			get
			{
				return _hasAnalogTachographData;
			}

			set
			{
				_hasAnalogTachographData = value;
			}
		}

		private List<long> _tachographChartIds;
		public List<long> TachographChartIds
		{
			get
			{
				return this._tachographChartIds;
			}

			set
			{
				this._tachographChartIds = value;
			}
		}

		/// <summary>
		/// When TachographChartIds is null, the count argument is null and String.Format writes it
		/// as an empty string.
		/// </summary>
		public string AnalogTachographInfo => string.Format(Resources.AnalogTachographInfo, TachographChartIds?.Count);

		private DataAccess.Entities.TmsRouteType _tmsRouteType;
		public DataAccess.Entities.TmsRouteType TmsRouteType
		{
			get
			{
				return this._tmsRouteType;
			}

			set
			{
				this._tmsRouteType = value;
			}
		}

		private TmsType _tmsType;
		public TmsType TmsType
		{
			get
			{
				return this._tmsType;
			}

			set
			{
				this._tmsType = value;
			}
		}

		private bool _hasTmsData;
		public bool HasTmsData
		{
			get
			{
				return _hasTmsData;
			}

			set
			{
				_hasTmsData = value;
			}
		}

		private string _tmsLoadingData;
		public string TmsLoadingData
		{
			get
			{
				return this._tmsLoadingData;
			}

			set
			{
				this._tmsLoadingData = value;
			}
		}

		private string _tmsUnloadingData;
		public string TmsUnloadingData
		{
			get
			{
				return this._tmsUnloadingData;
			}

			set
			{
				this._tmsUnloadingData = value;
			}
		}

		/// <summary>
		/// Fills the TMS fields for this day from the whole waybill list. GetCountryName turns a
		/// country code from a waybill into a display name.
		/// </summary>
		public void ActualizeTmsData(List<TmsData> tmsData, Func<string, string> GetCountryName)
		{
			// A null list leaves HasTmsData, TmsType and both texts unchanged.
			if (tmsData == null) { return; }

			var day = this.ActivityDayLocalTimeDate;

			// A waybill is kept if either its loading date or its unloading date falls on this
			// day. A missing date never matches.
			var wayBillsInDay = tmsData.Where(d => (d.UnloadingDate?.ToDay() == day) || (d.LoadingDate?.ToDay() == day)).Cast<TmsData>().ToList();
			this.HasTmsData = wayBillsInDay.Count > 0;

			var tmsRouteTypeConverter = new ValueConverters.TmsRouteTypeToStringConverter();

			var existLoadingData = false;
			var existUnloadingData = false;

			var loadingSb = new StringBuilder();
			// Only waybills loaded on this day, in order of loading time. Each one forms a block
			// with a separator line, and blocks are split by a blank line.
			foreach (var data in wayBillsInDay.Where(t => t.LoadingDate?.ToDay() == day).OrderBy(t => t.LoadingDate))
			{
				existLoadingData = true;
				if (loadingSb.Length > 0)
				{
					loadingSb.Append("\r\n\r\n");
				}

				loadingSb.AppendFormat("{0}: {1}\r\n-----------------------------------\r\n", Resources.TmsDocument, data.Identifier);
				loadingSb.AppendFormat("{0}: {1}\r\n", Resources.TmsRouteType, tmsRouteTypeConverter.Convert(data.Type, null, null, null));
				loadingSb.AppendFormat(
					"{0}: {1} ({2}: {3})\r\n",
					Resources.Country,
					GetCountryName(data.LoadingCountry),
					Resources.TmsRouteTo,
					GetCountryName(data.UnloadingCountry));
				// Dates are shown as "dd.MM HH:mm", and a missing date shows as empty.
				loadingSb.AppendFormat(
					"{0}: {1} ({2}: {3})",
					Resources.TmsLoadingDate,
					data.LoadingDate?.ToString("dd.MM HH:mm") ?? string.Empty,
					Resources.TmsUnloadingDate,
					data.UnloadingDate?.ToString("dd.MM HH:mm") ?? string.Empty);
			}

			this.TmsLoadingData = loadingSb.ToString();

			var unloadingSb = new StringBuilder();
			// Mirrors the loading loop for waybills unloaded on this day, ordered by unloading
			// time, with the country shown as the destination and the origin given as "from".
			foreach (var data in wayBillsInDay.Where(t => t.UnloadingDate?.ToDay() == day).OrderBy(t => t.UnloadingDate))
			{
				existUnloadingData = true;
				if (unloadingSb.Length > 0)
				{
					unloadingSb.Append("\r\n\r\n");
				}

				unloadingSb.AppendFormat("{0}: {1}\r\n-----------------------------------\r\n", Resources.TmsDocument, data.Identifier);
				unloadingSb.AppendFormat("{0}: {1}\r\n", Resources.TmsRouteType, tmsRouteTypeConverter.Convert(data.Type, null, null, null));
				unloadingSb.AppendFormat(
					"{0}: {1} ({2}: {3})\r\n",
					Resources.Country,
					GetCountryName(data.UnloadingCountry),
					Resources.TmsRouteFrom,
					GetCountryName(data.LoadingCountry));
				unloadingSb.AppendFormat("{0}: {1} ({2}: {3})",
					Resources.TmsUnloadingDate,
					data.UnloadingDate?.ToString("dd.MM HH:mm") ?? string.Empty,
					Resources.TmsLoadingDate,
					data.LoadingDate?.ToString("dd.MM HH:mm") ?? string.Empty);
			}

			this.TmsUnloadingData = unloadingSb.ToString();
			// When no waybill matches, both flags stay false and the final branch still sets
			// Unloading; HasTmsData is false in that case.
			if (existLoadingData && existUnloadingData)
			{
				this.TmsType = TmsType.Both;
			}
			else if (existLoadingData)
			{
				this.TmsType = TmsType.Loading;
			}
			else
			{
				this.TmsType = TmsType.Unloading;
			}
		}

		private List<List<Driver.Driver>> _gpsDrivers;
		public List<List<Driver.Driver>> GpsDrivers
		{
			get
			{
				return _gpsDrivers;
			}

			set
			{
				_gpsDrivers = value;
			}
		}

		private string _borderCrossingsInfo;
		public string BorderCrossingsInfo
		{
			get
			{
				return _borderCrossingsInfo;
			}

			set
			{
				_borderCrossingsInfo = value;
			}
		}

		/// <summary>
		/// Rebuilds GpsEventType, GpsDrivers, HasGpsData and BorderCrossingsInfo for this day from
		/// GPS stays in countries. GetCountryName turns a country code into a display name.
		/// </summary>
		public void ActualizeBorderCrossingsInfo(List<Containers.Gps.GpsData> gpsData, Func<string, string> GetCountryName)
		{
			if (gpsData == null) { return; }

			var day = ActivityDayLocalTimeDate;
			var nextDay = ActivityDayLocalTimeDate.AddDays(1);
			// Keeps a stay in three cases. The first is when both ends are known and the stay
			// overlaps the day: it leaves after midnight and arrives before the next midnight. For
			// example, arrive at 22:00 the previous day and leave at 03:00 → kept. The second is a
			// stay with no arrival that leaves within [day, nextDay]. The third is a stay with no
			// leave that arrives within that range. A stay missing both dates is never kept,
			// because comparisons with null are false.
			var checkData = gpsData.Where(g =>
				(g.LeaveDate > day && g.ArriveDate < nextDay) ||
				(g.ArriveDate == null && g.LeaveDate >= day && g.LeaveDate <= nextDay) ||
				(g.LeaveDate == null && g.ArriveDate >= day && g.ArriveDate <= nextDay)

			).ToList();

			// Reset first, so a day with no matching stays ends as None.
			GpsEventType = GpsEventType.None;

			var haveData = new StringBuilder();
			var driverInCountry = false;
			var driverInCountryProgress = false;
			var driverCrossingGpsBorder = false;
			var vehicleInCountry = false;
			var vehicleInCountryProgress = false;
			var vehicleCrossingGpsBorder = false;
			// Replaced on every call. It gains one inner list per stay that has a driver, so its
			// indices do not line up with checkData.
			GpsDrivers = new List<List<Driver.Driver>>();

			foreach (var item in checkData)
			{
				if (item.Driver != null || item.Driver2 != null)
				{
					GpsDrivers.Add(new List<Driver.Driver>());
					// Counts as a crossing when the arrival is on this day, or when the leave is
					// on this day and the stay is finished. Days are compared by year and day of
					// year, ignoring the time. Otherwise, an unfinished stay counts as in
					// progress, and the rest count as a stay spanning the day.
					if (
						item.ArriveDate?.Year == ActivityDayLocalTimeDate.Year && item.ArriveDate?.DayOfYear == ActivityDayLocalTimeDate.DayOfYear
						|| item.LeaveDate?.Year == ActivityDayLocalTimeDate.Year && item.LeaveDate?.DayOfYear == ActivityDayLocalTimeDate.DayOfYear && !item.InProgress
						)
					{
						driverCrossingGpsBorder = true;
					}
					else if (item.InProgress)
					{
						driverInCountryProgress = true;
					}
					else
					{
						driverInCountry = true;
					}

					if (item.Driver != null)
					{
						GpsDrivers.Last().Add(item.Driver);
					}

					if (item.Driver2 != null)
					{
						GpsDrivers.Last().Add(item.Driver2);
					}

					// Missing ends show as "-"; known ends are shown as "dd-MM-yyyy HH:mm".
					var arriveDate = item.ArriveDate == null ? "-" : item.ArriveDate.Value.ToString("dd-MM-yyyy HH:mm");
					var leaveDate = item.LeaveDate == null ? "-" : item.LeaveDate.Value.ToString("dd-MM-yyyy HH:mm");
					// Each entry starts on a new line with the country, the names of the drivers
					// of this stay, and the range in Polish ("od … do").
					haveData.Append("\r\n" + GetCountryName(item.Country) + ", " + string.Join(", ", GpsDrivers.Last().Select(d => d.FullName)) + ", od " + arriveDate + " do " + leaveDate);
					if (item.InProgress)
					{
						// Marks an unfinished stay.
						haveData.Append(" - NIEZAKOŃCZONY");
					}
				}
				else
				{
					// border crossings
					if (
						item.ArriveDate?.Year == ActivityDayLocalTimeDate.Year && item.ArriveDate?.DayOfYear == ActivityDayLocalTimeDate.DayOfYear
						|| item.LeaveDate?.Year == ActivityDayLocalTimeDate.Year && item.LeaveDate?.DayOfYear == ActivityDayLocalTimeDate.DayOfYear && !item.InProgress
						)
					{
						vehicleCrossingGpsBorder = true;
					}
					else if (item.InProgress)
					{
						vehicleInCountryProgress = true;
					}
					else
					{
						vehicleInCountry = true;
					}

					var arriveDate = item.ArriveDate == null ? "-" : item.ArriveDate.Value.ToString("dd-MM-yyyy HH:mm");
					var leaveDate = item.LeaveDate == null ? "-" : item.LeaveDate.Value.ToString("dd-MM-yyyy HH:mm");
					haveData.Append("\r\n" + GetCountryName(item.Country) + ", od " + arriveDate + " do " + leaveDate);
					if (item.InProgress)
					{
						haveData.Append(" - NIEZAKOŃCZONY");
					}
				}
			}

			// Picks one type by priority: driver events come before vehicle events, and crossing
			// comes before in progress, which comes before stay. For example, one vehicle crossing
			// plus one driver stay gives DriverInCountry.
			if (driverCrossingGpsBorder)
			{
				GpsEventType = GpsEventType.DriverCrossingBorder;
			}
			else if (driverInCountryProgress)
			{
				GpsEventType = GpsEventType.DriverInCountryProgress;
			}
			else if (driverInCountry)
			{
				GpsEventType = GpsEventType.DriverInCountry;
			}
			else if (vehicleCrossingGpsBorder)
			{
				GpsEventType = GpsEventType.VehicleCrossingBorder;
			}
			else if (vehicleInCountryProgress)
			{
				GpsEventType = GpsEventType.VehicleInCountryProgress;
			}
			else if (vehicleInCountry)
			{
				GpsEventType = GpsEventType.VehicleInCountry;
			}

			HasGpsData = GpsEventType != GpsEventType.None;
			// Either crossing type gets the crossing title; every other type gets the stay title.
			var title = GpsEventType == GpsEventType.DriverCrossingBorder || GpsEventType == GpsEventType.VehicleCrossingBorder ? "Przekroczenie granicy" : "Pobyt w kraju";
			// The entries each begin with a line break, so one blank line separates the title from
			// the first entry.
			BorderCrossingsInfo = GpsEventType == GpsEventType.None ? string.Empty : title + "\r\n" + haveData;
		}
	}
}
