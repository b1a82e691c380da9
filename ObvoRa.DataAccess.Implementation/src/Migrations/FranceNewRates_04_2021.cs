namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FranceNewRates_04_2021 : DbMigration
    {
        public override void Up()
        {
            var franceCountryCode = 17;
            MinimalCountryRateConfiguration.GetFranceRatesForApril2021().ForEach(x => this.Sql(x.ToUpdateSql(franceCountryCode)));
            this.Sql(MinimalCountryRateConfiguration.GetFranceAdditionForApril2021().ToUpdateSql(franceCountryCode));
        }
        
        public override void Down()
        {
        }
    }
}
