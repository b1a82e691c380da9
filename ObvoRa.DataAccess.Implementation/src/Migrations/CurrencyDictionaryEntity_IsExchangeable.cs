/*
 * Adds a required IsExchangeable flag to the currency dictionary table, then clears it for a fixed
 * list of currency codes so that every other existing row stays marked exchangeable. Up must add
 * the column before the update runs, because the update writes to it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyDictionaryEntity_IsExchangeable : DbMigration
    {
        public override void Up()
        {
            // The default of true fills every row already in the table, since a non-nullable
            // column needs a value for existing rows.
            AddColumn("dbo.CurrencyDictionaryEntities", "IsExchangeable", c => c.Boolean(nullable: false, defaultValue: true));
            // Rows whose CurrencyCode is in this list get 0 (false); a listed code with no row in
            // the table simply matches nothing.
            Sql(@"Update dbo.CurrencyDictionaryEntities Set IsExchangeable = 0 Where CurrencyCode In (
                'ALL',
                'MKD',
                'MDL',
                'AFN',
                'DZD',
                'AOA',
                'SAR',
                'ARS',
                'AMD',
                'AZN',
                'BDT',
                'BAM',
                'EGP',
                'ETB',
                'GEL',
                'IQD',
                'IRR',
                'YER',
                'JOD',
                'KHR',
                'QAR',
                'KZT',
                'KES',
                'KGS',
                'COP',
                'CDF',
                'CRC',
                'KWD',
                'LAK',
                'LBP',
                'LYD',
                'MAD',
                'MNT',
                'NGN',
                'OMR',
                'PKR',
                'PAB',
                'PEN',
                'XOF',
                'SYP',
                'TJS',
                'TZS',
                'TND',
                'TMT',
                'UYU',
                'UZS',
                'VEF',
                'VND',
                'AED')");
        }
        
        public override void Down()
        {
            // Dropping the column discards the per-currency values; running Up again restores only
            // the hard-coded list.
            DropColumn("dbo.CurrencyDictionaryEntities", "IsExchangeable");
        }
    }
}
