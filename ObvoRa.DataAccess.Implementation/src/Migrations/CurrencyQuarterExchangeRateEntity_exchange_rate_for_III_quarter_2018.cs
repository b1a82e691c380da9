/*
 * Migration with empty Up and Down, so applying or reverting it changes no schema or data.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_III_quarter_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
