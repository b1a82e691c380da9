/*
 * Adds the required flags IsBeginCountrySet and IsEndCountrySet to
 * DriverTachographChartViolationsEntities, and drops them on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartEntity_Violations_BeginEndCountry : DbMigration
    {
        public override void Up()
        {
            // Being non-nullable, both columns get false in rows that already exist.
            AddColumn("dbo.DriverTachographChartViolationsEntities", "IsBeginCountrySet", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverTachographChartViolationsEntities", "IsEndCountrySet", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of their creation order.
            DropColumn("dbo.DriverTachographChartViolationsEntities", "IsEndCountrySet");
            DropColumn("dbo.DriverTachographChartViolationsEntities", "IsBeginCountrySet");
        }
    }
}
