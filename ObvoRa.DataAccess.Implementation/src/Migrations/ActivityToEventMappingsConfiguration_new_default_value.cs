/*
 * Seeds one extra activity-to-event mapping row that reuses the timesheet configuration id of an
 * existing mapping row.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System.Data.Entity.Migrations;

	public partial class ActivityToEventMappingsConfiguration_new_default_value : DbMigration
	{
		public override void Up()
		{
			// The configuration id is read from this same table, so with an empty table there is
			// no id to copy and the count guard skips the insert.
			Sql(@"IF ((SELECT COUNT(0) FROM [dbo].[ActivityToEventMappingsConfigurationEntities]) > 0)
                  BEGIN
	                INSERT INTO [dbo].[ActivityToEventMappingsConfigurationEntities] (ActivityToMapTypeId, TimeFrom, TimeTo, MappingActivityDestinationId, TimesheetConfigurationEntityId) VALUES (
	                   3,
	                   '13:00:00',
	                   '23:59:00',
	                   5,
	                   (SELECT TOP 1 TimesheetConfigurationEntityId FROM [dbo].[ActivityToEventMappingsConfigurationEntities]))
                  END");
		}

		public override void Down()
		{
		}
	}
}
