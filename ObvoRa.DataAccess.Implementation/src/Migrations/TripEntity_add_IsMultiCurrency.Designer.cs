namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TripEntity_add_IsMultiCurrency : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripEntity_add_IsMultiCurrency));
        
        string IMigrationMetadata.Id
        {
            get { return "201905161525176_TripEntity_add_IsMultiCurrency"; }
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
