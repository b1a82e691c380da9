namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CurrencyExchangeRateEntity_add_source : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CurrencyExchangeRateEntity_add_source));
        
        string IMigrationMetadata.Id
        {
            get { return "201608300821331_CurrencyExchangeRateEntity_add_source"; }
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
