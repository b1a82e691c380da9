/*
 * Up adds two required columns to dbo.ImportedFileGroupEntities, and Down drops them again in
 * reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnsToImportedFileGroup : DbMigration
    {
        public override void Up()
        {
            // Both columns are non-nullable and have no explicit default, so existing rows get the
            // generator's default of 0 or false.
            AddColumn("dbo.ImportedFileGroupEntities", "FilesCount", c => c.Int(nullable: false));
            AddColumn("dbo.ImportedFileGroupEntities", "IsProcessing", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileGroupEntities", "IsProcessing");
            DropColumn("dbo.ImportedFileGroupEntities", "FilesCount");
        }
    }
}
