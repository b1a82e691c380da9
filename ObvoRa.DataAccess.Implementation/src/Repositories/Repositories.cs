/*
 * Declares one repository per entity type. Each adds no members and only passes its ITachoContext
 * to EntityWithDefaultFieldsRepository, which supplies all data access for that entity.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class UserDefinedColumnsRepository : EntityWithDefaultFieldsRepository<UserDefinedColumnsEntity>
    {
        /// <summary>
        /// The context goes to the base unchanged, and this class keeps no state of its own.
        /// </summary>
        public UserDefinedColumnsRepository(ITachoContext context) : base(context)
        {
        }
    }
    public class UserModifiedActivityRepository : EntityWithDefaultFieldsRepository<UserModifiedDriverActivityEntity>
    {
        public UserModifiedActivityRepository(ITachoContext context) : base(context)
        {
        }
    }
    public class VehicleRepository : EntityWithDefaultFieldsRepository<VehicleEntity>
    {
        public VehicleRepository(ITachoContext context) : base(context)
        {
        }
    }

    /// <summary>
    /// With no access modifier, this class and VehicleIdentificationRepository are internal, so
    /// code outside this assembly cannot reference them, unlike the public repositories.
    /// </summary>
    class VehicleSourceActivityRepository : EntityWithDefaultFieldsRepository<VehicleSourceDriverActivityEntity>
    {
        public VehicleSourceActivityRepository(ITachoContext context) : base(context)
        {
        }
    }

    class VehicleIdentificationRepository : EntityWithDefaultFieldsRepository<VehicleIdentificationEntity>
    {
        public VehicleIdentificationRepository(ITachoContext context) : base(context)
        {
        }
    }

    public class TripRepository : EntityWithDefaultFieldsRepository<TripEntity>
    {
        public TripRepository(ITachoContext context) : base(context)
        {
        }
    }
}
