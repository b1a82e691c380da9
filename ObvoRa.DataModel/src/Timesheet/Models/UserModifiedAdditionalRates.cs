/*
 * Holds user changes to bonus and reward additional rates with the date they apply from, and Copy
 * produces a copy that shares no rate objects with the source.
 */
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class UserModifiedAdditionalRates
    {
        public DateTime ModificationValidFrom { get; set; }
        public DriverBonusAdditionalRate BonusRateModification { get; set; }
        public DriverRewardAdditionalRate RewardRateModification { get; set; }

        public UserModifiedAdditionalRates Copy()
        {
            // MemberwiseClone copies the date and both references; the rates are then replaced by
            // their own Clone results, and null stays null.
            var copy = (UserModifiedAdditionalRates) MemberwiseClone();
            copy.BonusRateModification = (DriverBonusAdditionalRate) BonusRateModification?.Clone();
            copy.RewardRateModification = (DriverRewardAdditionalRate) RewardRateModification?.Clone();
            return copy;
        }
    }
}
