/*
 * Adds a required boolean AlimonyDeduction flag to the driver contract table, and drops it on
 * rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_AlimonyDeduction : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "AlimonyDeduction", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Rolling back discards every stored flag value.
            DropColumn("dbo.DriverContractEntities", "AlimonyDeduction");
        }
    }
}
