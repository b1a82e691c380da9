namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverContract_add_HomelandTaxResidence : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContract_add_HomelandTaxResidence));
        
        string IMigrationMetadata.Id
        {
            get { return "202304041500401_DriverContract_add_HomelandTaxResidence"; }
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
