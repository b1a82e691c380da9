/*
 * Updates Poland's 2021 minimal rates with two SQL statements: one built from the whole-trip rate
 * and tagged Overall, and one built from the hour rate and tagged PerHour. Down is empty, so
 * rolling back leaves the updated rates in place.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class NewPolishMinimalRates_2021 : DbMigration
    {
        public override void Up()
        {
            //whole trip rate
            Sql(MinimalCountryRateConfiguration.GetPolandRateFor2021().ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.Overall));

            //hour rate
            Sql(MinimalCountryRateConfiguration.GetPolandHourRateFor2021().ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour));

        }
        
        public override void Down()
        {
        }
    }
}
