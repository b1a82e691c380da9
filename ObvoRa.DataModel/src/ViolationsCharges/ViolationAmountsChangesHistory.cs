/*
 * Static reference dates for changes in violation amounts and weights.
 * DriverRelatedViolationCompanyChargeFactory uses FirstAmountsChangeDate when it registers its
 * charges.
 */
using System;

namespace ObvoRa.DataModel.ViolationsCharges
{
    public class ViolationAmountsChangesHistory
    {
        public static readonly DateTime FirstAmountsChangeDate = new DateTime(2018, 9, 2);
        public static readonly DateTime MobilityPackage = new DateTime(2020, 8, 20);
        public static readonly DateTime MobilityPackageSecondChange = new DateTime(2022, 2, 2);
        public static readonly DateTime ViolationsUpdateFebruary2022 = new DateTime(2022, 2, 26);
        public static readonly DateTime ViolationWeightsChange = new DateTime(2022, 5, 23);
    }
}
