namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    using ObvoRa.DataAccess.Entities;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewMinimalRates_05_08_2021 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            int countryId = 6; //Belgium;
            foreach (MinimalCountryRateConfigurationValuesEntity configurationValuesEntity in MinimalCountryRateConfiguration.GetBelgiumRatesForJanuary2021())
            {
                Sql(configurationValuesEntity.ToUpdateSql(countryId));
            }

            countryId = 14; //Denmark
            foreach (MinimalCountryRateConfigurationValuesEntity configurationValuesEntity in MinimalCountryRateConfiguration.GetDenmarkRateForMarch2021())
            {
                Sql(configurationValuesEntity.ToUpdateSql(countryId));
            }


            countryId = 38; //Hollad
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJuly2021().ToUpdateSql(countryId));

            countryId = 37; //Norway
            Sql(MinimalCountryRateConfiguration.GetNorwayRateForJuly2021().ToUpdateSql(countryId));

            countryId = 17; //France
            foreach (MinimalCountryRateConfigurationValuesEntity configurationValuesEntity in MinimalCountryRateConfiguration.GetFranceRatesForMarch2020())
            {
                Sql(configurationValuesEntity.ToUpdateSql(countryId));
            }
        }
        
        public override void Down()
        {
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202108042257539_NewMinimalRates_05_08_2021"; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(NewMinimalRates_05_08_2021));
    }
}
