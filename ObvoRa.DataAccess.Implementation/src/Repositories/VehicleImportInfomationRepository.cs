/*
 * Repository for VehicleImportInfomationEntity on the plain generic Repository, without the
 * default-fields bulk insert.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleImportInfomationRepository: Repository<VehicleImportInfomationEntity>
    {
        public VehicleImportInfomationRepository(ITachoContext context) : base(context)
        {

        }
    }
}
