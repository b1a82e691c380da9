namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UserModifiedDriverActivityEntities_remove_no_data : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UserModifiedDriverActivityEntities_remove_no_data));

        public override void Up()
        {
            Sql("Delete UserModifiedDriverActivityEntities Where Type = 4");
        }

        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get
            {
                return "201703060908589_UserModifiedDriverActivityEntities_remove_no_data";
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
