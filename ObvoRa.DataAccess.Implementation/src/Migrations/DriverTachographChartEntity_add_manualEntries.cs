/*
 * Adds two non-null boolean columns, AddManualEntryOnDayStart and AddManualEntryOnDayEnd, to
 * DriverTachographChartEntities on the way up and drops both on the way down; the paired
 * IMigrationMetadata part supplies the Id that places it in the migration sequence.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class DriverTachographChartEntity_add_manualEntries : DbMigration
    {
        public override void Up()
        {
            // The false default fills every existing row, which lets a NOT NULL column be added to
            // a table that already holds data.
            AddColumn("dbo.DriverTachographChartEntities", "AddManualEntryOnDayStart", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverTachographChartEntities", "AddManualEntryOnDayEnd", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            // Dropping the columns discards whatever values they held, so rolling back and
            // reapplying resets every row to false.
            DropColumn("dbo.DriverTachographChartEntities", "AddManualEntryOnDayEnd");
            DropColumn("dbo.DriverTachographChartEntities", "AddManualEntryOnDayStart");
        }
    }
}
