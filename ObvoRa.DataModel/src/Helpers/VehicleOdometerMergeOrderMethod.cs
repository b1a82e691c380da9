using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleOdometerMergeOrderMethod
    {
        public List<T> OrdedCollection<T>(IEnumerable<T> toOrderCollection) where T : VehicleOdometerValue
        {
            // OrderBy and ThenBy are stable, so items with equal insertion and withdrawal values
            // keep their input order.
            return new List<T>(toOrderCollection.OrderBy(i => i.OdometerInsertionValue)
                .ThenBy(i => i.OdometerWithdrawalValue));
        }
    }
}
