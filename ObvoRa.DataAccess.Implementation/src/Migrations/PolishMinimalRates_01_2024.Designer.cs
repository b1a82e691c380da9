namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class PolishMinimalRates_01_2024 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PolishMinimalRates_01_2024));
        
        string IMigrationMetadata.Id
        {
            get { return "202312282118393_PolishMinimalRates_01_2024"; }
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
