/*
 * A calendar row of driver day activities with 37 slots, keyed 0 to 36 and all empty at first.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.Calendar
{
    public class DayOfMonthRow : BaseDaysInRow<DriverDayActivity>
    {
        public DayOfMonthRow(int index) : base(index, 37) { }
    }
}
