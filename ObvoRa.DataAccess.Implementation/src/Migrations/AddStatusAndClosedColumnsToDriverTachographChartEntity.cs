/*
 * Adds a required integer tachograph status column and a required boolean closed flag to the
 * tachograph chart table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddStatusAndClosedColumnsToDriverTachographChartEntity : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverTachographChartEntities", "TachographStatus", c => c.Int(nullable: false));
            AddColumn("dbo.DriverTachographChartEntities", "IsClosed", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Down drops both columns in the reverse of the order Up added them, losing their
            // stored values.
            DropColumn("dbo.DriverTachographChartEntities", "IsClosed");
            DropColumn("dbo.DriverTachographChartEntities", "TachographStatus");
        }
    }
}
