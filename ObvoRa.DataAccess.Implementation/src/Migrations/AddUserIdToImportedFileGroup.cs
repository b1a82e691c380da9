/*
 * Up adds a required int UserId column to dbo.ImportedFileGroupEntities, and Down drops it; no
 * index or foreign key is created for it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddUserIdToImportedFileGroup : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ImportedFileGroupEntities", "UserId", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileGroupEntities", "UserId");
        }
    }
}
