/*
 * Changes no schema: the empty Up and Down only record this migration in the history table.
 */
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class Merge_migration_12_02 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
