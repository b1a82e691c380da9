/*
 * Has no schema effect: Up and Down are both empty, so applying or reverting it issues no database
 * operations.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_II_quarter : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
