/*
 * Condition that never fires and builds no events of its own; its only role is to report
 * DriverPlace and VehicleSourcePlace as its related event types.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class DriverWorkPlace : EventCondition
    {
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
            // Returns null rather than an empty sequence, so enumerating the result without a null
            // check throws.
            return null;
        }

        public override IEnumerable<Type> GetConditionRelatedEventTypes()
        {
            yield return typeof(DriverPlace);
            yield return typeof(VehicleSourcePlace);
        }
    }
}
