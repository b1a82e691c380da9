using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts
{
    /// <summary>
    /// Partial rest is a two part rest, where the second part has to start
    /// no later than the maximal accepted distance after the start of the first part.
    /// A first part as long as the maximal accepted partial rest duration
    /// is not treated as a partial rest.
    /// </summary>
    public abstract class PartialRestCondition<TFirstPartRestCondition, TSecondPartRestCondition> 
        : RestCondition
        where TFirstPartRestCondition : RestCondition, new()
        where TSecondPartRestCondition : RestCondition, new()
    {
        protected TFirstPartRestCondition _firstPartialRestCondition;
        protected TSecondPartRestCondition _secondPartialRestCondition;

        public abstract TimeSpan MaxAcceptedPartialRestDuration { get; }
        public abstract TimeSpan MaxAcceptedDistanceBetweenPartialRestsStartTimes { get; }
        public override TimeSpan RestDuration => default(TimeSpan);

        public DateTime FirstPartRestEndTime { get; protected set; }
        public DateTime SecondPartRestStartTime { get; protected set; }

        /// <summary>
        /// The second-part condition stays null until a first part has been found. Only after that
        /// is it fed with activities.
        /// </summary>
        protected PartialRestCondition()
        {
            _firstPartialRestCondition = new TFirstPartRestCondition();
            _secondPartialRestCondition = null;
        }

        public override bool CheckIfOccured(DriverActivity activity)
        {
            if (_RestOccured)
            {
                _RestOccured = false;
                Clear();
            }

            // The second part is checked before the first part. This way one activity can end the
            // second part before the first-part detector restarts.
            if (_secondPartialRestCondition != null && _secondPartialRestCondition.CheckIfOccured(activity))
            {
                if (!CheckFinalLimitsForSecondPartRestSize())
                    return false;
            }

            if(_firstPartialRestCondition.CheckIfOccured(activity))
            {
                //first and single long rest - clear values
                if (!_RestOccured &&
                    _firstPartialRestCondition.Duration >= MaxAcceptedPartialRestDuration)
                {
                    Clear();
                    return false;
                }

                //first partial rest detection and waiting for the second one, save data
                if (!_RestOccured)
                {
                    // The first part is treated as ending exactly RestDuration after its start.
                    // Rest beyond that counts as rest-free time for splitting.
                    FirstPartRestEndTime = _firstPartialRestCondition.ConditionStartDate + _firstPartialRestCondition.RestDuration;
                    ConditionStartDate = _firstPartialRestCondition.ConditionStartDate;
                    _secondPartialRestCondition = new TSecondPartRestCondition();
                }

            }
            return _RestOccured;
        }

        public override bool CheckIfOccuredFinish()
        {
            // A ConditionStartDate that is neither default nor MinValue means that a first part
            // exists, so _secondPartialRestCondition is non-null.
            if (!_RestOccured && ConditionStartDate != default(DateTime) && ConditionStartDate != DateTime.MinValue)
            {
                if (_secondPartialRestCondition.CheckIfOccuredFinish())
                {
                    return CheckFinalLimitsForSecondPartRestSize();
                }
            }

            return false;
        }

        protected bool CheckFinalLimitsForSecondPartRestSize()
        {
            //second partial rest is too far after the first one, clear values
            if (_secondPartialRestCondition.ConditionStartDate - ConditionStartDate > MaxAcceptedDistanceBetweenPartialRestsStartTimes)
            {
                Clear();
                return false;
            }

            SecondPartRestStartTime = _secondPartialRestCondition.ConditionStartDate;
            ConditionEndDate = _secondPartialRestCondition.ConditionEndDate;
            _RestOccured = true;
            return true;
        }

        /// <summary>
        /// This hides the base Clear with new instead of overriding it. RestCondition's
        /// CheckIfOccured therefore still calls the base version.
        /// </summary>
        protected new void Clear()
        {
            base.Clear();

            SecondPartRestStartTime = default(DateTime);
            FirstPartRestEndTime = default(DateTime);
            _firstPartialRestCondition = new TFirstPartRestCondition();
            _secondPartialRestCondition = null;
        }

        /// <summary>
        /// Exporting the event types also clears both partial dates.
        /// </summary>
        public override IEnumerable<Type> GetConditionRelatedEventTypes()
        {
            FirstPartRestEndTime = default(DateTime);
            SecondPartRestStartTime = default(DateTime);
            return base.GetConditionRelatedEventTypes();
        }
    }
}
