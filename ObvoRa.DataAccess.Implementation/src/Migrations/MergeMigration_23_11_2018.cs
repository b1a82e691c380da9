/*
 * Has an empty Up and an empty Down, so applying or reverting it changes no schema or data and
 * only records its Id in the migration history.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MergeMigration_23_11_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
