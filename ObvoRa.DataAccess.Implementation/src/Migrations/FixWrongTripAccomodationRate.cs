using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FixWrongTripAccomodationRate : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"UPDATE TripAllowanceEntities SET AllowanceAccomodationRate = 67.50 Where CountryId = 1 And DateFrom = '2023-01-01' And DateTo Is Null And AllowanceAccomodationRate = 57.00", false);
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202301031150100_FixWrongTripAccomodationRate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(FixWrongTripAccomodationRate));
    }
}
