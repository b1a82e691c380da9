/*
 * Deletes duplicate vehicle activities in batches and keeps one row per group; Down does nothing,
 * so deleted rows stay gone.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class FixDubledVehicleActivitiesIncludingNewDriverCard : DbMigration
    {
        public override void Up()
        {

	        // Rows are duplicates when every partition column matches, with the driver taken
	        // through the card, so two cards of one driver can collide; the lowest id gets rn 1
	        // and survives (ids 5, 9, 12 keep 5). Each pass deletes at most 100000 rows, and the
	        // loop stops once @@ROWCOUNT is 0, while seeding 1 forces the first pass.
	        Sql(@"DECLARE @Deleted_Rows INT;
	        SET @Deleted_Rows = 1;

	        WHILE (@Deleted_Rows > 0)
	          BEGIN	
		          ;WITH cte AS (
		          SELECT VehicleActivityEntityId, StartTime, EndTime, Type, Slot, ManualEntry, card.DriverEntityId, VehicleIdentificationEntityId,
			         row_number() OVER(PARTITION BY StartTime, EndTime, Type, Slot, ManualEntry, card.DriverEntityId, VehicleIdentificationEntityId 			         
			         ORDER BY VehicleActivityEntityId) AS [rn]
		          FROM VehicleActivityEntities as activity
		          Inner Join DriverCardEntities card On activity.DriverCardEntityId = card.DriverCardEntityId
		          )

		          DELETE FROM VehicleActivityEntities WHERE VehicleActivityEntityId In (Select TOP (100000) VehicleActivityEntityId From cte WHERE [rn] > 1)

		          SET @Deleted_Rows = @@ROWCOUNT
	        END");
        }
        
        public override void Down()
        {
        }
    }
}
