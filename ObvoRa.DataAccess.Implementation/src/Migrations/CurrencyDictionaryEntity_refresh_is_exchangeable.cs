/*
 * Marks a fixed list of currency codes as exchangeable in the currency dictionary, using one raw
 * SQL statement instead of model-driven schema operations. No table, column or index changes.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyDictionaryEntity_refresh_is_exchangeable : DbMigration
    {
        public override void Up()
        {
            // Codes not in the list are left untouched, not set to 0. Codes with no matching row
            // are ignored, and running the statement again gives the same result.
            Sql(@"Update dbo.CurrencyDictionaryEntities Set IsExchangeable = 1 Where CurrencyCode In (
                'PLN',
                'EUR',
                'BYR',
                'BGN',
                'HRK',
                'CZK',
                'DKK',
                'ISK',
                'CHF',
                'LTL',
                'LVL',
                'NOK',
                'RUB',
                'RON',
                'CSD',
                'SEK',
                'UAH',
                'HUF',
                'GBP',
                'AUD',
                'BRL',
                'CLP',
                'CNY',
                'USD',
                'INR',
                'IDR',
                'ILS',
                'JPY',
                'CAD',
                'KRW',
                'KPW',
                'CUC',
                'MYR',
                'MXN',
                'NZD',
                'ZAR',
                'SGD',
                'THB',
                'TRY')");
        }
        
        /// <summary>
        /// Reverting runs no statements, so IsExchangeable values set by Up stay as they are.
        /// </summary>
        public override void Down()
        {
        }
    }
}
