/*
 * Up adds nullable StartDate and EndDate columns to DriverContractSnapshotEntities; Down drops
 * them in the reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractSnapshotEntity_add_Start_End_Date : DbMigration
    {
        public override void Up()
        {
            // Stored as datetime2 with precision 7, which covers the full DateTime range. Existing
            // snapshots get null because no nullable: false is given.
            AddColumn("dbo.DriverContractSnapshotEntities", "StartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverContractSnapshotEntities", "EndDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "EndDate");
            DropColumn("dbo.DriverContractSnapshotEntities", "StartDate");
        }
    }
}
