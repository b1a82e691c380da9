using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class CurrencyExchangeRateEntity_new_rates_01_04_2019 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201904021116375_CurrencyExchangeRateEntity_new_rates_01_04_2019"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(CurrencyExchangeRateEntity_new_rates_01_04_2019));
    }
}
