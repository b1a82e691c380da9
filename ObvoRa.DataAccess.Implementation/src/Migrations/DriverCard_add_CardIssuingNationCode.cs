/*
 * Adds a required integer CardIssuingNationCode column to the DriverCardEntities table, and drops
 * it again on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverCard_add_CardIssuingNationCode : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable, so every existing row must end up holding a value once
            // it is added.
            AddColumn("dbo.DriverCardEntities", "CardIssuingNationCode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Any codes stored in the column are lost when it is dropped.
            DropColumn("dbo.DriverCardEntities", "CardIssuingNationCode");
        }
    }
}
