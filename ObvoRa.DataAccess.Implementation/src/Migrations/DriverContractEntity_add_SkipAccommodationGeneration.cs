/*
 * Moves SkipAccommodationGeneration from DriverEntities onto each driver contract.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_SkipAccommodationGeneration : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "SkipAccommodationGeneration", c => c.Boolean(nullable: false));
            // Copies each driver's flag onto that driver's contracts. It must run after AddColumn
            // and before DropColumn, and a contract with no matching driver keeps the default.
            Sql("Update Contract Set SkipAccommodationGeneration = Driver.SkipAccommodationGeneration From DriverContractEntities As Contract Inner Join DriverEntities As Driver On Driver.DriverEntityId = Contract.DriverEntityId");
            DropColumn("dbo.DriverEntities", "SkipAccommodationGeneration");
        }
        
        public override void Down()
        {
            // Values are not copied back, so every driver gets the default.
            AddColumn("dbo.DriverEntities", "SkipAccommodationGeneration", c => c.Boolean(nullable: false));
            DropColumn("dbo.DriverContractEntities", "SkipAccommodationGeneration");
        }
    }
}
