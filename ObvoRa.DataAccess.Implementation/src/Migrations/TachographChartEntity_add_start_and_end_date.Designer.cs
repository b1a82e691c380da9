namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TachographChartEntity_add_start_and_end_date : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChartEntity_add_start_and_end_date));
        
        string IMigrationMetadata.Id
        {
            get { return "201710311653068_TachographChartEntity_add_start_and_end_date"; }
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
