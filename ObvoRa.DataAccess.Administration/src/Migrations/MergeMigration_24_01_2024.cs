/*
 * Neither Up nor Down changes anything, so applying or reverting this migration leaves the schema
 * untouched.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class MergeMigration_24_01_2024 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
