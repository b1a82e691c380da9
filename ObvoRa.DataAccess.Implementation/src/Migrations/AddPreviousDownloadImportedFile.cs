/*
 * Up adds a required long PreviousDownload column to dbo.ImportedFileEntities, and Down drops it
 * along with any values stored there.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddPreviousDownloadImportedFile : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ImportedFileEntities", "PreviousDownload", c => c.Long(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileEntities", "PreviousDownload");
        }
    }
}
