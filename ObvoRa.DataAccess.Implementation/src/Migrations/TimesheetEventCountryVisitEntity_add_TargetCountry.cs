/*
 * Links each country visit to an optional target country through a nullable, indexed foreign key
 * to CountryDictionaryEntities; Down removes all three pieces.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetEventCountryVisitEntity_add_TargetCountry : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing rows get NULL and still satisfy the foreign key added below.
            AddColumn("dbo.TimesheetEventCountryVisitEntities", "TargetCountryId", c => c.Int());
            CreateIndex("dbo.TimesheetEventCountryVisitEntities", "TargetCountryId");
            AddForeignKey("dbo.TimesheetEventCountryVisitEntities", "TargetCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
        
        public override void Down()
        {
            // The constraint goes first, then the index, because the column cannot be dropped
            // while they reference it.
            DropForeignKey("dbo.TimesheetEventCountryVisitEntities", "TargetCountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.TimesheetEventCountryVisitEntities", new[] { "TargetCountryId" });
            DropColumn("dbo.TimesheetEventCountryVisitEntities", "TargetCountryId");
        }
    }
}
