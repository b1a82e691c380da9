namespace ObvoRa.DataAccess.Implementation.Migrations
{
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class FranceNewRates_05_2023 : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(FranceNewRates_05_2023));
		
		string IMigrationMetadata.Id
		{
			get { return "202306141246250_FranceNewRates_05_2023"; }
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
            var minimalCountryRateConfigurationId = 17;
			foreach (var minimalCountryRateConfigurationValue in MinimalCountryRateConfiguration.GetFranceRatesForMay2023())
            {
                this.Sql(minimalCountryRateConfigurationValue.ToUpdateSql(minimalCountryRateConfigurationId));
			}
		}

        public override void Down()
		{
		}
	}
}
