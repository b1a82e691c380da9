/*
 * Reports its event type and exposes a static three-hour length; unlike the other daily rests, it
 * derives from BaseEvent rather than DailyRestActivity.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class FirstDailyPartialRegularRestActivity : BaseEvent
    {
        public static readonly TimeSpan FirstDailyPartialRegularRestTime = new TimeSpan(3, 00, 00);

        public override EventType EventType => EventType.FirstDailyPartialRegularRestActivity;
        
    }
}
