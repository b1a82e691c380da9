/*
 * Repository for VehicleOdometerEntity rows, whose adds are bulk-copied with CreatedBy and
 * ModifiedBy stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories { 

    public class VehiclesOdometerValuesRepository : EntityWithDefaultFieldsRepository<VehicleOdometerEntity> { 
    public VehiclesOdometerValuesRepository(ITachoContext context) : base(context) { 
	} 
	};
}
