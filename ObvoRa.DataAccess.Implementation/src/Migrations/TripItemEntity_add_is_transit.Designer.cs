namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TripItemEntity_add_is_transit : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripItemEntity_add_is_transit));
        
        string IMigrationMetadata.Id
        {
            get { return "201608171023195_TripItemEntity_add_is_transit"; }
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
