/*
 * Names the amount components used in leave calculations: base and lump-sum amounts, settlement
 * components, duty, night work and overtime amounts, EU work, bonus, rewards, leaves and a
 * fix-to-minimal adjustment.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public enum TimesheetLeavesComponentType
    {
        BaseAmount,

        LumpSumAllRates,

        LumpSumDuty,

        LumpSumOvertime,

        LumpSumNightWork,

        EuWork,

        AllRatesLumpSumSettlementComponent,

        DutyLumpSumSettlementComponent,

        NightWorkLumpSumSettlementComponent,

        OvertimeLumpSumSettlementComponent,

        DutyAmount,

        NightWorkAmount,

        OvertimeAmount,

        EuWorkToPay,

        Bonus,

        RewardA,

        RewardB,

        RewardC,

        RewardD,

        Leaves,

        FixToMinimal
    }
}
