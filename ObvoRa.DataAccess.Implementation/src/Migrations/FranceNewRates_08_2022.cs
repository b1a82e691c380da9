namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using InitialConfiguration;

    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FranceNewRates_08_2022 : DbMigration
    {
        public override void Up()
        {
            var countryId = 17;
            var configValues = MinimalCountryRateConfiguration.GetFranceRatesForAugust2022();

            foreach (var configValue in configValues)
            {
                Sql(configValue.ToUpdateSql(countryId));
            }
        }
        
        public override void Down()
        {
        }
    }
}
