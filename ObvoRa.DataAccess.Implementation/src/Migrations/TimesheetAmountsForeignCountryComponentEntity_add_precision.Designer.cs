namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TimesheetAmountsForeignCountryComponentEntity_add_precision : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetAmountsForeignCountryComponentEntity_add_precision));
        
        string IMigrationMetadata.Id
        {
            get { return "201608181608448_TimesheetAmountsForeignCountryComponentEntity_add_precision"; }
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
