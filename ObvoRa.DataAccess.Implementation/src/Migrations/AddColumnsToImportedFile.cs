/*
 * Up changes the imported-file schema: it adds five columns to ImportedFileEntities, adds FileType
 * to ImportedFileGroupEntities and drops CanAddDriver from that table. Down undoes each step in
 * the opposite order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnsToImportedFile : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ImportedFileEntities", "Format", c => c.String());
            AddColumn("dbo.ImportedFileEntities", "Driver", c => c.String());
            AddColumn("dbo.ImportedFileEntities", "Vehicle", c => c.String());
            // Existing rows must satisfy NOT NULL on these int columns, so Entity Framework gives
            // them a default of 0.
            AddColumn("dbo.ImportedFileEntities", "ValidLines", c => c.Int(nullable: false));
            AddColumn("dbo.ImportedFileEntities", "InvalidLines", c => c.Int(nullable: false));
            AddColumn("dbo.ImportedFileGroupEntities", "FileType", c => c.Int(nullable: false));
            DropColumn("dbo.ImportedFileGroupEntities", "CanAddDriver");
        }
        
        public override void Down()
        {
            // Every row gets false here, because Down does not bring back the values that Up
            // dropped.
            AddColumn("dbo.ImportedFileGroupEntities", "CanAddDriver", c => c.Boolean(nullable: false));
            DropColumn("dbo.ImportedFileGroupEntities", "FileType");
            DropColumn("dbo.ImportedFileEntities", "InvalidLines");
            DropColumn("dbo.ImportedFileEntities", "ValidLines");
            DropColumn("dbo.ImportedFileEntities", "Vehicle");
            DropColumn("dbo.ImportedFileEntities", "Driver");
            DropColumn("dbo.ImportedFileEntities", "Format");
        }
    }
}
