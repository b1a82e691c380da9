/*
 * Sets CountryDictionaryEntities.CurrencyId per NationId through fifty-five unguarded UPDATE
 * statements covering 52 distinct NationIds. Statements run in order, so for a repeated NationId
 * the last one wins; NationId 40 appears four times, each time with CurrencyId 1. NationIds 20, 50
 * and 51 have no statement, so rows with those ids keep their CurrencyId, and a NationId with no
 * row simply updates nothing. Down is empty, so reverting does not restore earlier currencies.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RefreshCountryCurrency : DbMigration
    {
        /// <summary>
        /// Every value is a literal id, so nothing is looked up; running Up again rewrites the same
        /// values.
        /// </summary>
        public override void Up()
        {
            // First of four identical updates for NationId 40; the copies further down change
            // nothing after this one.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 1 Where NationId = 40");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 3 Where NationId = 2");
            // CurrencyId 2 is assigned to many nations here, including 17 and 13, whose rate
            // migrations have later ids and insert their rows with currency 2.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 3");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 28 Where NationId = 4");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 1");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 30 Where NationId = 5");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 6");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 4 Where NationId = 9");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 32 Where NationId = 8");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 5 Where NationId = 7");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 6 Where NationId = 25");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 11");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 52");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 7 Where NationId = 12");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 8 Where NationId = 14");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 16");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 18");
            // NationId 17 gets CurrencyId 2, matching the RateCurrencyId used for its minimal rate
            // values.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 17");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 23");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 39 Where NationId = 22");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 15");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 38");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 27");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 9 Where NationId = 28");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 51 Where NationId = 29");
            // NationIds 19 and 10 both get CurrencyId 10, so this mapping gives one currency to
            // several nations.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 10 Where NationId = 19");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 11 Where NationId = 31");
            // Repeat of the NationId 40 update with the same value.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 1 Where NationId = 40");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 30");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 12 Where NationId = 32");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 13 Where NationId = 36");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 33");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 14 Where NationId = 35");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 34");
            // NationId 13 gets CurrencyId 2, the same currency its allowance and accommodation
            // rows use.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 13");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 15 Where NationId = 37");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 39");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 16 Where NationId = 43");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 17 Where NationId = 41");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 42");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 18 Where NationId = 53");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 45");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 46");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 10 Where NationId = 10");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 19 Where NationId = 44");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 78 Where NationId = 55");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 82 Where NationId = 48");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 83 Where NationId = 47");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 20 Where NationId = 49");
            // Third NationId 40 update, same value.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 1 Where NationId = 40");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 85 Where NationId = 54");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 21 Where NationId = 24");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 22 Where NationId = 21");
            Sql("Update CountryDictionaryEntities Set CurrencyId = 2 Where NationId = 26");
            // Last NationId 40 update; as the final statement for that id, its value is the one
            // that stays.
            Sql("Update CountryDictionaryEntities Set CurrencyId = 1 Where NationId = 40");
        }
        
        /// <summary>
        /// Empty: previous CurrencyId values are not saved anywhere, so there is nothing to restore
        /// on rollback.
        /// </summary>
        public override void Down()
        {
        }
    }
}
