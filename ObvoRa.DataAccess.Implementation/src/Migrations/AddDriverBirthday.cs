namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddDriverBirthday : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            this.AddColumn("dbo.DriverEntities", "Birthday", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            this.DropColumn("dbo.DriverEntities", "Birthday");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201703131758481_AddDriverBirthday"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddDriverBirthday));
    }
}
