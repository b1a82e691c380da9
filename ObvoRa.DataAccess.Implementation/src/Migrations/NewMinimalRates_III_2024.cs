namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewMinimalRates_III_2024 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "DriverQualificationsCzech", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsCzech", c => c.Int(nullable: false, defaultValue: 0));

            var countryIdCzechRepublic = 12;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetCzechRepublicRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdCzechRepublic));
            }
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetCzechRepublicRatesForJanuary2023())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdCzechRepublic));
            }

            var countryIdCroatia = 25;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetCroatiaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdCroatia));
            }

            var countryIdGreece = 23;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetGreeceRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdGreece));
            }

            var countryIdLatvia = 32;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetLatviaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdLatvia));
            }

            var countryIdMalta = 33;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetMaltaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdMalta));
            }

            var countryIdSpain = 15;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetSpainRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdSpain));
            }

            var countryIdRomania = 41;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetRomaniaRatesForJuly2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdRomania));
            }
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetRomaniaRatesForOctober2023())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdRomania));
            }

            var countryIdSlovenia = 46;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetSloveniaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdSlovenia));
            }

            var countryIdSlovakia = 45;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetSlovakiaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdSlovakia));
            }

            var countryIdPortugal = 39;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetPortugalRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdPortugal));
            }

            var countryIdLithuania = 31;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetLithuaniaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdLithuania));
            }
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsCzech");
            DropColumn("dbo.DriverContractEntities", "DriverQualificationsCzech");
        }
    }
}
