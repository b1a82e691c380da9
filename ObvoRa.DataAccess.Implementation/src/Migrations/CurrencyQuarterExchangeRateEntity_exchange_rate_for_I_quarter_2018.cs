/*
 * Empty migration: Up and Down run no SQL, so applying or reverting it only moves the migration
 * history.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_I_quarter_2018 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
