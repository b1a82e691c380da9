/*
 * Holds a time span per activity type plus a Min value. Activities is created empty in the
 * constructor and only its contents change afterwards.
 */
using ObvoRa.DataModel.Containers.DriverActivity;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.ViolationsCharges
{
    public class SelectedActivityInfo
    {
        public IDictionary<DriverActivity.ActivityTypes, TimeSpan> Activities { get; private set; }
        public double Min { get; set; }

        public SelectedActivityInfo()
        {
            Activities = new Dictionary<DriverActivity.ActivityTypes, TimeSpan>();
        }
    }
}
