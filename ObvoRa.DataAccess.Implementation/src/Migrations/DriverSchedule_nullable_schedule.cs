/*
 * Makes DayStartTime and DayScheduleTime nullable in dbo.DayScheduleEntities, and Down makes them
 * required again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverSchedule_nullable_schedule : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.DayScheduleEntities", "DayStartTime", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.DayScheduleEntities", "DayScheduleTime", c => c.Long());
        }
        
        /// <summary>
        /// Reverting fails if any row already stores NULL in either column.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.DayScheduleEntities", "DayScheduleTime", c => c.Long(nullable: false));
            AlterColumn("dbo.DayScheduleEntities", "DayStartTime", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
    }
}
