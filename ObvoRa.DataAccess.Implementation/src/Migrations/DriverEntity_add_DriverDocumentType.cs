namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverEntity_add_DriverDocumentType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "DriverDocumentType", c => c.Short(nullable: false));
            AddColumn("dbo.DriverEntities", "DocumentValidFrom", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverEntities", "DocumentValidTo", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "DocumentValidTo");
            DropColumn("dbo.DriverEntities", "DocumentValidFrom");
            DropColumn("dbo.DriverEntities", "DriverDocumentType");
        }
    }
}
