/*
 * Adds a non-nullable integer Days column to dbo.CardFileEntities; Down drops that column,
 * discarding whatever values it held.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddDaysToCardFile : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CardFileEntities", "Days", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CardFileEntities", "Days");
        }
    }
}
