namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddViolationSerialization : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ViolationEntities", "Content", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ViolationEntities", "Content");
        }
    }
}
