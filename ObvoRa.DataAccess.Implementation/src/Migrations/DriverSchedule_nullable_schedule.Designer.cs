namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverSchedule_nullable_schedule : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverSchedule_nullable_schedule));
        
        string IMigrationMetadata.Id
        {
            get { return "201808020951294_DriverSchedule_nullable_schedule"; }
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
