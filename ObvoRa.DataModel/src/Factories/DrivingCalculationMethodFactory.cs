/*
 * Picks how driving time is calculated: OutOfScopeDrivingCalculationMethod when
 * DrivingInOutOfScopeIterpretedAsWork is set, otherwise StandardDrivingCalculationMethod, with a
 * new instance on every call.
 */
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;

namespace ObvoRa.DataModel.Factories
{
    public class DrivingCalculationMethodFactory
    {
        public bool DrivingInOutOfScopeIterpretedAsWork { get; set; }

        public IDrivingCalculationMethod GetDrivingCalculationMethod()
        {
            if (DrivingInOutOfScopeIterpretedAsWork)
            {
                return new OutOfScopeDrivingCalculationMethod();
            }

            return new StandardDrivingCalculationMethod();
        }
    }
}
