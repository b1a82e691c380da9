namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class OutOfScope_IsModifiedByUser : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(OutOfScope_IsModifiedByUser));
        
        string IMigrationMetadata.Id
        {
            get { return "201512102344516_OutOfScope_IsModifiedByUser"; }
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
