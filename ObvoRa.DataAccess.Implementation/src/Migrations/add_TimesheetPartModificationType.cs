namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class add_TimesheetPartModificationType : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            this.AddColumn("dbo.TimesheetPartEntities", "ModificationType", c => c.Int(nullable: false));
            Sql(@"IF (OBJECT_ID(N'[dbo].[TimesheetPartEntities_OnModified]') IS NOT NULL)
                BEGIN
                    DISABLE TRIGGER [dbo].[TimesheetPartEntities_OnModified] ON [dbo].[TimesheetPartEntities]
                END");
            Sql("Update TimesheetPartEntities Set ModificationType = 1 Where IsOutOfDate = 1");
            Sql(@"IF (OBJECT_ID(N'[dbo].[TimesheetPartEntities_OnModified]') IS NOT NULL)
                BEGIN
                    ENABLE TRIGGER [dbo].[TimesheetPartEntities_OnModified] ON [dbo].[TimesheetPartEntities]
                END");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "ModificationType");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202105172108021_add_TimesheetPartModificationType"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(add_TimesheetPartModificationType));
    }
}
