namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverEntity_add_LicenseType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "LicenseType", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "LicenseType");
        }
    }
}
