/*
 * Widens the scale of RateValue in TimesheetAmountRateEntities from 2 to 6 decimal places, keeping
 * the precision at 18.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmountRateEntity_RateValue_new_precision : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.TimesheetAmountRateEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 6));
        }
        
        public override void Down()
        {
            // Going back to scale 2 rounds the stored rates, so 1.234567 becomes 1.23.
            AlterColumn("dbo.TimesheetAmountRateEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
