using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.Abstracts
{
    public abstract class RestEvent : BaseEvent
    {
        /// <summary>
        /// Wymagany czas odpoczynku
        /// </summary>
        public abstract DateTime FormalRestEndDate { get; }

        /// <summary>
        /// Wymagany czas trwania odpoczynku
        /// </summary>
        public virtual TimeSpan FormalRestDuration => FormalRestEndDate - StartTime;

        /// <summary>
        /// Faktyczny czas trwania odpoczynku - o ile kierowca odpoczywał dłużej niż wymagano, liczony jest do:
        /// <see cref="FormalRestEndDate"/>, a w przeciwnym razie do: <see cref="EndTime"/>
        /// </summary>
        public virtual TimeSpan RestDuration => RealRestEndTime - StartTime;
        /// <summary>
        /// The earlier of the required end and the actual end. Resting 10:00 to 11:00 with a
        /// required end of 10:45 counts to 10:45, while ending at 10:30 counts to 10:30.
        /// </summary>
        public virtual DateTime RealRestEndTime => FormalRestEndDate < EndTime ? FormalRestEndDate : EndTime;

        /// <summary>
        /// Part of the rest before timeLimit, clamped to the range from zero to the full Duration.
        /// It is not limited by FormalRestEndDate.
        /// </summary>
        public virtual TimeSpan GetRestDurationLimitedToTime(DateTime timeLimit)
        {
            if (timeLimit >= EndTime)
            {
                return Duration;
            }

            if (timeLimit <= StartTime)
            {
                return TimeSpan.Zero;
            }

            return timeLimit - StartTime;
        }

        /// <summary>
        /// Both ends are inclusive, and the check stops at RealRestEndTime, so time after the
        /// required end does not count as rest.
        /// </summary>
        public virtual bool IsTimeOnRest(DateTime timeToCheck)
        {
            if (timeToCheck >= StartTime && timeToCheck <= RealRestEndTime)
            {
                return true;
            }
            return false;
        }
    }
}
