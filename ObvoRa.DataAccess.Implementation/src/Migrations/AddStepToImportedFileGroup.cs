namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddStepToImportedFileGroup : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ImportedFileGroupEntities", "Step", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileGroupEntities", "Step");
        }
    }
}
