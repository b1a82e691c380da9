/*
 * Up and Down are both empty, so applying this migration changes no schema and only records its
 * model snapshot.
 */
using System.Data.Entity.Migrations;
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class MergeMigration_05_12_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
