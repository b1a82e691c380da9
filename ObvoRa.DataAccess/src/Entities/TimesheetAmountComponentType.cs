/*
 * Numbers the kinds of amount a timesheet is built from: deductions, base pay, overtime, duty,
 * lump-sum and foreign-country items, then trip costs and further hour kinds. Members take
 * implicit values in declaration order, from Deductions = 0 to SundayAdditionalPayment = 104. The
 * #region blocks only group members in the editor and change no value. Inserting or reordering a
 * member shifts the number of every member after it.
 */
namespace ObvoRa.DataAccess.Entities
{
    #region Public
    public enum TimesheetAmountComponentType
    {
        #region Fix elements
        /// <summary>
        /// Deductions is 0, so it is also the default value of the type.
        /// </summary>
        Deductions,
        #endregion Fix elements
        #region Pay elements
        BaseAmount,
        #region Hour summary elements
        /// <summary>
        /// The hour summary region holds values 2 (NightWork) to 8 (FixToMinimal).
        /// </summary>
        NightWork,
        Duty50,
        Duty100,
        Bonus,
        Overtime50WithAddition,
        Overtime100WithAddition,
        FixToMinimal,
        #endregion Hour summary elements
        WeekOvertime,
        LumpSumAllRates,
        #region LumpSum items
        //Zryczałtowane
        LumpSumNightWork,
        /// <summary>
        /// Lump-sum items run from LumpSumNightWork = 11 to LumpSumTaskOvertime = 18.
        /// </summary>
        LumpSumDuty,
        LumpSumDuty50,
        LumpSumDuty100,
        LumpSumOvertime,
        LumpSumOvertime50,
        LumpSumOvertime100,
        LumpSumTaskOvertime,
        #endregion LumpSum items
        SundayOrHolidayWork,
        EuWork,
        #region Foreign country items
        //Foreign country
        ForeignCountryMinimalPayment,
        /// <summary>
        /// The foreign-country region spans 21 to 31 and also holds OverPlanPayment (28), which
        /// lacks the ForeignCountry prefix.
        /// </summary>
        ForeignCountryEuWork,
        ForeignCountryAccomodation,
        ForeignCountryAllowance,
        ForeignCountryMinimumLevelForAccomodation,
        ForeignCountryMinimumLevelForFood,
        ForeignCountryPaymentFromContract,
        OverPlanPayment,
        ForeignCountryMinimalPaymentFromContract,
        ForeignCountryOverhoursFirstLevelMinimalPayment,
        ForeignCountryOverhoursSecondLevelMinimalPayment,
        #endregion Foreign country items

        /// <summary>
        /// From SickLeaveFix (32) to ForeignCountryLumpSumSettlement (71), members sit directly in
        /// the pay elements region, outside any inner one.
        /// </summary>
        SickLeaveFix,
        Overtime50,
        Overtime100,
        AdditionForOvertime50,
        AdditionForOvertime100,
        AdditionForNotReturnedOvertime50,
        AdditionForNotReturnedOvertime100,
        DutySummary,
        NightWorkSummary,
        OvertimeSummary,
        EuWorkToPay,
        ForeignCountryAdditionForOvertime50,
        ForeignCountryAdditionForOvertime100,
        ForeignCountrySundayOrHolidayWork,
        ForeignCountryDuty50,
        ForeignCountryDuty100,
        ForeignCountryNightWork,
        EuToPaySummary,
        DeductionForNotPaidLeave,
        Reward,
        ForeignCountryBonusComponent,
        ForeignCountryRewardComponent,
        ForeignCountryExtraAdditionComponent,
        AdditionalBounsAmountComponent,
        ForeignCountryWeekOvertime,
        ForeignCountryOverhoursMinimalPayment,
        ForeignCountryNightWorkMinimalPayment,
        ForeignCountryAdditionForNightWork,
        AdditionForLeaveComponent,
        DrivingHoursRatesComponent,
        DutyLumpSumSettlementComponent,
        LumpSumSettlementComponent,
        AllRatesLumpSumSettlementComponent,
        OvertimeLumpSumSettlementComponent,
        NightWorkLumpSumSettlementComponent,
        ForeignCountryDutyLumpSum,
        ForeignCountryOvertimeLumpSum,
        ForeignCountryNightWorkLumpSum,
        ForeignCountryLumpSum,
        ForeignCountryLumpSumSettlement,

        #endregion Pay elements
        /// <summary>
        /// TripCosts (72) is the first value after the pay elements region closes.
        /// </summary>
        TripCosts,

        ForeignCountryAdditionForDriving,
        ForeignCountryAdditionForHolidayWork,
        TravelTime100Percent,
        MovingTime100Percent,
        OvertimeHourMinimumRest100Percent,
        TravelTime50Percent,
        MovingTime50Percent,
        OvertimeHourMinimumRest50Percent,
        LunchBreakUnpaid,
        ForeignMainlyTraining,
        HigherPayguarantee,
        BreakPaid,
        UnsettledOvertimeTransferred,
        BalanceAllowanceTransfer,
        UnsettledDifferenceAmount,
        AdditionalHoursWithoutSurcharge,
        CustomMultipliedHours,
        OvertimeHourLapplandSurcharge,
        DtoStorage,
        Duty1,
        Duty2,
        OvertimeA,
        OvertimeB,
        OvertimeHoliday,
        OvertimeHolidayNightWork,
        OvertimeSunday,
        OvertimeSundayAndHoliday,
        OvertimeSundayNightWork,
        OvertimeSundayAndHolidayNightWork,
        Premia,
        OnDemand,
        /// <summary>
        /// SundayAdditionalPayment is 104; a member added after it leaves every existing number
        /// unchanged.
        /// </summary>
        SundayAdditionalPayment
    }
    #endregion Public
}
