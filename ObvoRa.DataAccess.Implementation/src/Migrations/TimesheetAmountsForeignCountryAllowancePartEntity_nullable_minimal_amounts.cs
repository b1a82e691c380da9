/*
 * Makes four minimal-level columns of the allowance part table nullable: two amounts and two
 * currency ids. Their types stay decimal(18,2) and int. Up and Down both follow the same order:
 * drop the two indexes on the currency-id columns, alter the columns, then rebuild the indexes.
 * Down sets the columns back to NOT NULL.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmountsForeignCountryAllowancePartEntity_nullable_minimal_amounts : DbMigration
    {
        public override void Up()
        {
            // The indexes come off first because SQL Server refuses to alter a column that an
            // index depends on, and CreateIndex at the end restores them.
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "MinimalLevelRateInCountryCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "MinimalLevelInCountryCurrencyCurrencyId" });
            // Only nullability changes here: precision 18 and scale 2 stay the same, so stored
            // amounts keep their values.
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrency", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrencyCurrencyId", c => c.Int());
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrency", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrencyCurrencyId", c => c.Int());
            CreateIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrencyCurrencyId");
            CreateIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrencyCurrencyId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "MinimalLevelInCountryCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "MinimalLevelRateInCountryCurrencyCurrencyId" });
            // Restoring NOT NULL needs every row to hold a value in these four columns, and SQL
            // Server rejects the alter if any row still holds NULL.
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrencyCurrencyId", c => c.Int(nullable: false));
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrency", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrencyCurrencyId", c => c.Int(nullable: false));
            AlterColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrency", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // The indexes are rebuilt after the alters on the same two columns Up uses, so Down
            // leaves the index set as it was before Up.
            CreateIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrencyCurrencyId");
            CreateIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrencyCurrencyId");
        }
    }
}
