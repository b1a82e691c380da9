/*
 * Adds a non-nullable boolean MapActivityForCivilAgreement column to DriverContractEntities.
 * Existing rows are filled with the false default.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContract_add_MapActivityForCivilAgreement : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "MapActivityForCivilAgreement", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards any values written to it after Up ran.
            DropColumn("dbo.DriverContractEntities", "MapActivityForCivilAgreement");
        }
    }
}
