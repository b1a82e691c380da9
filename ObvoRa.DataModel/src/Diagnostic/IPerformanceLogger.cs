/*
 * Contract for timing named tasks. StartTask and EndTask each take a PerformanceLogger.Tasks
 * value, and every other argument is optional, defaulting to an empty string or a null driver id
 * list.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Diagnostic
{
    public interface IPerformanceLogger
    {
        void StartTask(PerformanceLogger.Tasks task, string comment = "",
                            string period = "",
                            List<string> driverIds = null);

        void EndTask(PerformanceLogger.Tasks task,
                        string comment = "",
                        string login = "",
                        string fileName = "",
                        List<string> driverIds = null);
    }
}
