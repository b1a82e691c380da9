namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class Trips_remove_city_dictionary : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Trips_remove_city_dictionary));
        
        string IMigrationMetadata.Id
        {
            get { return "201512071629244_Trips_remove_city_dictionary"; }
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
