using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverContract_add_SanitatityOptions : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContract_add_SanitatityOptions));
        
        string IMigrationMetadata.Id
        {
            get { return "202309110722015_DriverContract_add_SanitatityOptions"; }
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
