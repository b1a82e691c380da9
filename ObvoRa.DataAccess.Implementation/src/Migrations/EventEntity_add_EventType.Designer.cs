namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class EventEntity_add_EventType : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EventEntity_add_EventType));
        
        string IMigrationMetadata.Id
        {
            get { return "201907021551168_EventEntity_add_EventType"; }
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
