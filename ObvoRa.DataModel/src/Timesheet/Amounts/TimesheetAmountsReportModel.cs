/*
 * Turns a driver's loaded timesheets into report rows of pay amounts for a date range.
 * CreateAmountsModelsListForDriver keeps only the timesheet parts that carry amounts and whose
 * month overlaps the range, and it settles each part's lump sum. It then feeds the part's amounts
 * into AmountsModel accumulators, starting a new one whenever the contract switches between
 * civil-law/self-employment and other kinds. Each accumulator becomes a TimesheetAmountReportRow
 * in AmountsForDriver, while a second accumulator gathers the same values for a driver summary
 * row. TimesheetAmountReportRow.Add lets callers total rows further.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Amounts {
  using Entities = ObvoRa.DataAccess.Entities;

  public class TimesheetAmountsReportModel {

    private readonly TimesheetDriverConfigurationModel _timesheetConfiguration;
    private readonly IUnitOfWorkFactory _unitOfWorkFactory;
    private readonly Factories.IModelCreator _modelCreator;
    /// <summary>
    /// Inclusive bounds of the reporting range; only parts whose month overlaps them are reported.
    /// </summary>
    private readonly DateTime _periodStartDate;
    private readonly DateTime _periodEndDate;

    public TimesheetAmountsReportModel(IUnitOfWorkFactory unitOfWorkFactory,
                                       Factories.IModelCreator modelCreator,
                                       TimesheetDriverConfigurationModel timesheetConfiguration,
                                       DateTime periodStartDate,
                                       DateTime periodEndDate) {
      _unitOfWorkFactory = unitOfWorkFactory;
      _modelCreator = modelCreator;
      _timesheetConfiguration = timesheetConfiguration;
      _periodStartDate = periodStartDate;
      _periodEndDate = periodEndDate;
    }

    /// <summary>
    /// Rebuilt from scratch on every CreateAmountsModelsListForDriver call, so rows from a
    /// previously processed driver are discarded.
    /// </summary>
    public List<TimesheetAmountReportRow> AmountsForDriver { get; set; }

    /// <summary>
    /// Returns the number of amounts entries aggregated, not the number of rows added: one part
    /// with two entries under the same contract returns 2 and yields one part row plus a summary
    /// row.
    /// </summary>
    public int CreateAmountsModelsListForDriver(Containers.Driver.Driver driver, List<TimesheetModel> loadedTimesheetsForDriver) {
      AmountsForDriver = new List<TimesheetAmountReportRow>();
      var rowCounter = 0;
      var driverSummaryModel = new AmountsModel();
      foreach(var timesheet in loadedTimesheetsForDriver) {
        foreach(var part in timesheet.TimesheetParts) {
          if(IsTimesheetPartFitForPeriod(part) && part.PartAmounts.Count != 0) {
            // Liczenie wypłaty ryczałtowej
            var lumpSumSettlement = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, loadedTimesheetsForDriver);
            // A fresh settlement model is built for each part from the full list of loaded
            // timesheets; it is initialised for the part before SettleLumpSum uses it, and its
            // SummaryTable is read only after settlement.
            lumpSumSettlement.InitModelForTimesheet(driver, part, _timesheetConfiguration.Configuration.ShowAmountsCoveredByLumpsum);
            part.SettleLumpSum(driver, lumpSumSettlement, _timesheetConfiguration.Configuration.EuWorkAdditionalPaymentSplitProportionally, _timesheetConfiguration.Configuration);
            AmountsModel partAmountsModel = null;
            foreach(var amounts in part.PartAmounts) {
              // Splits the group when exactly one of the two is civil-law/self-employment: the
              // group's contract type (taken from its last added entry) or the next entry's. Types
              // non-civil, non-civil, civil give one row for the first two entries and a new group
              // for the third.
              if(partAmountsModel != null && ((partAmountsModel.ContractType.IsCivilLawAgreementOrSelfEmployment() && !amounts.Contract.Type.IsCivilLawAgreementOrSelfEmployment()) ||
                                              (!partAmountsModel.ContractType.IsCivilLawAgreementOrSelfEmployment() && amounts.Contract.Type.IsCivilLawAgreementOrSelfEmployment()))) {
                AmountsForDriver.Add(partAmountsModel.CreateDataRow(driver, false));
                partAmountsModel = null;
              }
              if(partAmountsModel == null) {
                partAmountsModel = new AmountsModel();
              }
              partAmountsModel.AddAmountsToModel(amounts);
              driverSummaryModel.AddAmountsToModel(amounts);
              rowCounter++;
            }
            // Absences and the lump-sum settlement go only to the last group of the part; groups
            // flushed earlier by a contract switch keep zero in these columns.
            if(partAmountsModel != null) {
              // Liczenie absencji
              foreach(var day in part.TimesheetPartDays) {
                if(day.DayType.IsPaidLeaveDayType()) {
                  partAmountsModel.PaidHolidays++;
                }
                if(day.DayType.IsSickDayType()) {
                  partAmountsModel.ExemptionsAndBenefits++;
                }
              }
              // Driver totals take the part's counts after the day loop, so each day adds to the
              // summary once.
              driverSummaryModel.PaidHolidays += partAmountsModel.PaidHolidays;
              driverSummaryModel.ExemptionsAndBenefits += partAmountsModel.ExemptionsAndBenefits;
              // The part's settlement is the sum of DifferenceAmountToPay over every SummaryTable
              // entry of this part's settlement model.
              partAmountsModel.LumpSumSettlement = lumpSumSettlement.SummaryTable.Sum(x => x.DifferenceAmountToPay);
              driverSummaryModel.LumpSumSettlement += partAmountsModel.LumpSumSettlement;
              AmountsForDriver.Add(partAmountsModel.CreateDataRow(driver, false));
            }
          }
        }
      }

      // A summary row is added only when more than one amounts entry was aggregated in total; a
      // single entry gives just its own row.
      if(rowCounter > 1) {
        AmountsForDriver.Add(driverSummaryModel.CreateDataRow(driver, isSummaryModel:true));
      }
      return rowCounter;
    }

    /// <summary>
    /// Overlap test with inclusive ends. A part is excluded only if its month starts after the
    /// range end, or if its month's last day (from ToMonthLastDay) falls before the range start. A
    /// range starting mid-month therefore still takes that month's part.
    /// </summary>
    private bool IsTimesheetPartFitForPeriod(TimesheetPartModel timesheetPart) {
      if(timesheetPart.MonthFirstDay > _periodEndDate ||
         timesheetPart.MonthFirstDay.ToMonthLastDay() < _periodStartDate) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Running total of one or more TimesheetAmounts entries, used both for each contract group and
    /// for the driver summary.
    /// </summary>
    public class AmountsModel {
      public AmountsModel() {
        Deductions = new List<Amounts.EventAmounts.TimesheetAmountsDeduction>();
        Amounts = new List<TimesheetAmounts>();
      }

      /// <summary>
      /// Holds the type of the most recently added entry; CreateDataRow uses it to decide the -1
      /// markers.
      /// </summary>
      public Entities.DriverContractEntity.ContractType ContractType { get; set; }
      public decimal BasePayment { get; set; }
      public decimal AdditionForLeaves { get; set; }
      public decimal Bonus { get; set; }
      public decimal BonusEu { get; set; }
      public decimal Duty { get; set; }
      public decimal NightWork { get; set; }
      public decimal ToMinimalFix { get; set; }
      public decimal OverPlanWork { get; set; }
      public decimal OvertimeWork { get; set; }
      public decimal WeekOverhours { get; set; }
      public decimal HolidayWork { get; set; }
      public decimal LumpSum { get; set; }
      public decimal LumpSumSettlement { get; set; }
      public decimal TripCosts { get; set; }
      public decimal Summary { get; set; }
      public int PaidHolidays { get; set; }
      public int ExemptionsAndBenefits { get; set; }

      public List<Amounts.EventAmounts.TimesheetAmountsDeduction> Deductions { get; private set; }
      public List<TimesheetAmounts> Amounts { get; private set; }

      /// <summary>
      /// Adds every column of one entry to the totals and keeps the entry in Amounts, from which
      /// CreateDataRow reads the Period text.
      /// </summary>
      public void AddAmountsToModel(TimesheetAmounts amounts) {
        ContractType = amounts.Contract.Type;

        Amounts.Add(amounts);
        BasePayment += amounts.BasicPayment;
        AdditionForLeaves += amounts.AdditionForLeavesSum;
        Bonus += GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.Bonus) +
                 GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.Premia) +
                 GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.OnDemand) +
                 amounts.AdditionalBonusesSum;
        BonusEu += GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.EuWork) +
                   GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.SundayAdditionalPayment);
        Duty += GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.Duty50) +
                GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.Duty100);

        // Night work is summed from both the included and the not-included component lists.
        NightWork += GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.NightWork) +
                     GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.NightWork);
        ToMinimalFix += GetDecimalForComponent(amounts.AdditionalAmounts, Entities.TimesheetAmountComponentType.FixToMinimal);
        TripCosts += GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.TripCosts);

        OverPlanWork += GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.OverPlanPayment);

        // Besides the six overtime components, unsettled amounts carried over from previous months
        // are folded into this column.
        OvertimeWork += GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.Overtime50WithAddition) +
                        GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.Overtime100WithAddition) +
                        GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.Overtime50) +
                        GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.Overtime100) +
                        GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.AdditionForOvertime50) +
                        GetDecimalForComponent(amounts.AdditionalAmountsNotIncludedInMinimalPayment, Entities.TimesheetAmountComponentType.AdditionForOvertime100) +
                        amounts.UnsettledAmountsFromPreviousMonths.GetAllEventAmounts().Sum(x => x.Amount);
        // Week overtime and holiday work come from the settlement-period components rather than
        // the per-month lists.
        WeekOverhours += GetDecimalForComponent(amounts.AdditionalAmountsForSettlementPeriod, Entities.TimesheetAmountComponentType.WeekOvertime);
        HolidayWork += GetDecimalForComponent(amounts.AdditionalAmountsForSettlementPeriod, Entities.TimesheetAmountComponentType.SundayOrHolidayWork);
        LumpSum += amounts.LumpSumAmounts.GetAllEventAmounts().Sum(x => x.Amount);
        Summary += amounts.AmountToPay;

        // Only deductions on free-day types or the Np day type are kept, plus every deduction for
        // not-paid days.
        Deductions.AddRange(amounts.Deductions.Where(x => x.DayType.IsFreeDayType() || x.DayType == Containers.Driver.DriverDayType.Np));
        Deductions.AddRange(amounts.DeductionsForNotPaidDays);
      }

      public TimesheetAmountReportRow CreateDataRow(Containers.Driver.Driver driver, bool isSummaryModel)
      {
        // Summary rows leave name, ExternalId and Period empty. Other rows read Period from the
        // first stored entry, so month 3 gives "3." followed by the year with no leading zero; for
        // these rows Amounts must not be empty.
        return new TimesheetAmountReportRow {
          IsSummaryModel = isSummaryModel,
          Driver = driver,
          DriverName = !isSummaryModel ? driver.FullName : string.Empty,
          ExternalId = !isSummaryModel ? driver.ExternalId : string.Empty,
          Period = !isSummaryModel ? Amounts.First().PeriodStartDate.Month + "." + Amounts.First().PeriodStartDate.Year : string.Empty,
          BasePayment = BasePayment,
          AdditionForLeaves = AdditionForLeaves,
          Bonus = Bonus,
          TripCosts = TripCosts,
          BonusEu = ContractType.IsCivilLawAgreementOrSelfEmployment() && BonusEu == 0.0M ? -1.0M : BonusEu,
          Duty = ContractType.IsCivilLawAgreementOrSelfEmployment() && Duty == 0.0M ? -1.0M : Duty,
          NightWork = ContractType.IsCivilLawAgreementOrSelfEmployment() && NightWork == 0.0M ? -1.0M : NightWork,
          ToMinimalFix = ContractType.IsCivilLawAgreementOrSelfEmployment() && ToMinimalFix == 0.0M ? -1.0M : ToMinimalFix,
          OverPlanWork = ContractType.IsCivilLawAgreementOrSelfEmployment() && OverPlanWork == 0.0M ? -1.0M : OverPlanWork,
          OvertimeWork = ContractType.IsCivilLawAgreementOrSelfEmployment() && OvertimeWork == 0.0M ? -1.0M : OvertimeWork,
          WeekOverhours = ContractType.IsCivilLawAgreementOrSelfEmployment() && WeekOverhours == 0.0M ? -1.0M : WeekOverhours,
          HolidayWork = ContractType.IsCivilLawAgreementOrSelfEmployment() && HolidayWork == 0.0M ? -1.0M : HolidayWork,
          PaidHolidays = PaidHolidays,
          ExemptionsAndBenefits = ExemptionsAndBenefits,
          LumpSum = ContractType.IsCivilLawAgreementOrSelfEmployment() && LumpSum == 0.0M ? -1.0M : LumpSum,
          LumpSumSettlement = LumpSumSettlement,
          Summary = Summary,
          Deductions = Deductions
        };
      }

      /// <summary>
      /// Returns the amount of the first component of the requested type, or 0 when the list has
      /// none; any later component of the same type is ignored.
      /// </summary>
      private decimal GetDecimalForComponent(IEnumerable<Amounts.EventAmounts.TimesheetAmountComponentBase> container, Entities.TimesheetAmountComponentType componentType) {
        var item = container.FirstOrDefault(x => x.AmountComponentType == componentType);
        if(item == null) {
          return 0.0M;
        }
        return item.Amount;
      }
    }

    /// <summary>
    /// One report line, either a contract group of a timesheet part or a driver summary.
    /// </summary>
    public class TimesheetAmountReportRow {

      public bool IsSummaryModel { get; set; }
      public bool IsTableSummaryModel { get; set; }
      public Containers.Driver.Driver Driver { get; set; }
      public string DriverName { get; set; }
      public string ExternalId { get; set; }
      public string CustomId { get; set; }
      public string Period { get; set; }
      public decimal BasePayment { get; set; }
      public decimal AdditionForLeaves { get; set; }
      public decimal Bonus { get; set; }
      public decimal BonusEu { get; set; }
      public decimal Duty { get; set; }
      public decimal TripCosts { get; set; }
      public decimal NightWork { get; set; }
      public decimal ToMinimalFix { get; set; }
      public decimal OverPlanWork { get; set; }
      public decimal OvertimeWork { get; set; }
      public decimal WeekOverhours { get; set; }
      public decimal HolidayWork { get; set; }
      public decimal PaidHolidays { get; set; }
      public decimal ExemptionsAndBenefits { get; set; }
      public decimal LumpSum { get; set; }
      public decimal LumpSumSettlement { get; set; }
      public decimal Summary { get; set; }
      public List<Amounts.EventAmounts.TimesheetAmountsDeduction> Deductions { get; set; }

      /// <summary>
      /// Adds another row's numeric columns into this one, passing each value through
      /// GetPositiveValue first; names, Period, flags and Deductions are left unchanged.
      /// </summary>
      public void Add(TimesheetAmountReportRow model) {
        BasePayment += model.BasePayment.GetPositiveValue();
        AdditionForLeaves += model.AdditionForLeaves.GetPositiveValue();
        Bonus += model.Bonus.GetPositiveValue();
        BonusEu += model.BonusEu.GetPositiveValue();
        Duty += model.Duty.GetPositiveValue();
        TripCosts += model.TripCosts.GetPositiveValue();
        NightWork += model.NightWork.GetPositiveValue();
        ToMinimalFix += model.ToMinimalFix.GetPositiveValue();
        OverPlanWork += model.OverPlanWork.GetPositiveValue();
        OvertimeWork += model.OvertimeWork.GetPositiveValue();
        WeekOverhours += model.WeekOverhours.GetPositiveValue();
        HolidayWork += model.HolidayWork.GetPositiveValue();
        PaidHolidays += model.PaidHolidays.GetPositiveValue();
        ExemptionsAndBenefits += model.ExemptionsAndBenefits.GetPositiveValue();
        LumpSum += model.LumpSum.GetPositiveValue();
        LumpSumSettlement += model.LumpSumSettlement.GetPositiveValue();
        Summary += model.Summary.GetPositiveValue();
      }
    }
  }
}
