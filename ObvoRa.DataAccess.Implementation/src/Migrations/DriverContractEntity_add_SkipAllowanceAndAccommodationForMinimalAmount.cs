namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class DriverContractEntity_add_SkipAllowanceAndAccommodationForMinimalAmount : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "SkipAllowanceAndAccommodationForMinimalAmount", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "SkipAllowanceAndAccommodationForMinimalAmount");
        }
    }
}
