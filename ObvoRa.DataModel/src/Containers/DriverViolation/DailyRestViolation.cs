/*
 * Abstract BaseViolation base with an empty protected constructor, so only subclasses get
 * instantiated.
 */
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public abstract class DailyRestViolation:BaseViolation
    {
        protected DailyRestViolation()
                        
        {
            
        }

    }
}
