namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class VehicleActivityEntity_add_IsModifiedByUser : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleActivityEntities", "IsModifiedByUser", c => c.Boolean(nullable: false));
            Sql(@"IF EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_VehicleActivityEntities_Slot_VehicleIdentificationEntityId_Include_StartTime_')
                  DROP INDEX IX_VehicleActivityEntities_Slot_VehicleIdentificationEntityId_Include_StartTime_ On dbo.VehicleActivityEntities");
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleActivityEntities", "IsModifiedByUser");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202107262030418_VehicleActivityEntity_add_IsModifiedByUser"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(VehicleActivityEntity_add_IsModifiedByUser));
    }
}
