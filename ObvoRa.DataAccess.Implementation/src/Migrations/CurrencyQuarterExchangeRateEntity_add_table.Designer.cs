namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class CurrencyQuarterExchangeRateEntity_add_table : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CurrencyQuarterExchangeRateEntity_add_table));
        
        string IMigrationMetadata.Id
        {
            get { return "201602110014504_CurrencyQuarterExchangeRateEntity_add_table"; }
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
