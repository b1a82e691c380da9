namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class PolishMinimalRates_07_2023 : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(PolishMinimalRates_07_2023));
		
		string IMigrationMetadata.Id
		{
			get { return "202306291004449_PolishMinimalRates_07_2023"; }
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
			var minimalDayRateConfigurationValue = MinimalCountryRateConfiguration.GetPolandRateForJuly2023();
            this.Sql(minimalDayRateConfigurationValue.ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.Overall));
            var minimalHourRateConfigurationValue = MinimalCountryRateConfiguration.GetPolandHourRateForJuly2023();
            this.Sql(minimalHourRateConfigurationValue.ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour));
		}
		
		public override void Down()
		{
		}
	}
}
