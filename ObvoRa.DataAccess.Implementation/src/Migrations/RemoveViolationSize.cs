namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class RemoveViolationSize : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.ViolationEntities", "Size");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ViolationEntities", "Size", c => c.Time(nullable: false, precision: 7));
        }
    }
}
