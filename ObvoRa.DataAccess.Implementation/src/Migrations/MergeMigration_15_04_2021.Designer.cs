namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class MergeMigration_15_04_2021 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MergeMigration_15_04_2021));
        
        string IMigrationMetadata.Id
        {
            get { return "202104151553362_MergeMigration_15_04_2021"; }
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
