/*
 * Up and Down are both empty, so applying or reverting this migration alters no table or column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_I_quarter : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
