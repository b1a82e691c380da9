/*
 * Per driver and violation id confirmation flags; ConfirmViolation sets the value that
 * IsViolationConfirmed reads back.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public interface IConfirmedViolationModel
    {
        bool IsViolationConfirmed(Driver.Driver driver, int violationId);
        void ConfirmViolation(Driver.Driver driver, int violationId, bool value);
        void ClearAllNotConfirmedViolations();
    }
}
