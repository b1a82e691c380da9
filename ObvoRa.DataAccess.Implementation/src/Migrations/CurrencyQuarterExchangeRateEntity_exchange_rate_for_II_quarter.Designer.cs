namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_II_quarter : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CurrencyQuarterExchangeRateEntity_exchange_rate_for_II_quarter));
        
        string IMigrationMetadata.Id
        {
            get { return "201605090734299_CurrencyQuarterExchangeRateEntity_exchange_rate_for_II_quarter"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
