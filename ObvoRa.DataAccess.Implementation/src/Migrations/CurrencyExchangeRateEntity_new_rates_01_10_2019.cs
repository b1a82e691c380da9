/*
 * Entity Framework migration whose empty Up and Down change no schema when applied or reverted.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyExchangeRateEntity_new_rates_01_10_2019 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
