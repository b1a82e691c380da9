namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MergedDriverActivityEntity_add_DriverTachographChartId : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MergedDriverActivityEntity_add_DriverTachographChartId));
        
        string IMigrationMetadata.Id
        {
            get { return "202004060945497_MergedDriverActivityEntity_add_DriverTachographChartId"; }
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
