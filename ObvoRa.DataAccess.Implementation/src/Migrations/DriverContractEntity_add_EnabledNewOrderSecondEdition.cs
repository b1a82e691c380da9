namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverContractEntity_add_EnabledNewOrderSecondEdition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "EnabledNewOrderSecondEdition", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "EnabledNewOrderSecondEdition");
        }
    }
}
