/*
 * Adds a required integer NationCode to UserModifiedDriverPlaceEntities and drops it on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UserModifiedDrivePlaceEntitiesColumns : DbMigration
    {
        public override void Up()
        {
            // Rows already in the table get 0, as the column is not nullable.
            AddColumn("dbo.UserModifiedDriverPlaceEntities", "NationCode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.UserModifiedDriverPlaceEntities", "NationCode");
        }
    }
}
