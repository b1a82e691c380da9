/*
 * Marks a migration step whose empty Up and Down leave the schema unchanged when applied or
 * reverted.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfiguration_add_new_configuration : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
