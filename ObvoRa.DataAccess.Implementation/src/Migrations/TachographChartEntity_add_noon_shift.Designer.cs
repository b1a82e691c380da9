namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TachographChartEntity_add_noon_shift : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChartEntity_add_noon_shift));
        
        string IMigrationMetadata.Id
        {
            get { return "201710300006092_TachographChartEntity_add_noon_shift"; }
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
