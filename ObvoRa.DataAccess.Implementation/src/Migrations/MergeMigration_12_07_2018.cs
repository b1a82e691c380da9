/*
 * Up and Down are both empty, so this migration changes neither schema nor data.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class MergeMigration_12_07_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
