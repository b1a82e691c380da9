/*
 * Adds five non-nullable boolean columns to dbo.DriverContractEntities, one for each Austrian
 * addition flag, and Down drops the same five. The column names in Up and Down must match exactly,
 * or a rollback will try to drop a column that does not exist and fail.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_austria_additions_configuration : DbMigration
    {
        public override void Up()
        {
            // The default of false lets each NOT NULL column be added to a table that already has
            // rows, because every existing contract receives false instead of the add failing.
            AddColumn("dbo.DriverContractEntities", "AdditionForDirtyWorkInAustria", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverContractEntities", "AdditionForStrenuousWorkInAustria", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverContractEntities", "SecondAdditionForStrenuousWorkInAustria", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverContractEntities", "AdditionForNightDutyInAustria", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverContractEntities", "AdditionForNightShiftInAustria", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "AdditionForNightShiftInAustria");
            DropColumn("dbo.DriverContractEntities", "AdditionForNightDutyInAustria");
            DropColumn("dbo.DriverContractEntities", "SecondAdditionForStrenuousWorkInAustria");
            DropColumn("dbo.DriverContractEntities", "AdditionForStrenuousWorkInAustria");
            DropColumn("dbo.DriverContractEntities", "AdditionForDirtyWorkInAustria");
        }
    }
}
