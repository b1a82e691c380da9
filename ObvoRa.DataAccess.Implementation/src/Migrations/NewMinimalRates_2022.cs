namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewMinimalRates_2022 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewMinimalRates_2022));

        string IMigrationMetadata.Id
        {
            get { return "202201111647321_NewMinimalRates_2022"; }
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
            // France
            var franceCountryCode = 17;
            MinimalCountryRateConfiguration.GetFranceRatesForJanuary2022()
                .ForEach(x => Sql(x.ToUpdateSql(franceCountryCode), suppressTransaction: false));

            var finlandNationCode = 18;
            MinimalCountryRateConfiguration.GetFinalndRatesForOctober2021()
                .ForEach(x => Sql(x.ToUpdateSql(finlandNationCode), suppressTransaction: false));

            // Holland
            var countryCode = 38;
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJanuary2022().ToUpdateSql(countryCode), suppressTransaction: false);
        }
        
        public override void Down()
        {
        }
    }
}
