/*
 * Detects which driver fields were edited, by comparing against a snapshot, and turns the
 * resulting flags into a readable list. The constructor clones the driver so that later edits to
 * the original object don't change the baseline. CheckModifications ORs a flag for each differing
 * field. FormatDriverModifications maps the flags set to localized names joined with commas.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.DataAccessLog
{
	public class DriverModificationModel : IDriverModificationModel
	{
		private readonly Driver _sourceDriver;

		public DriverModificationModel(Driver driver)
		{
			_sourceDriver = (Driver)driver.Clone();
		}

		public DataModification CheckModifications(Driver modifiedDriver)
		{
			// A null driver counts as unmodified, not as every field changed.
			if (modifiedDriver == null)
				return DataModification.None;
			DataModification modifications = DataModification.None;
			// string.Equals treats two nulls as equal but null and an empty string as different,
			// so clearing a field from null to empty counts as a change.
			if (!string.Equals(_sourceDriver.Name, modifiedDriver.Name))
				modifications |= DataModification.DriverNameModification;
			if (!string.Equals(_sourceDriver.Surname, modifiedDriver.Surname))
				modifications |= DataModification.DriverSurnameModification;
			// Address, City and PostalCode all set the same address flag, so a change to one of
			// them or to all three gives a single entry.
			if (!string.Equals(_sourceDriver.Address, modifiedDriver.Address))
				modifications |= DataModification.DriverAddressModification;
			if (!string.Equals(_sourceDriver.City, modifiedDriver.City))
				modifications |= DataModification.DriverAddressModification;
			if (!string.Equals(_sourceDriver.PostalCode, modifiedDriver.PostalCode))
				modifications |= DataModification.DriverAddressModification;
			// The nullable birthdays differ when exactly one is null, or when both are set with
			// different values.
			if ((_sourceDriver.Birthday == null && modifiedDriver.Birthday != null) ||
				(modifiedDriver.Birthday == null && _sourceDriver.Birthday != null) ||
				(_sourceDriver.Birthday != null && modifiedDriver.Birthday != null &&
				 _sourceDriver.Birthday.Value != modifiedDriver.Birthday.Value))
				modifications |= DataModification.DriverBirthDateModification;
			if (!string.Equals(_sourceDriver.DrivingLicenceNumber, modifiedDriver.DrivingLicenceNumber))
				modifications |= DataModification.DriverDrivingLicenseModification;
			if (!string.Equals(_sourceDriver.Pesel, modifiedDriver.Pesel))
				modifications |= DataModification.DriverPeselModification;

			return modifications;
		}

		/// <summary>
		/// Flags appear in a fixed order, regardless of how they were combined. None gives an empty
		/// string, and name plus birth date gives the two resource texts joined by ", ".
		/// </summary>
		public static string FormatDriverModifications(DataModification modifications)
		{
			var modificationList = new List<string>();
			if (modifications.HasFlag(DataModification.DriverNameModification))
				modificationList.Add(Resources.DriverName);
			if (modifications.HasFlag(DataModification.DriverSurnameModification))
				modificationList.Add(Resources.DriverSurname);
			if (modifications.HasFlag(DataModification.DriverAddressModification))
				modificationList.Add(Resources.DriverAddressModification);
			if (modifications.HasFlag(DataModification.DriverBirthDateModification))
				modificationList.Add(Resources.DriverBirthDateModification);
			if (modifications.HasFlag(DataModification.DriverDrivingLicenseModification))
				modificationList.Add(Resources.DriverDrivingLicenseModification);
			if (modifications.HasFlag(DataModification.DriverPeselModification))
				modificationList.Add(Resources.DriverPeselModification);
			return string.Join(", ", modificationList);
		}
	}
}
