/*
 * Carries the data of one driver attestation, including the period, places and dates of creation
 * and acceptance, the issuer, and details of the driver. Only ToRemove and IsChecked raise change
 * notifications; the other properties are plain. There are two constructors: an empty one for
 * filling properties one by one, and a full one that assigns each passed value.
 */
namespace ObvoRa.DataModel.Containers.Attestation
{
	using System;
	using System.Collections.Generic;

	using Caliburn.Micro;

	using ObvoRa.DataModel.Context;

	using Driver;

	/// <summary>
	/// Zaswiadczenie kierowcy
	/// </summary>
	public class DriverAttestation: PropertyChangedBase
	{
		public int Id { get; set; }

		private bool _toRemove;
		public bool ToRemove
		{
			get { return this._toRemove; }
			set
			{
				_toRemove = value; NotifyOfPropertyChange(() => ToRemove);
			}
		}

		private bool _isChecked;
		public bool IsChecked
		{
			get { return this._isChecked; }
			set
			{
				_isChecked = value; NotifyOfPropertyChange(() => IsChecked);
			}
		}

		/// <summary>
		/// Neither constructor sets this list, so it stays null until it is assigned.
		/// </summary>
		public List<DateRange> Dates { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public DateTime? ActivityStartTime { get; set; }

		public DateTime? ActivityEndTime { get; set; }

		public AttestationType Type { get; set; }

		public Driver Driver { get; set; }

		public string CreatedPlace { get; set; }

		public string AcceptedPlace { get; set; }

		public DateTime CreatedDate { get; set; }

		public DateTime AcceptedDate { get; set; }

		public DateTime? WorkStartDate { get; set; }

		public DateTime? BirthDate { get; set; }

		public string DrivingLicenceNumber { get; set; }

        public bool UseLastActivity { get; set; }

		public bool EnglishVersion { get; set; }

		public string Issuer { get; set; }

		public string Position { get; set; }

		public DriverAttestation()
		{

		}

		/// <summary>
		/// Sets every property except Id, ToRemove, IsChecked and Dates. workStartDate and
		/// birthDate are non-nullable here, so objects built this way never have a null
		/// WorkStartDate or BirthDate.
		/// </summary>
		public DriverAttestation(
		System.DateTime startTime,
			System.DateTime endTime,
			AttestationType type,
			Driver driver,
			string createdPlace,
			string acceptedPlace,
			DateTime createdDate,
			DateTime acceptedDate,
			DateTime? activityStartTime,
			DateTime? activityEndTime,
			string issuer,
			string position,
			bool useLastActivity,
			bool englishVersion,
			DateTime workStartDate,
			DateTime birthDate,
			string drivingLicenseNumber
			)
		{
			this.StartTime = startTime;
			this.EndTime = endTime;
			this.Type = type;
			this.Driver = driver;
			this.CreatedPlace = createdPlace;
			this.AcceptedPlace = acceptedPlace;
			this.CreatedDate = createdDate;
			this.AcceptedDate = acceptedDate;
			this.ActivityStartTime = activityStartTime;
			this.ActivityEndTime = activityEndTime;
			this.Issuer = issuer;
			this.Position = position;
			this.UseLastActivity = useLastActivity;
			this.EnglishVersion = englishVersion;
			this.WorkStartDate = workStartDate;
			this.BirthDate = birthDate;
			this.DrivingLicenceNumber = drivingLicenseNumber;
		}
	}
}
