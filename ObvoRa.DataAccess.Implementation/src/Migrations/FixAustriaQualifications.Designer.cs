namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class FixAustriaQualifications : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixAustriaQualifications));
        
        string IMigrationMetadata.Id
        {
            get { return "202101271152162_FixAustriaQualifications"; }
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
