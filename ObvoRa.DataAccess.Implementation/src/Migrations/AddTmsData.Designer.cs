namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddTmsData : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTmsData));
        
        string IMigrationMetadata.Id
        {
            get { return "202201170750593_AddTmsData"; }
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
