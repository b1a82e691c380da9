/*
 * Groups the speed samples taken in one minute and gives their average.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models
{
    public class SpeedInformation
    {
        public DateTime Minute { get; set; }
        public List<int> Speed { get; set; }

        public double AvgSpeed
        {
            get
            {
                var collection = this.Speed;
                // DefaultIfEmpty makes an empty list average to 0 instead of throwing, and a null
                // list also gives 0. For example, [10, 20] gives 15.
                return collection?.DefaultIfEmpty().Average() ?? 0;
            }
        }

        public SpeedInformation(DateTime minute, List<int> speed)
        {
            this.Minute = minute;
            this.Speed = speed;
        }

        public SpeedInformation(DateTime minute)
        {
            this.Minute = minute;
            this.Speed = new List<int>();
        }

    }
}
