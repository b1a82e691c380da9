/*
 * Adds a required MissingActivitiesViolation flag to DriverTachographChartViolationsEntities and
 * drops it on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartViolation_MissingActivitiesViolation : DbMigration
    {
        public override void Up()
        {
            // Every existing row starts false, since the column is non-nullable.
            AddColumn("dbo.DriverTachographChartViolationsEntities", "MissingActivitiesViolation", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverTachographChartViolationsEntities", "MissingActivitiesViolation");
        }
    }
}
