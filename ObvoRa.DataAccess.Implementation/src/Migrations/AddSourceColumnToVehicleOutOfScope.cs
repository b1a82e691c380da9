namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddSourceColumnToVehicleOutOfScope : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleOutOfScopeEntities", "Source", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleOutOfScopeEntities", "Source");
        }
    }
}
