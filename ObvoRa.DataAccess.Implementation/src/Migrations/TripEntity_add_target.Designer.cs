namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TripEntity_add_target : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripEntity_add_target));
        
        string IMigrationMetadata.Id
        {
            get { return "201712181225248_TripEntity_add_target"; }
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
