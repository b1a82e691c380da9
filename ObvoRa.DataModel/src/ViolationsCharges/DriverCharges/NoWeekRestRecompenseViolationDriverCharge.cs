/*
 * Adds nothing to WeekRestTimeViolationDriverCharge and inherits every member unchanged under its
 * own type name.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class NoWeekRestRecompenseViolationDriverCharge : WeekRestTimeViolationDriverCharge
    {
    }
}
