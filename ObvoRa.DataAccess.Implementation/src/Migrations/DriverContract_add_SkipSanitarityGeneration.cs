using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class DriverContract_add_SkipSanitarityGeneration : DbMigration
    {
        /// <summary>
        /// Existing contracts get false, because the column is non-nullable.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "SkipSanitarityGeneration", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "SkipSanitarityGeneration");
        }
    }
}
