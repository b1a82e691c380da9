/*
 * Converts ShowAmountsCoveredByLumpsum from a bit column to a non-null int, and Down converts it
 * back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_modify_ShowAmountsCoveredByLumpsum : DbMigration
    {
        public override void Up()
        {
            // SQL Server refuses to alter a column bound to a default constraint, so the
            // constraint's system-generated name is looked up and dropped first.
            Sql(
                    @" declare @constraint_name sysname, @sql nvarchar(max)
                select @constraint_name=NAME
                from SYS.DEFAULT_CONSTRAINTS
                where OBJECT_NAME(PARENT_OBJECT_ID) = 'TimesheetConfigurationEntities'
                and COL_NAME (PARENT_OBJECT_ID, PARENT_COLUMN_ID) = 'ShowAmountsCoveredByLumpsum'

                set @sql = N'alter table TimesheetConfigurationEntities drop constraint ' + @constraint_name
                exec sp_executesql @sql");
            // Stored true and false values become 1 and 0.
            AlterColumn("dbo.TimesheetConfigurationEntities", "ShowAmountsCoveredByLumpsum", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Existing nonzero values become 1 when cast back to bit.
            AlterColumn("dbo.TimesheetConfigurationEntities", "ShowAmountsCoveredByLumpsum", c => c.Boolean(nullable: false, defaultValue: false));
        }
    }
}
