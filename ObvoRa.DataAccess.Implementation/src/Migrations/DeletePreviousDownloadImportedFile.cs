/*
 * Drops the PreviousDownload column from dbo.ImportedFileEntities. Down re-adds it as a time(7)
 * column, but the values Up removed are not restored.
 */
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class DeletePreviousDownloadImportedFile : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.ImportedFileEntities", "PreviousDownload");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ImportedFileEntities", "PreviousDownload", c => c.Time(precision: 7));
        }
    }
}
