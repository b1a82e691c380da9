/*
 * Raises the scale of RateValue in the minimal rate values table from two to four decimal places,
 * and Down lowers it back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationValuesEntity_RateValue_change_precision : DbMigration
    {
        public override void Up()
        {
            // Precision stays at 18, so the integer digits shrink from 16 to 14. A value such as
            // 1.2345 is now kept exactly.
            AlterColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            // Returning to scale 2 rounds stored values, so 1.2345 becomes 1.23 and the extra
            // digits are lost.
            AlterColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
