/*
 * Decides whether a driver's tax exemption is invalid for a month because the driver has reached
 * MaxDriverAge, and can switch the exemption off on the driver's contracts from that age onward.
 * The period check loops over timesheet parts and delegates each selected month to the
 * single-month check. That check reads the active or next contract and takes the birth date from
 * Birthday, falling back to Pesel. UncheckTaxExempt writes all contract changes in one unit of
 * work, commits, and only then clears the contract reader's cache.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Helpers;

namespace ObvoRa.DataModel.Timesheet
{
	public class TimesheetTaxExemptModel
	{
		public const int MaxDriverAge = 26;

		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		private readonly IDriverContractReaderModel _driverContractReader;

		public TimesheetTaxExemptModel(IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel driverContractReader)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_driverContractReader = driverContractReader;
		}

		/// <summary>
		/// Returns true at the first selected part whose month is invalid, and false for a null
		/// driver or when no part qualifies.
		/// </summary>
		public bool IsInvalidTaxExempt(Driver driver, TimesheetModel timesheet, TimesheetConfiguration configuration, DateTime month)
		{
			if (driver == null)
			{
				return false;
			}
			foreach (var tsPart in timesheet.TimesheetParts)
			{
				// && binds tighter than ||, so a part is selected when all months are calculated,
				// when it is the given month, or when it is an unprepared earlier month.
				if (configuration.CalculateAllMonthsForPeriod || tsPart.MonthFirstDay == month || !tsPart.IsPrepared && tsPart.MonthFirstDay < month)
				{
					if (IsInvalidTaxExempt(driver, tsPart.MonthFirstDay))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when there is no contract, when the contract lacks homeland tax residence
		/// or exemption, or when no birth data exists. Birthday takes precedence over Pesel.
		/// </summary>
		public bool IsInvalidTaxExempt(Driver driver, DateTime month)
		{
			if (driver == null)
			{
				return false;
			}
			var contract = _driverContractReader.FindActiveContractOrFirstValidAfterDate(month);
			if (contract == null || !contract.HomelandTaxResidence || !contract.IsTaxExempt)
			{
				return false;
			}
			if (!driver.Birthday.HasValue && string.IsNullOrEmpty(driver.Pesel))
			{
				return false;
			}
			if (driver.Birthday.HasValue)
			{
				return IsInvalidDriverAge(driver.Birthday.Value, month);
			}
			// A Pesel that yields DateTime.MinValue is treated as giving no birth date, which
			// makes the result false.
			return !string.IsNullOrEmpty(driver.Pesel) &&
			       PeselHelper.GetBirthDay(driver.Pesel) > DateTime.MinValue &&
			       IsInvalidDriverAge(PeselHelper.GetBirthDay(driver.Pesel), month);
		}

		/// <summary>
		/// The year gap decides most cases. For a birthday of 1998-07-15, any 2025 month gives a
		/// gap of 27, which is invalid. Any 2023 month gives 25, which is valid. Only in 2024 is
		/// the month compared with ToMonthFirstDay of 2024-07-15.
		/// </summary>
		private bool IsInvalidDriverAge(DateTime birthday, DateTime timesheetMonth)
		{
			var birthdayInYearOfTimesheetMonth = birthday.Year;
			if (timesheetMonth.Year - birthdayInYearOfTimesheetMonth > MaxDriverAge)
			{
				return true;
			}
			if (timesheetMonth.Year - birthdayInYearOfTimesheetMonth < MaxDriverAge)
			{
				return false;
			}
			var monthMaxAge = birthday.AddYears(MaxDriverAge).ToMonthFirstDay();
			return monthMaxAge <= timesheetMonth;
		}

		/// <summary>
		/// Does nothing when no birth date can be found or when Pesel yields MinValue.
		/// </summary>
		public void UncheckTaxExempt(Driver driver)
		{
			DateTime birthday;
			if (driver.Birthday != null)
			{
				birthday = driver.Birthday.Value;
			}
			else if (!string.IsNullOrEmpty(driver.Pesel))
			{
				birthday = PeselHelper.GetBirthDay(driver.Pesel);
			}
			else
			{
				return;
			}
			if (birthday == DateTime.MinValue)
			{
				return;
			}
			// From here birthday holds the date the driver reaches MaxDriverAge, not the birth
			// date.
			birthday = birthday.AddYears(MaxDriverAge);
			DateTime contractStartDate = birthday.ToMonthFirstDay();

			// Without a contract valid from that month, no contract is changed.
			var contractValidAfterStartDate = _driverContractReader.FindFirstContractValidAfterDate(contractStartDate);
			if (contractValidAfterStartDate == null)
			{
				return;
			}
			using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				var driverContractStorage = new DriverContractStorage(unitOfWork, driver);
				// Every contract and annex starting strictly after that month loses its exemption
				// in the loop below.
				var contractWithAnnexes =
					_driverContractReader.Contracts.Where(x => x.StartDate > contractStartDate).ToList();
					contractWithAnnexes.AddRange(_driverContractReader.Contracts.Where(x => x.Annexes != null)
						.SelectMany(x => x.Annexes)
						.Where(x => x.StartDate > contractStartDate));

				// A contract starting before that month is kept unchanged. A cloned annex starting
				// on the age date, with exemption off, is added instead and parented to the
				// top-level contract.
				if (contractValidAfterStartDate.StartDate < contractStartDate)
				{
					DriverContract contractToAdd = contractValidAfterStartDate.Clone();

					contractToAdd.ContractId = 0;
					contractToAdd.IsAnnex = true;
					contractToAdd.Parent = contractValidAfterStartDate.IsAnnex
						? contractValidAfterStartDate.Parent
						: contractValidAfterStartDate;
					contractToAdd.StartDate = birthday;
					contractToAdd.IsTaxExempt = false;
					contractToAdd.RefreshAnnexEndDate();

					driverContractStorage.AddContract(contractToAdd);
				}
				else
				{
					contractValidAfterStartDate.IsTaxExempt = false;
					driverContractStorage.UpdateContract(contractValidAfterStartDate);
					// This removal prevents a second update. It does nothing when the contract
					// starts exactly on the month, since the list holds only later starts.
					contractWithAnnexes.Remove(contractValidAfterStartDate);
				}

				foreach (var contract in contractWithAnnexes)
				{
					contract.IsTaxExempt = false;
					driverContractStorage.UpdateContract(contract);
				}

				// A single commit covers the added annex and all updates.
				unitOfWork.Commit();
			}
			_driverContractReader.ClearCache();
		}
	}
}
