/*
 * Adds a required boolean SkipForeignMinimalAmountCalculation column to the driver contract table;
 * Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_SkipForeignMinimalAmountCalculation : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable and has no explicit default, so existing rows receive
            // false.
            AddColumn("dbo.DriverContractEntities", "SkipForeignMinimalAmountCalculation", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "SkipForeignMinimalAmountCalculation");
        }
    }
}
