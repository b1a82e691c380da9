namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TachographChartEntity_add_distance_radius : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChartEntity_add_distance_radius));
        
        string IMigrationMetadata.Id
        {
            get { return "201905171029106_TachographChartEntity_add_distance_radius"; }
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
