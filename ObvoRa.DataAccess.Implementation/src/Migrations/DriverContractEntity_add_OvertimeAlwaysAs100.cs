/*
 * Adds a required boolean column OvertimeAlwaysAs100 to dbo.DriverContractEntities on Up and drops
 * it on Down.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_OvertimeAlwaysAs100 : DbMigration
    {
        public override void Up()
        {
            // The column is not nullable and has no backfill, so existing rows receive false.
            AddColumn("dbo.DriverContractEntities", "OvertimeAlwaysAs100", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "OvertimeAlwaysAs100");
        }
    }
}
