/*
 * Applying this migration changes no schema, because Up and Down are empty; it only records the
 * migration in history.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Merge_migration_23_01_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
