/*
 * Empty migration: Up and Down change no schema, so running it only adds or removes its migration
 * history entry.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class MergeMigration_27_10_2022 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
