using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class DriverContract_add_SanitatityOptions : DbMigration
    {
        /// <summary>
        /// Both flags are non-nullable, so rows that already exist get false when the columns are
        /// added.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "SkipSanitarityInvoiceGeneration", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "SkipAccommodationInvoiceGeneration", c => c.Boolean(nullable: false));
        }
        
        /// <summary>
        /// Rolling back drops both columns and every stored flag value with them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "SkipAccommodationInvoiceGeneration");
            DropColumn("dbo.DriverContractEntities", "SkipSanitarityInvoiceGeneration");
        }
    }
}
