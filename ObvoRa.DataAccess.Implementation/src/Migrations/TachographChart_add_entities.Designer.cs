namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class TachographChart_add_entities : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChart_add_entities));
        
        string IMigrationMetadata.Id
        {
            get { return "201702272222544_TachographChart_add_entities"; }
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
