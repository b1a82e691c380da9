/*
 * Deletes duplicate VehicleActivityEntities rows that have no driver card. Down restores nothing.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FixDubledVehicleActivitiesWithoutDriverCard : DbMigration
    {
        public override void Up()
        {
            // Rows are grouped by all seven listed columns and numbered by id, so the lowest id
            // survives. For example, ids 5, 9 and 12 get numbers 1, 2 and 3, and 9 and 12 are
            // deleted. Each pass removes at most 100000 rows and repeats until a pass deletes
            // none.
            Sql(@"DECLARE @Deleted_Rows INT;
	        SET @Deleted_Rows = 1;

	        WHILE (@Deleted_Rows > 0)
	          BEGIN	
		        ;WITH cte AS (
		        SELECT StartTime, EndTime, Type, Slot, ManualEntry, DriverCardEntityId, VehicleIdentificationEntityId,
			        row_number() OVER(PARTITION BY StartTime, EndTime, Type, Slot, ManualEntry, DriverCardEntityId, VehicleIdentificationEntityId ORDER BY VehicleActivityEntityId) AS [rn]
		        FROM VehicleActivityEntities Where DriverCardEntityId Is Null
		        )

		        DELETE TOP (100000) cte WHERE [rn] > 1

		        SET @Deleted_Rows = @@ROWCOUNT
	        END");
        }
        
        public override void Down()
        {
        }
    }
}
