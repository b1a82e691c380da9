/*
 * Up and Down are both empty, so applying or reverting this migration leaves the database schema
 * unchanged.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverActivityEntity_add_new_index : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
