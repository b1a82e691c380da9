/*
 * Adds a required integer DisplayOrderPriority column to CurrencyDictionaryEntities on upgrade,
 * and Down drops it, discarding the stored priorities.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Trips_currency_display_priority : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CurrencyDictionaryEntities", "DisplayOrderPriority", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CurrencyDictionaryEntities", "DisplayOrderPriority");
        }
    }
}
