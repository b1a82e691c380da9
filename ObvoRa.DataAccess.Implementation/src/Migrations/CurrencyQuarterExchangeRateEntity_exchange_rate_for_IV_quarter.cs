/*
 * Up and Down are both empty, so applying or reverting this migration alters no tables or data.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_IV_quarter : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
