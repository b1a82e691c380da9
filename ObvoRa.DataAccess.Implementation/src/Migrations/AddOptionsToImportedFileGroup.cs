/*
 * Up adds a nullable string Options column to ImportedFileGroupEntities and leaves it null on
 * existing rows; Down drops it along with any stored values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddOptionsToImportedFileGroup : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ImportedFileGroupEntities", "Options", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileGroupEntities", "Options");
        }
    }
}
