#pragma warning disable 1591

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class DriverActivityEntity_add_new_index : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverActivityEntity_add_new_index));
        
        string IMigrationMetadata.Id
        {
            get { return "201606021037445_DriverActivityEntity_add_new_index"; }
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
