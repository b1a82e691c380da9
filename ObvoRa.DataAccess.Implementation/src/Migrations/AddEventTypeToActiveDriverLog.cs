using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddEventTypeToActiveDriverLog : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.ActiveDriverLogEntities", "Event", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ActiveDriverLogEntities", "Event");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202211250859382_AddEventTypeToActiveDriverLog"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddEventTypeToActiveDriverLog));
    }
}
