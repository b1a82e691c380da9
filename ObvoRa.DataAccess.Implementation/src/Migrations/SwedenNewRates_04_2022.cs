/*
 * Reworks nation 44's minimal rate values. It deletes one 10.0 value, then runs statements from
 * GetSwedenRatesForNovember2020 followed by those from GetSwedenRatesForApril2022. Down is empty.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    public partial class SwedenNewRates_04_2022 : DbMigration
    {
        public override void Up()
        {
            // Both RateValue and DateFrom must match, so 10.0 values with other dates are kept.
            Sql(@"Delete From MinimalCountryRateConfigurationValuesEntities Where MinimalCountryRateConfigurationEntityId = (Select MinimalCountryRateConfigurationEntityId From MinimalCountryRateConfigurationEntities Where CountryId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where NationId = 44)) And RateValue = 10.0 And DateFrom = '2022-02-02'");
            var swdNationId = 44;
            foreach (MinimalCountryRateConfigurationValuesEntity rate in MinimalCountryRateConfiguration.GetSwedenRatesForNovember2020())
            {
                Sql(rate.ToUpdateSql(swdNationId));
            }

            // These statements are queued after the November set and run after it.
            foreach (MinimalCountryRateConfigurationValuesEntity rate in MinimalCountryRateConfiguration.GetSwedenRatesForApril2022())
            {
                Sql(rate.ToUpdateSql(swdNationId));
            }
        }
        
        public override void Down()
        {
        }
    }
}
