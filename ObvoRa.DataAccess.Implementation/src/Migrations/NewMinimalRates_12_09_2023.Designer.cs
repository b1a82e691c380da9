namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class NewMinimalRates_12_09_2023 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewMinimalRates_12_09_2023));
        
        string IMigrationMetadata.Id
        {
            get { return "202309122204341_NewMinimalRates_12_09_2023"; }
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
