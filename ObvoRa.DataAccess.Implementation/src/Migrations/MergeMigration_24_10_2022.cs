/*
 * Records a model snapshot with no schema change, so Up and Down are both empty.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MergeMigration_24_10_2022 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
