namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AustriaNewRates_2022 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AustriaNewRates_2022));
        
        string IMigrationMetadata.Id
        {
            get { return "202202011512474_AustriaNewRates_2022"; }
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
