namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class VehiclesUsedEntity_add_DistanceFromChart : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VehiclesUsedEntity_add_DistanceFromChart));
        
        string IMigrationMetadata.Id
        {
            get { return "201905161220576_VehiclesUsedEntity_add_DistanceFromChart"; }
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
