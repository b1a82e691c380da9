/*
 * Defines a driver additional rate for overtime from tasks. It starts at USER_DEFINED and offers
 * USER_DEFINED or the task-limit-exceeded options at 50 and 100.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverTasksOvertimeAdditionalRate : DriverAdditionalRateBase
    {
        public DriverTasksOvertimeAdditionalRate() :
            base(DriverAdditionalRateEntity.RatesOptions.USER_DEFINED)
        {
        }

        public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions
        {
            get
            {
                // A new list is built on every read, so changing it does not affect other callers.
                return new List<DriverAdditionalRateEntity.RatesOptions>
                {
                    DriverAdditionalRateEntity.RatesOptions.USER_DEFINED,
                    DriverAdditionalRateEntity.RatesOptions.TASK_LIMIT_EXCEEDED_50,
                    DriverAdditionalRateEntity.RatesOptions.TASK_LIMIT_EXCEEDED_100
                };
            }
        }
    }
}
