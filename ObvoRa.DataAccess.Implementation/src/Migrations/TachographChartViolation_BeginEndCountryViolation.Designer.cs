namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TachographChartViolation_BeginEndCountryViolation : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChartViolation_BeginEndCountryViolation));
        
        string IMigrationMetadata.Id
        {
            get { return "202010221454095_TachographChartViolation_BeginEndCountryViolation"; }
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
