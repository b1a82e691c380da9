/*
 * Removes a wide composite index from VehicleActivityEntities if it is present. Down is empty, so
 * downgrading does not rebuild the index.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DropVehicleActivityIndex : DbMigration
    {
        public override void Up()
        {
            // The existence check against sysindexes lets this run on databases where the index
            // was never created, instead of failing on DROP INDEX.
            Sql(@"IF EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_VehicleActivityEntities_DriverCardEntityId_VehicleActivityEntityId_StartTime_EndTime_Type_Slot_FerryTrainCrossing_Crew_Manual')
                  BEGIN
                    DROP INDEX [IX_VehicleActivityEntities_DriverCardEntityId_VehicleActivityEntityId_StartTime_EndTime_Type_Slot_FerryTrainCrossing_Crew_Manual] ON [dbo].[VehicleActivityEntities]
                  END");
        }
        
        public override void Down()
        {
        }
    }
}
