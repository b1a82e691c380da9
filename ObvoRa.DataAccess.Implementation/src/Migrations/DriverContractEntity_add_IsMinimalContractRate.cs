/*
 * Adds a non-nullable boolean column to the driver contract table, named IsMinimalRate rather than
 * the class name's wording, and removes it on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_IsMinimalContractRate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "IsMinimalRate", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column loses every stored flag.
            DropColumn("dbo.DriverContractEntities", "IsMinimalRate");
        }
    }
}
