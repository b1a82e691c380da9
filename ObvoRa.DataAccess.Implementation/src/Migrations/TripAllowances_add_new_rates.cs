namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TripAllowances_add_new_rates : DbMigration
    {
        public override void Up()
        {
            // Update DateTo when exist any open DateTo rates
            Sql(@"IF (SELECT Count(0) FROM TripAllowanceEntities WHERE CountryId = 1 And DateFrom >= '2022-07-28') = 0 AND
                      (SELECT Count(0) FROM TripAllowanceEntities WHERE CountryId = 1 And DateTo >= '2022-07-28') = 0
            BEGIN
                UPDATE TripAllowanceEntities SET DateTo = '2022-07-27' WHERE CountryId = 1 AND DateTo IS NULL
            END");

            // Add new rates
            Sql(@"IF (SELECT Count(0) FROM TripAllowanceEntities WHERE CountryId = 1 And DateFrom >= '2022-07-28') = 0 AND
                      (SELECT Count(0) FROM TripAllowanceEntities WHERE CountryId = 1 And DateTo >= '2022-07-28') = 0 AND
                      (SELECT Count(0) FROM CurrencyDictionaryEntities WHERE CurrencyDictionaryEntityId = 1) = 1
            BEGIN
                INSERT INTO TripAllowanceEntities
            (AllowanceAccomodationCurrencyId, AllowanceAccomodationRate, AllowanceCurrencyId, AllowanceHotelLimitationCurrencyId, AllowanceHotelLimitationRate, AllowanceRate, CountryId, DateFrom, CustomerId)
            VALUES (1, 57, 1, 1, 600, 38, 1, '2022-07-28', 0)
            END");
        }
        
        public override void Down()
        {
        }
    }
}
