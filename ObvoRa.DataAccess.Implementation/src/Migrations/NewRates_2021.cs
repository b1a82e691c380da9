namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewRates_2021 : DbMigration
    {
        public override void Up()
        {
            int countryCode = 1;
            foreach (var e in MinimalCountryRateConfiguration.GetAustriaRatesTransportOfPeopleForJanuary2021()) {
                var txt = e.ToUpdateSql(countryCode);
                this.Sql(txt);
            }

            countryCode = 18;
            foreach (var e in MinimalCountryRateConfiguration.GetFinalndRatesForFebruary2021()) {
                var txt = e.ToUpdateSql(countryCode);
                this.Sql(txt);
            }          
        }
        
        public override void Down()
        {
        }
    }
}
