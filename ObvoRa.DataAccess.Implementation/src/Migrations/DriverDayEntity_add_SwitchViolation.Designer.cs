namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverDayEntity_add_SwitchViolation : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverDayEntity_add_SwitchViolation));
        
        string IMigrationMetadata.Id
        {
            get { return "201901250744338_DriverDayEntity_add_SwitchViolation"; }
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
