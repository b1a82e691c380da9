/*
 * Month row of vehicle day cells, passing its index and a fixed size of 37 to the base row.
 */
namespace ObvoRa.DataModel.Containers.Calendar
{
    using ObvoRa.DataModel.Containers.Vehicle;

    public class VehicleDayOfMonthRow : BaseDaysInRow<VehicleDayActivity>
    {
        public VehicleDayOfMonthRow(int index)
            : base(index, 37)
        {
        }
    }
}
