namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TimesheetAmounts_add_IsEndContractPart : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetAmounts_add_IsEndContractPart));
        
        string IMigrationMetadata.Id
        {
            get { return "202303081141072_TimesheetAmounts_add_IsEndContractPart"; }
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
