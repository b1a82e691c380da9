using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class AllowancesSanitarity : DbMigration
    {
        /// <summary>
        /// Each rate column is added or altered as nullable. The index is created before the
        /// foreign key on the same column.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.TripAllowanceEntities", "AllowanceSanitarityRate", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TripAllowanceEntities", "AllowanceSanitarityCurrencyId", c => c.Int());
            AlterColumn("dbo.TripAllowanceEntities", "AllowanceAccomodationRate", c => c.Decimal(precision: 18, scale: 2));
            AlterColumn("dbo.TripAllowanceEntities", "AllowanceHotelLimitationRate", c => c.Decimal(precision: 18, scale: 2));
            CreateIndex("dbo.TripAllowanceEntities", "AllowanceSanitarityCurrencyId");
            AddForeignKey("dbo.TripAllowanceEntities", "AllowanceSanitarityCurrencyId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
        }
        
        /// <summary>
        /// Down makes both rates non-nullable again, so it fails while any row holds NULL in them.
        /// The foreign key must be dropped before its index and column.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.TripAllowanceEntities", "AllowanceSanitarityCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TripAllowanceEntities", new[] { "AllowanceSanitarityCurrencyId" });
            AlterColumn("dbo.TripAllowanceEntities", "AllowanceHotelLimitationRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.TripAllowanceEntities", "AllowanceAccomodationRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            DropColumn("dbo.TripAllowanceEntities", "AllowanceSanitarityCurrencyId");
            DropColumn("dbo.TripAllowanceEntities", "AllowanceSanitarityRate");
        }
    }
}
