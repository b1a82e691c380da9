/*
 * Adds a required integer Source column to the driver activity table, and drops it again on
 * rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSourceColumnToDriverActivityEntity : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverActivityEntities", "Source", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards any values stored in it.
            DropColumn("dbo.DriverActivityEntities", "Source");
        }
    }
}
