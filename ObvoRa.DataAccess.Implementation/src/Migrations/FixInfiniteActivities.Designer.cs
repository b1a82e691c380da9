namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class FixInfiniteActivities : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixInfiniteActivities));
        
        string IMigrationMetadata.Id
        {
            get { return "202101191513017_FixInfiniteActivities"; }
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
