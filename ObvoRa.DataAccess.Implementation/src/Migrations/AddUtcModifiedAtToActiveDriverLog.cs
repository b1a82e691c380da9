using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddUtcModifiedAtToActiveDriverLog : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.ActiveDriverLogEntities", "UtcModifiedAt", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ActiveDriverLogEntities", "UtcModifiedAt");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202211100830022_AddUtcModifiedAtToActiveDriverLog"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddUtcModifiedAtToActiveDriverLog));
    }
}
