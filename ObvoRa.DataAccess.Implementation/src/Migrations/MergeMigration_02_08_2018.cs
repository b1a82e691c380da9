/*
 * Up and Down are both empty, so applying or reverting this migration changes no schema or data.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MergeMigration_02_08_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
