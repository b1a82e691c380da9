/*
 * Migration that removes two boolean overhang flags from
 * dbo.MinimalCountryRateConfigurationEntities; Down adds them back as non-nullable booleans but
 * cannot restore the values they held before.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_remove_overhang : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAllowanceOverhangToPayment");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAccomodationAndFoodOverhangToPayment");
        }
        
        public override void Down()
        {
            // The columns come back in the reverse of the order in which Up dropped them, and the
            // old values in each row are not recovered.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAccomodationAndFoodOverhangToPayment", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAllowanceOverhangToPayment", c => c.Boolean(nullable: false));
        }
    }
}
