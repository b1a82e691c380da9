using System.CodeDom.Compiler;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class EnableNullableDatesForGpsData : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EnableNullableDatesForGpsData));
        
        string IMigrationMetadata.Id
        {
            get { return "201812071501347_EnableNullableDatesForGpsData"; }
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
