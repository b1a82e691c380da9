namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class StartPlaceHoursShiftConfiguration_convert_to_timespan : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(StartPlaceHoursShiftConfiguration_convert_to_timespan));
        
        string IMigrationMetadata.Id {
            get { return "201812111700413_StartPlaceHoursShiftConfiguration_convert_to_timespan"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
