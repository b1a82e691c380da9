namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FranceNewRates_10_2021 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FranceNewRates_10_2021));

        string IMigrationMetadata.Id
        {
            get { return "202110021411103_FranceNewRates_10_2021"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            var franceCountryCode = 17;
            MinimalCountryRateConfiguration.GetFranceRatesForOctober2021()
                .ForEach(x => Sql(x.ToUpdateSql(franceCountryCode), suppressTransaction: false));
        }

        public override void Down()
        {
        }
    }
}
