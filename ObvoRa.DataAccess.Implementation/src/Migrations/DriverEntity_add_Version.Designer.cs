namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class DriverEntity_add_Version : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverEntity_add_Version));
        
        string IMigrationMetadata.Id
        {
            get { return "202201191033454_DriverEntity_add_Version"; }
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
