/*
 * Writes new minimal rate configuration for Germany, France and Holland. Each rate object builds
 * its own update SQL from the country code that the statement matches on. Germany receives January
 * 2021 allowance and accommodation values plus rates for January and July of 2021 and 2022. France
 * receives a list of rates and Holland a single rate. Down is empty, so the rates persist after
 * rollback.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class NewRates_01_2021 : DbMigration
    {
        public override void Up()
        {
            int germanyCountryCode = 13;

            // Allowance and accommodation are written before the four dated rates, each as a
            // separate statement.
            Sql(MinimalCountryRateConfiguration.GetGermanyAllowanceForJanuary2021(-1L).ToUpdateSql(germanyCountryCode));
            Sql(MinimalCountryRateConfiguration.GetGermanyAccommodationForJanuary2021(-1L).ToUpdateSql(germanyCountryCode));
            Sql(MinimalCountryRateConfiguration.GetGermanyRateForJanuary2021().ToUpdateSql(germanyCountryCode));
            Sql(MinimalCountryRateConfiguration.GetGermanyRateForJuly2021().ToUpdateSql(germanyCountryCode));
            Sql(MinimalCountryRateConfiguration.GetGermanyRateForJanuary2022().ToUpdateSql(germanyCountryCode));
            Sql(MinimalCountryRateConfiguration.GetGermanyRateForJuly2022().ToUpdateSql(germanyCountryCode));

            int franceCountryCode = 17;

            // One Sql call is queued per list element, in list order, all with code 17.
            MinimalCountryRateConfiguration
                .GetFranceRatesForJanuary2021()
                .ForEach(x => Sql(x.ToUpdateSql(franceCountryCode)));

            int hollandCountryCode = 38;
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJanuary2021().ToUpdateSql(hollandCountryCode));
        }
        
        public override void Down()
        {
        }
    }
}
