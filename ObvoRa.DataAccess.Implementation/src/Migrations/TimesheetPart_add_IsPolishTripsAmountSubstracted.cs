/*
 * Adds a non-nullable IsPolishTripsAmountSubstracted boolean to TimesheetPartEntities, defaulting
 * to false so existing rows get a value, and drops it again on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPart_add_IsPolishTripsAmountSubstracted : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "IsPolishTripsAmountSubstracted", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "IsPolishTripsAmountSubstracted");
        }
    }
}
