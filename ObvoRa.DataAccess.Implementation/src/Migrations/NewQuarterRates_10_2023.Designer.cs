namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class NewQuarterRates_10_2023 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewQuarterRates_10_2023));
        
        string IMigrationMetadata.Id
        {
            get { return "202310031105197_NewQuarterRates_10_2023"; }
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
