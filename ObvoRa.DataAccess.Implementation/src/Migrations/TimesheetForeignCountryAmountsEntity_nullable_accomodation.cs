/*
 * Makes the accommodation columns of dbo.TimesheetForeignCountryAmountsEntities accept NULL, and
 * Down makes them required again. Two of the five columns are indexed currency id columns. Their
 * indexes are dropped before the columns change and recreated afterwards, because SQL Server will
 * not alter a column that an index depends on. The unindexed counter and amount columns are
 * altered without that step.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetForeignCountryAmountsEntity_nullable_accomodation : DbMigration
    {
        public override void Up()
        {
            // Both indexes are dropped first so that the later AlterColumn calls on these two
            // columns are not blocked.
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "AccomodationAmountInHomelandCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId" });
            // Leaving out nullable: false is what allows NULL. The amount columns keep precision
            // 18 and scale 2, so a value such as 1234567890123456.78 still fits.
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationCounter", c => c.Int());
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrency", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId", c => c.Int());
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrency", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId", c => c.Int());
            // The indexes are rebuilt only after all five columns have their new types.
            CreateIndex("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId");
            CreateIndex("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId");
        }
        
        public override void Down()
        {
            // Down drops the same two indexes in the reverse order of Up's CreateIndex calls.
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "AccomodationAmountInHomelandCurrencyCurrencyId" });
            // Setting NOT NULL fails if any row holds NULL in these columns, so such rows must be
            // filled in before rolling back.
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId", c => c.Int(nullable: false));
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrency", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId", c => c.Int(nullable: false));
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrency", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationCounter", c => c.Int(nullable: false));
            // The indexes are recreated on the required columns, so rollback ends with the same
            // index set it started with.
            CreateIndex("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId");
            CreateIndex("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId");
        }
    }
}
