namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewQuaterExchangeRates_09_03_22 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewQuaterExchangeRates_09_03_22));
        
        string IMigrationMetadata.Id
        {
            get { return "202203091039512_NewQuaterExchangeRates_09_03_22"; }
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
