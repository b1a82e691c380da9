namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverEntity_add_Version : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "RowVersion", c => c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "RowVersion");
        }
    }
}
