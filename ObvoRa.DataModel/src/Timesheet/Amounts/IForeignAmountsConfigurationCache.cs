/*
 * Answers, per country, whether the contract bonus, EU work, overtime, duty and night work
 * additions are included in foreign amounts, with Refresh to renew the cached settings.
 */
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public interface IForeignAmountsConfigurationCache
    {
        bool IsIncludeBonusFromContractSet(Country country);

        bool IsIncludeEuWorkAdditionSet(Country country);

        bool IsIncludeOvertimeAdditionSet(Country country);

        bool IsIncludeDutyAdditionSet(Country country);

        bool IsIncludeNightWorkAdditionSet(Country country);

        void Refresh();
    }
}
