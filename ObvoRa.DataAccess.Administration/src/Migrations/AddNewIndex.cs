/*
 * Makes no schema change: Up and Down are both empty, so applying or reverting alters no tables.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddNewIndex : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
