using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FixDubledVehicleActivities : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixDubledVehicleActivities));
        
        string IMigrationMetadata.Id
        {
            get { return "201806061331449_FixDubledVehicleActivities"; }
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
