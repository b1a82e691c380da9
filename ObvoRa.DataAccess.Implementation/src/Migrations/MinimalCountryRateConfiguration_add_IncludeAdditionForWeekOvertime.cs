/*
 * Adds the week-overtime flag to dbo.MinimalCountryRateConfigurationEntities and removes it on
 * Down.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfiguration_add_IncludeAdditionForWeekOvertime : DbMigration
    {
        public override void Up()
        {
            // nullable: false forbids NULL here, so each configuration row carries a definite true
            // or false.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForWeekOvertime", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForWeekOvertime");
        }
    }
}
