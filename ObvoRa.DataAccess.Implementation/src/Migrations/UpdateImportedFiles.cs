/*
 * Up makes the EF-named nullable group key on dbo.ImportedFileEntities into a required
 * ImportedFileGroupEntityId column and drops the separate ImportedFileGroupId column. Down
 * reverses each step in the opposite order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UpdateImportedFiles : DbMigration
    {
        public override void Up()
        {
            // The index has to go before the column is renamed and altered, and it is rebuilt
            // under the new name afterwards.
            DropIndex("dbo.ImportedFileEntities", new[] { "ImportedFileGroup_ImportedFileGroupEntityId" });
            RenameColumn(table: "dbo.ImportedFileEntities", name: "ImportedFileGroup_ImportedFileGroupEntityId", newName: "ImportedFileGroupEntityId");
            // This step fails if any existing row still holds null in this column.
            AlterColumn("dbo.ImportedFileEntities", "ImportedFileGroupEntityId", c => c.Int(nullable: false));
            CreateIndex("dbo.ImportedFileEntities", "ImportedFileGroupEntityId");
            DropColumn("dbo.ImportedFileEntities", "ImportedFileGroupId");
        }
        
        public override void Down()
        {
            // This restores only the column's shape; the values dropped in Up do not come back.
            AddColumn("dbo.ImportedFileEntities", "ImportedFileGroupId", c => c.Int(nullable: false));
            DropIndex("dbo.ImportedFileEntities", new[] { "ImportedFileGroupEntityId" });
            AlterColumn("dbo.ImportedFileEntities", "ImportedFileGroupEntityId", c => c.Int());
            RenameColumn(table: "dbo.ImportedFileEntities", name: "ImportedFileGroupEntityId", newName: "ImportedFileGroup_ImportedFileGroupEntityId");
            CreateIndex("dbo.ImportedFileEntities", "ImportedFileGroup_ImportedFileGroupEntityId");
        }
    }
}
