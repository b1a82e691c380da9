namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddSourceColumnToVehicleOutOfScope : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddSourceColumnToVehicleOutOfScope));
        
        string IMigrationMetadata.Id
        {
            get { return "202101221112427_AddSourceColumnToVehicleOutOfScope"; }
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
