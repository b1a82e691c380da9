/*
 * Records a model snapshot with no schema change, since Up and Down are both empty.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyQuarterExchangeRateEntity_exchange_rate_for_II_quarter_2017 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
