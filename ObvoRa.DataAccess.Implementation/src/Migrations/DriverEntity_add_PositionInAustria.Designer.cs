namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverEntity_add_PositionInAustria : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverEntity_add_PositionInAustria));
        
        string IMigrationMetadata.Id
        {
            get { return "201912171651231_DriverEntity_add_PositionInAustria"; }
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
