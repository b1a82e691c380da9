/*
 * Adds a nullable text column PositionInAustria to DriverEntities on upgrade and drops it again on
 * downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverEntity_add_PositionInAustria : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "PositionInAustria", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards every value stored in it.
            DropColumn("dbo.DriverEntities", "PositionInAustria");
        }
    }
}
