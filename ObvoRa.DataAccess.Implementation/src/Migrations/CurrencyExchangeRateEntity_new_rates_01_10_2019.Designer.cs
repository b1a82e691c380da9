namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class CurrencyExchangeRateEntity_new_rates_01_10_2019 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CurrencyExchangeRateEntity_new_rates_01_10_2019));
        
        string IMigrationMetadata.Id
        {
            get { return "201910011239041_CurrencyExchangeRateEntity_new_rates_01_10_2019"; }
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
