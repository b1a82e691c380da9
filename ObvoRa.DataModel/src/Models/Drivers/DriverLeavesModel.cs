/*
 * Works out a driver's leave figures for one year from the driver's contracts and their annexes.
 * Every lookup goes through GetAllContracts, which flattens contracts and annexes into one list
 * sorted by leave configuration day, so LastOrDefault picks the latest matching entry. Used leaves
 * also consult the free-day checker so that free days are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet.Schedule;

namespace ObvoRa.DataModel.Models.Drivers {
	public class DriverLeavesModel {
		private readonly DateTime _yearLastDay;

		private readonly DriverContractReaderModel _contractReader;
		private readonly FreeDaysChecker _freeDaysChecker;

		public DriverLeavesModel(IUnitOfWorkFactory unitOfWorkFactory,
			IModelCreator modelCreator,
			Driver driver,
			int year) {
			_yearLastDay = new DateTime(year, 12, 31);

			_contractReader = new DriverContractReaderModel(unitOfWorkFactory, driver);
			_freeDaysChecker = new FreeDaysChecker(modelCreator, unitOfWorkFactory);
		}

		public int GetWorkYears() {
			var allContracts = GetAllContracts();

			// Prefers the latest entry with a positive work-year count configured by year end, and
			// falls back to the latest contract started by then; for example, 5 work years
			// configured four years before the target year give 5 + 4 = 9.
			var contract = allContracts.LastOrDefault(x => x.LeaveConfiguration.WorkYears > 0 &&
			                                               x.LeaveConfiguration.InitialLeaveConfigurationDay <=
			                                               _yearLastDay);
			if (contract == null)
				contract = allContracts.OrderBy(x => x.StartDate)
					.LastOrDefault(x => x.StartDate <= _yearLastDay);

			if (contract == null)
				return 0;

			return contract.LeaveConfiguration.WorkYears +
			       _yearLastDay.Year - contract.LeaveConfiguration.InitialLeaveConfigurationDay.Year;
		}

		public int GetLeaveDaysForYear() {
			var contract = GetLastContractWithLeavesInYear();
			if (contract != null)
				return contract.LeaveConfiguration.DaysOfLeave;

			// Without a contract configured this year that sets leave days, the allowance comes
			// from work years: fewer than ten gives 20, otherwise 26.
			if (GetWorkYears() < 10)
				return 20;

			return 26;
		}

		public int GetUsedLeaves(List<TimesheetDaySchedule> daysInYear) {
			DriverContract contract;

			DateTime startDate = new DateTime(_yearLastDay.Year, 1, 1);
			contract = GetLastContractWithLeavesInYear();
			if (contract != null)
				startDate = contract.LeaveConfiguration.InitialLeaveConfigurationDay;

			// Counts only U and Uz days on non-free dates from the start date, which is the
			// contract's configuration day when such a contract exists, then adds the used-leave
			// days already recorded on that contract.
			int timesheetUsedDays = daysInYear.Where(x => x.DayDate >= startDate &&
			                                              !_freeDaysChecker.IsFreeDay(x.DayDate))
				.Aggregate(0, (sum, day) => sum + (day.DayType == DriverDayType.U || day.DayType == DriverDayType.Uz ? 1 : 0));

			return timesheetUsedDays + (contract?.LeaveConfiguration?.DaysOfUsedLeave ?? 0);
		}

		public int GetOverdueLeave() {
			var contract = GetLastContractWithLeavesInYear();
			if (contract != null)
				return contract.LeaveConfiguration.DaysOfOverdueLeave;

			return 0;
		}

		private DriverContract GetLastContractWithLeavesInYear() {
			var allContracts = GetAllContracts();

			return allContracts.LastOrDefault(x => x.LeaveConfiguration.DaysOfLeave > 0 &&
			                                       x.LeaveConfiguration.InitialLeaveConfigurationDay.Year ==
			                                       _yearLastDay.Year);
		}

		private List<DriverContract> GetAllContracts() {
			var contracts = _contractReader.Contracts.ToList();

			contracts.AddRange(contracts.SelectMany(x => x.Annexes).ToList());

			return contracts.OrderBy(x => x.LeaveConfiguration.InitialLeaveConfigurationDay).ToList();
		}
	}
}
