/*
 * Makes no schema or data change: both Up and Down are empty, so applying or reverting it only
 * records the migration.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyExchangeRateEntity_exchange_rate_for_II_quarter_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
