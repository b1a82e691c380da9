/*
 * For one timesheet day, finds the driver contract active on that date and adds that day's
 * durations, read from the part's timesheet events, into the month's amount components.
 * Minimal-rate and driving time are added first. Then civil-law or self-employment contracts take
 * their hourly basis from the actual-schedule event and add duty time only. Other contracts take
 * their hourly basis from the cell itself and add night work and duty. Durations are added with
 * +=, so calling Calculate once per day sums the month.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetStandardDayRateCalculator : ITimesheetDayRateCalculator
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly TimesheetPartModel _timesheetPart;

        /// <summary>
        /// The part supplies the per-day event values and the reader supplies the contract, both
        /// reused on every Calculate call.
        /// </summary>
        public TimesheetStandardDayRateCalculator(
            TimesheetPartModel timesheetPart,
            IDriverContractReaderModel contractReader)
        {
            _timesheetPart = timesheetPart;
            _contractReader = contractReader;
        }

        public void Calculate(
            TimesheetAmounts currentMonthAmounts,
            ITimesheetCell<TimeSpan> currentCell)
        {
            // With no contract on the day, the day adds nothing at all, not even minimal-rate or
            // driving time.
            var activeContract = _contractReader.FindActiveContract(currentCell.DaySettings.DayDate);
            if (activeContract == null)
                return;

            AddMinimalAmountsForWork(currentMonthAmounts, currentCell);
            AddAdditionForDriving(currentMonthAmounts, currentCell, activeContract);

            // This branch returns early, so night work time is never added for these contract
            // types.
            if (activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                if (activeContract.Settlement == DriverContractEntity.SettlementType.Hour)
                {
                    // The hourly basis here is the actual-schedule event's value for the day, not
                    // the cell's own value.
                    var ActuaSchedulelWorkTimeEvent =
                        _timesheetPart.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>();
                    currentMonthAmounts.AmountBasis.Duration +=
                        ActuaSchedulelWorkTimeEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
                }

                AddAmountsForDuty(currentMonthAmounts, currentCell, activeContract);

                return;
            }

            // With any other settlement type, the basis duration is left unchanged for this day.
            if (activeContract.Settlement == DriverContractEntity.SettlementType.Hour)
                currentMonthAmounts.AmountBasis.Duration += currentCell.CellValue.Value;

            AddAmountsForNightWorkTime(currentMonthAmounts, currentCell, activeContract);
            AddAmountsForDuty(currentMonthAmounts, currentCell, activeContract);
        }

        private void AddMinimalAmountsForWork(TimesheetAmounts currentMonthAmounts,
            ITimesheetCell<TimeSpan> currentCell)
        {
            var workTimeEvent = _timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            // The work-time event is fetched before this check, but its value is only added when
            // the month tracks a minimal period rate.
            if (currentMonthAmounts.MinimalPeriodRate == null)
                return;

            currentMonthAmounts.MinimalPeriodRate.Duration +=
                workTimeEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
        }

        private void AddAdditionForDriving(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell,
            DriverContract activeContract)
        {
            // Contracts without a driving hours rate skip the driving component entirely.
            if (!activeContract.AdditionalRates.DrivingHoursRate.Value.HasValue)
                return;
            var drivingEvent = _timesheetPart.GetEvent<DrivingTimesheetChildEvent>();
            // The factory receives this day's contract and the month amounts; later days add to
            // whatever component the collection returns for this type.
            var drivingAmount =
                currentMonthAmounts.AllAdditionalAmounts
                    .GetOrCreateAmountsForEvent<TimesheetAdditionForDrivingAmountComponent>(
                        () => new TimesheetAdditionForDrivingAmountComponent(currentMonthAmounts, activeContract));
            drivingAmount.Duration += drivingEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
        }

        private void AddAmountsForNightWorkTime(TimesheetAmounts currentMonthAmounts,
            ITimesheetCell<TimeSpan> currentCell, DriverContract activeContract)
        {
            var nightWorkTimeEvent = _timesheetPart.GetEvent<NightWorkTimeEvent>();
            var nightOrDawnWorkTime =
                nightWorkTimeEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
            // A zero night duration returns before GetOrCreateAmountsForEvent is called, so a day
            // without night work does not request a component.
            if (nightOrDawnWorkTime == TimeSpan.Zero)
                return;

            var nightWorkTimeAmouns = currentMonthAmounts.AllAdditionalAmounts
                .GetOrCreateAmountsForEvent<TimesheetNightHoursWorkAmountComponent>(
                    () => new TimesheetNightHoursWorkAmountComponent(currentMonthAmounts, activeContract));
            nightWorkTimeAmouns.Duration += nightOrDawnWorkTime; ;
        }

        private void AddAmountsForDuty(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell,
            DriverContract activeContract)
        {
            var duty50TimesheetEvent = _timesheetPart.GetEvent<Duty50TimesheetEvent>();
            var duty100TimesheetEvent = _timesheetPart.GetEvent<Duty100TimesheetEvent>();
            var duty50Duration = duty50TimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
            var duty100Duration = duty100TimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;

            // The method returns only when both durations are zero. If only one is non-zero, both
            // components are still fetched, and the other gets zero added. For example, 2h of
            // duty50 and 0h of duty100 adds 2h and 0h.
            if (duty50Duration == TimeSpan.Zero && duty100Duration == TimeSpan.Zero)
                return;

            var duty50AmountComponent =
                currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetDuty50AmountComponent>(
                    () => new TimesheetDuty50AmountComponent(currentMonthAmounts, activeContract));
            var duty100AmountComponent =
                currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetDuty100AmountComponent>(
                    () => new TimesheetDuty100AmountComponent(currentMonthAmounts, activeContract));
            duty50AmountComponent.Duration += duty50Duration;
            duty100AmountComponent.Duration += duty100Duration;
        }
    }
}
