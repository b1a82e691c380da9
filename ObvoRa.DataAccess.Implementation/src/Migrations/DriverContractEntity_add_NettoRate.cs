/*
 * Adds a non-null decimal netto rate to driver contracts and a matching contract netto rate to
 * their snapshots. Down drops both in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_NettoRate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "NettoRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // The later migration in this set, DriverContractEntity_add_BonusMode, drops this
            // snapshot column again.
            AddColumn("dbo.DriverContractSnapshotEntities", "ContractNettoRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "ContractNettoRate");
            DropColumn("dbo.DriverContractEntities", "NettoRate");
        }
    }
}
