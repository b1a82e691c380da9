/*
 * Picks a fixed average salary amount for a payroll month. Callers pass the month's date and get
 * back one of three constants, chosen by date cutoffs, by the license number and by a flag that
 * moves each cutoff one month earlier. The flag comes either from configuration through the model
 * creator or straight from the caller, as MonthPayrollCalculator does.
 */
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Factories;
using System;

namespace ObvoRa.DataModel.Timesheet.Payroll
{
    public class AverageSalaryModel
    {
        private readonly IApplicationInfo _applicationInfo;
        private readonly bool _payDecemberInJanuary;
        public AverageSalaryModel(IApplicationInfo applicationInfo, IModelCreator modelCreator)
        {
            _payDecemberInJanuary = modelCreator.Create<PayDecemberTimesheetInJanuaryConfiguration, ConfigurationName>().Value;
            _applicationInfo = applicationInfo;
        }

        public AverageSalaryModel(IApplicationInfo applicationInfo, bool payDecemberInJanuary)
        {
            _payDecemberInJanuary = payDecemberInJanuary;
            _applicationInfo = applicationInfo;
        }

        public decimal GetAverageSalaryForDate(DateTime date)
        {
            // The highest amount is reachable only for license numbers up to 100; other licenses
            // fall through to the two lower tiers whatever the date.
            if (_applicationInfo.LicenseNumber <= 100)
            {
                if (date >= new DateTime(2024, 1, 1) || _payDecemberInJanuary && date >= new DateTime(2023, 12, 1))
                {
                    return 7824.0M;
                }
            }

            if (date >= new DateTime(2023, 1, 1) || _payDecemberInJanuary && date >= new DateTime(2022, 12, 1))
            {
                return 6935.0M;
            }

            return 5922.0M;
        }
    }
}
