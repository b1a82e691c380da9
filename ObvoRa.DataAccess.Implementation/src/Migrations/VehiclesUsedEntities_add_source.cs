namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class VehiclesUsedEntities_add_source : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VehiclesUsedEntities_add_source));

        public override void Up()
        {
            AddColumn("dbo.VehiclesUsedEntities", "Source", c => c.Int(nullable: false));
        }

        public override void Down()
        {
            DropColumn("dbo.VehiclesUsedEntities", "Source");
        }

        string IMigrationMetadata.Id
        {
            get
            {
                return "201703052134258_VehiclesUsedEntities_add_source";
            }
        }

        string IMigrationMetadata.Source
        {
            get
            {
                return null;
            }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                return Resources.GetString("Target");
            }
        }
    }
}
