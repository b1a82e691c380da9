/*
 * Carries one driver's payroll month: the gross totals and the ZUS, health and PIT bases that
 * MonthPayrollCalculator fills in, plus methods that split a reward against those bases.
 * GetRewardA gives the share of a reward that still fits under both the ZUS base and the PIT base
 * without sick leaves, and GetRewardD gives the share above both. GetRewardB or GetRewardC gives
 * the middle share: B when the ZUS base is not larger, C when it is. B and C call A and D, so all
 * four read the same properties and need them set first.
 */
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Timesheet.Payroll
{
    public class MonthPayroll
    {
        public DateTime Month { get; set; }
        public Driver Driver { get; set; }
        public decimal GrossAmounts { get; set; }
        public decimal GrossAmountsWithoutLeaves { get; set; }
        public decimal TripPartsSum { get; set; }
        public decimal TripCosts { get; set; }
        public decimal AveragePay { get; set; }
        public decimal EuWorkToPay { get; set; }
        public decimal PolishTripsSum { get; set; }
        public decimal EuropePartsSum { get; set; }
        public decimal EuropePartPitSum { get; set; }
        public decimal ZusReduction {get;set;}
        public decimal PitReduction { get; set; }
        public decimal GrossAmountsForZus {get;set;}
        public decimal GrossAmountsForHealth { get; set; }
        public decimal GrossAmountsForPit { get; set; }
        public decimal GrossAmountsForPitWithoutSickLeaves { get; set; }

        /// <summary>
        /// Worked example: GrossAmountsWithoutLeaves 10000, reward 2000, ZUS base 9000 and PIT base
        /// 9500 give diff 8000, diffZus 1000 and diffPit 1500. The method returns 1000, the room
        /// left under the smaller base, capped at the reward; diff is the gross with the reward
        /// taken out.
        /// </summary>
        public decimal GetRewardA(decimal reward, bool allowNull)
        {
            var diff = GrossAmountsWithoutLeaves - reward;

            if (!allowNull)
            {
                // Without allowNull, nothing fits when the gross without the reward already
                // reaches either base.
                if (diff >= GrossAmountsForPitWithoutSickLeaves || diff >= GrossAmountsForZus)
                    return 0.0M;
            }

            var diffZus = GrossAmountsForZus - diff;
            var diffPit = GrossAmountsForPitWithoutSickLeaves - diff;

            // Reached only when allowNull skipped the guard above and both bases lie at or below
            // diff. The larger of the two values, the one closer to zero, is returned, so the
            // result is zero or negative.
            if (diffPit <= 0.0M && diffZus <= 0.0M)
                return diffZus < diffPit ? diffPit : diffZus;

            if(reward==0.0M|| diffPit<=0.0M|| diffZus <= 0.0M)
            {
                return 0.0M;
            }

            var minimalValue = diffPit < diffZus ? diffPit : diffZus;

            return minimalValue > reward ? reward : minimalValue;
        }

        /// <summary>
        /// With the numbers from GetRewardA, B is 2000 - 1000 - 500 = 500, so A, B and D together
        /// give back the whole reward; a result below zero is floored at zero.
        /// </summary>
        public decimal GetRewardB(decimal reward, bool allowNegative)
        {
            if (reward == 0.0M && !allowNegative)
                return 0.0M;

            // With allowNegative, a PIT base lower than the gross without the reward returns that
            // shortfall as a negative value before any split.
            if (allowNegative)
            {
                var diff = GrossAmountsWithoutLeaves - reward;
                var pitDiff = GrossAmountsForPitWithoutSickLeaves - diff;

                if (pitDiff<0.0M)
                {
                    return pitDiff;
                }
            }

            // The middle share belongs to GetRewardC when the ZUS base is the larger one.
            if (GrossAmountsForZus > GrossAmountsForPitWithoutSickLeaves)
                return 0.0M;

            var rewardA = GetRewardA(reward, false);
            var rewardD = GetRewardD(reward, false);
            var rewardB = reward - rewardA - rewardD;
            if (rewardB < 0.0M)
                return 0.0M;

            return rewardB;
        }

        /// <summary>
        /// Mirror of GetRewardB: the negative early return measures against the ZUS base, and a
        /// middle share is returned only when the ZUS base exceeds the PIT base.
        /// </summary>
        public decimal GetRewardC(decimal reward, bool allowNull)
        {
            if (reward == 0.0M && !allowNull)
                return 0.0M;

            if (allowNull)
            {
                var diff = GrossAmountsWithoutLeaves - reward;
                var pitDiff = GrossAmountsForZus - diff;

                if (pitDiff<0.0M)
                {
                    return pitDiff;
                }
            }


            if (GrossAmountsForZus <= GrossAmountsForPitWithoutSickLeaves)
                return 0.0M;

            var rewardA = GetRewardA(reward, false);
            var rewardD = GetRewardD(reward, false);
            var rewardC = reward - rewardA - rewardD;
            if (rewardC < 0.0M)
                return 0.0M;

            return rewardC;
        }

        /// <summary>
        /// Returns zero whenever the room under either base already covers the whole reward.
        /// Otherwise D is the reward minus the room under the larger base, e.g. 2000 - (9500 -
        /// 8000) = 500 with the numbers in GetRewardA; room below zero counts as zero.
        /// </summary>
        public decimal GetRewardD(decimal reward, bool allowNull)
        {
            var diff = GrossAmountsWithoutLeaves - reward;

            if (reward == 0.0M)
                return 0.0M;

            if(GrossAmountsForZus-diff >= reward || GrossAmountsForPitWithoutSickLeaves-diff >= reward)
                return 0.0M;

            var rewardD = 0.0M;
            if (GrossAmountsForZus < GrossAmountsForPitWithoutSickLeaves)
                rewardD = reward - (GrossAmountsForPitWithoutSickLeaves >= diff ? GrossAmountsForPitWithoutSickLeaves - diff : 0.0M);
            else
                rewardD = reward - (GrossAmountsForZus >= diff ? GrossAmountsForZus - diff : 0.0M);

            if (allowNull && rewardD<0.0M)
                return rewardD;

            if (rewardD < 0.0M)
                return 0.0M;

            return rewardD;
        }
    }
}
