/*
 * Mirrors the base rest detection for activities fed newest first. The first rest activity seen
 * fixes ConditionEndDate at its end time. The non-rest activity that stops a long enough run fixes
 * ConditionStartDate at its own end time.
 */
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts
{
    /// <summary>
    /// When extending remember to set ConditionStartDate (start includes rest time)
    /// and call CheckIfOccuredFinish at the end of analysis
    /// </summary>
    public abstract class ReversedRestCondition: RestCondition
    {
        public override bool CheckIfOccured(DriverActivity activity)
        {
            if (_RestOccured)
            {
                _RestOccured = false;
                Clear();
            }

            if (activity.StartTime == System.DateTime.MinValue)
                return _RestOccured;

            if (IsRestActivity(activity))
            {
                IncrementCurrentRestTime(activity);

                // ConditionEndDate at MinValue marks that no run is in progress.
                if (ConditionEndDate == System.DateTime.MinValue)
                    ConditionEndDate = activity.EndTime;
            }
            else
            {
                if (CheckIfRestOccured(_CurrentRestTime))
                {
                    ConditionStartDate = activity.EndTime;
                    _RestOccured = true;
                }
                else
                {
                    Clear();
                }
            }

            return _RestOccured;
        }

        public override bool CheckIfOccuredFinish()
        {
            // Unlike the base class, a run still open at the end of the data counts only if it is
            // long enough. Its start is then placed exactly RestDuration before the end: with an
            // 11h RestDuration and an end of 18:00, the start is 07:00.
            if (!_RestOccured && ConditionEndDate != System.DateTime.MinValue)
            {
                if (CheckIfRestOccured(_CurrentRestTime))
                {
                    ConditionStartDate = ConditionEndDate - RestDuration;
                    _CurrentRestTime = RestDuration;
                    _RestOccured = true;
                    return true;
                }
            }
            return false;
        }
    }
}
