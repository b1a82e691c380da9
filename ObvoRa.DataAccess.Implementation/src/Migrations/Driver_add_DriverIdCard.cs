/*
 * Adds an ID card number and its issuing country to drivers. It sets the homeland country on
 * existing rows, then indexes the country column and links it to the country dictionary.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Driver_add_DriverIdCard : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "DriverIdCardNumber", c => c.String());
            AddColumn("dbo.DriverEntities", "DriverIdCardNumberIssuingCountryId", c => c.Int(nullable: false));
            // This runs before the foreign key is created, so existing drivers reference a real
            // country. The update fails if more than one country has Homeland = 1, or if none
            // does.
            Sql("Update DriverEntities Set DriverIdCardNumberIssuingCountryId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where Homeland = 1)");
            CreateIndex("dbo.DriverEntities", "DriverIdCardNumberIssuingCountryId");
            AddForeignKey("dbo.DriverEntities", "DriverIdCardNumberIssuingCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DriverEntities", "DriverIdCardNumberIssuingCountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.DriverEntities", new[] { "DriverIdCardNumberIssuingCountryId" });
            DropColumn("dbo.DriverEntities", "DriverIdCardNumberIssuingCountryId");
            DropColumn("dbo.DriverEntities", "DriverIdCardNumber");
        }
    }
}
