/*
 * Applies no schema or data change; Up and Down are both empty.
 */
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class MergeMigration_31_01_2019 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
