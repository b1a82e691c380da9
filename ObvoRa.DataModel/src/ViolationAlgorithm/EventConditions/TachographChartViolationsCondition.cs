/*
 * Condition that never fires on activities and builds no events; its only role is to name
 * TachographChartViolationsLightDto as the event type it relates to.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.TachographChartImport;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class TachographChartViolationsCondition : EventCondition
    {
        #region Overrides of EventCondition

        public override bool CheckIfOccured(DriverActivity activity)
        {
            return false;
        }

        public override bool CheckIfOccuredFinish()
        {
            return false;
        }

        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            // Returns null, not an empty sequence, so callers that enumerate it without a null
            // check will throw.
            return null;
        }

        public override IEnumerable<Type> GetConditionRelatedEventTypes()
        {
            yield return typeof(TachographChartViolationsLightDto);
        }

        #endregion
    }
}
