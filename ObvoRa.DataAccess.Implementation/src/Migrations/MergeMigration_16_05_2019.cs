/*
 * Neither Up nor Down has any steps, so applying or reverting alters no schema.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MergeMigration_16_05_2019 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
