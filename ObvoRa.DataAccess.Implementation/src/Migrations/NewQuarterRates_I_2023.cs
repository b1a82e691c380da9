using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewQuarterRates_I_2023 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202212230916261_NewQuarterRates_I_2023"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(NewQuarterRates_I_2023));
    }
}
