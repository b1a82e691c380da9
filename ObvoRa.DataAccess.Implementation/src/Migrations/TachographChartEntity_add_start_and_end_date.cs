/*
 * Adds required day start and end columns to the chart table and fills them from each chart's
 * activities; rollback drops both columns and their values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartEntity_add_start_and_end_date : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverTachographChartEntities", "DayStartDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverTachographChartEntities", "DayEndDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // This must run after both AddColumn calls because it writes the new columns. For each
            // chart it takes the earliest activity StartTime and the latest EndTime, so activities
            // 08:00–10:00 and 11:00–15:30 give 08:00 and 15:30. The inner join skips charts
            // without activities, and those keep whatever value the columns got when they were
            // added.
            Sql(@"UPDATE
                    DriverTachographChartEntities
                SET
                    DriverTachographChartEntities.DayStartDate = SourceTable.NewDayStartDate,
                    DriverTachographChartEntities.DayEndDate = SourceTable.NewDayEndDate
                FROM
	                (
	                Select tachograph.DriverTachographChartEntityId as TachographId, Min(activity.StartTime) as NewDayStartDate, Max(activity.EndTime) as NewDayEndDate From DriverTachographChartEntities AS tachograph
                    Inner Join TachographChartActivityEntities activity on tachograph.DriverTachographChartEntityId = activity.DriverTachographChartEntityId
	                Group By tachograph.DriverTachographChartEntityId
	                ) SourceTable
                Where
	                DriverTachographChartEntities.DriverTachographChartEntityId = SourceTable.TachographId");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverTachographChartEntities", "DayEndDate");
            DropColumn("dbo.DriverTachographChartEntities", "DayStartDate");
        }
    }
}
