/*
 * Adds a required IsDeleted flag to DriverPlaceEntities and removes it again on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverPlaceEntitiesColumns : DbMigration
    {
        public override void Up()
        {
            // Existing rows receive false, since the column is not nullable.
            AddColumn("dbo.DriverPlaceEntities", "IsDeleted", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverPlaceEntities", "IsDeleted");
        }
    }
}
