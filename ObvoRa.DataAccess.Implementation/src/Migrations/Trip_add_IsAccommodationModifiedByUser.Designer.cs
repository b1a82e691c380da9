namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Trip_add_IsAccommodationModifiedByUser : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Trip_add_IsAccommodationModifiedByUser));
        
        string IMigrationMetadata.Id
        {
            get { return "201803131955047_Trip_add_IsAccommodationModifiedByUser"; }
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
