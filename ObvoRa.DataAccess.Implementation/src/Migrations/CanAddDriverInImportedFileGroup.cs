/*
 * Adds a non-nullable boolean CanAddDriver column to ImportedFileGroupEntities in Up; Down drops
 * it again, so any values stored in it are lost on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CanAddDriverInImportedFileGroup : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ImportedFileGroupEntities", "CanAddDriver", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileGroupEntities", "CanAddDriver");
        }
    }
}
