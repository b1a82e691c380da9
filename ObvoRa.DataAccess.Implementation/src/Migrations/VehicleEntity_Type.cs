/*
 * Replaces the VehicleTypeDictionaryEntities lookup table with integer columns: vehicles get Type
 * in place of the IsBus flag, and trip items get TripVehicleType in place of the foreign key. Up
 * adds the new columns, copies old values into them with SQL, and only then drops the old columns
 * and table. Down rebuilds the old schema in reverse but copies no values back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class VehicleEntity_Type : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index must go before VehicleTypeDictionaryId is dropped, or the
            // column drop fails.
            DropForeignKey("dbo.TripItemEntities", "VehicleTypeDictionaryId", "dbo.VehicleTypeDictionaryEntities");
            DropIndex("dbo.TripItemEntities", new[] { "VehicleTypeDictionaryId" });
            AddColumn("dbo.VehicleEntities", "Type", c => c.Int(nullable: false));
            AddColumn("dbo.TripItemEntities", "TripVehicleType", c => c.Int(nullable: false));
            // Only former buses get 2; all other vehicles keep the new column's default.
            Sql("Update VehicleEntities Set Type = 2 Where IsBus = 1");

            // The self-join on TripItemEntityId pairs each row with itself. For example,
            // dictionary id 4 becomes TripVehicleType 2, and any unlisted id becomes 0.
            Sql(@"Update Destination
                    Set Destination.TripVehicleType =
                        Case Source.VehicleTypeDictionaryId
                        When 1 Then 0
                        When 2 Then 1
                        When 3 Then 3
                        When 4 Then 2
                        When 5 Then 5
                        Else 0
                    End
                    FROM
                        TripItemEntities AS Destination
                        INNER JOIN TripItemEntities AS Source
                            ON Destination.TripItemEntityId = Source.TripItemEntityId");

            // These drops come after both updates because the updates read IsBus and
            // VehicleTypeDictionaryId.
            DropColumn("dbo.VehicleEntities", "IsBus");
            DropColumn("dbo.TripItemEntities", "VehicleTypeDictionaryId");
            DropTable("dbo.VehicleTypeDictionaryEntities");
        }
        
        public override void Down()
        {
            // The table is recreated first so that the foreign key added at the end has a target.
            CreateTable(
                "dbo.VehicleTypeDictionaryEntities",
                c => new
                    {
                        VehicleTypeDictionaryEntityId = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        TimeCreated = c.DateTime(nullable: false),
                        TimeUpdated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.VehicleTypeDictionaryEntityId);
            
            AddColumn("dbo.TripItemEntities", "VehicleTypeDictionaryId", c => c.Int(nullable: false));
            AddColumn("dbo.VehicleEntities", "IsBus", c => c.Boolean(nullable: false));
            DropColumn("dbo.TripItemEntities", "TripVehicleType");
            DropColumn("dbo.VehicleEntities", "Type");
            CreateIndex("dbo.TripItemEntities", "VehicleTypeDictionaryId");
            AddForeignKey("dbo.TripItemEntities", "VehicleTypeDictionaryId", "dbo.VehicleTypeDictionaryEntities", "VehicleTypeDictionaryEntityId");
        }
    }
}
