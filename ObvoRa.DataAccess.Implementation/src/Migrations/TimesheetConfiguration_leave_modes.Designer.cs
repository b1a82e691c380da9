namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TimesheetConfiguration_leave_modes : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetConfiguration_leave_modes));
        
        string IMigrationMetadata.Id
        {
            get { return "202208172239180_TimesheetConfiguration_leave_modes"; }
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
