/*
 * Up and Down are both empty, so applying it only records its Id and model snapshot in history.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MergedDriverActivityEntities_add_index : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
