/*
 * Links the timesheet foreign-country accommodation part table to the country dictionary through a
 * new CountryId column, with an index and foreign key; Down removes them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmountsForeignCountryAccomodationPartEntity_add_Country : DbMigration
    {
        public override void Up()
        {
            // Nullable with no default, so existing rows get NULL and pass the new foreign key.
            AddColumn("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "CountryId", c => c.Int());
            CreateIndex("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "CountryId");
            AddForeignKey("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "CountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
        
        public override void Down()
        {
            // The constraint goes first because the indexed column cannot be dropped while it is
            // referenced.
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", new[] { "CountryId" });
            DropColumn("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "CountryId");
        }
    }
}
