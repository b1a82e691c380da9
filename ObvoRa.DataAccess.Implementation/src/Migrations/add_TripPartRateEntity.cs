/*
 * Moves rate data out of TripPartEntities into a new child table, TripPartRateEntities, with one
 * rate row per existing part, and renames the allowance currency column to AmountCurrencyId. Up
 * first creates the table and the Amount column. It then copies AllowanceAmount into Amount and
 * the rate fields into the new table, and only after that drops the old columns, because both copy
 * statements read them. Down re-adds the old columns but copies no values back, so the copied
 * rates are lost.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_TripPartRateEntity : DbMigration
    {
        public override void Up()
        {
            // The rename comes first so that the insert below can read AmountCurrencyId; the index
            // is renamed to match.
            RenameColumn("dbo.TripPartEntities", "AllowanceCurrencyId", "AmountCurrencyId");
            RenameIndex(table: "dbo.TripPartEntities", name: "IX_AllowanceCurrencyId", newName: "IX_AmountCurrencyId");
            // Each rate row belongs to one trip part and is deleted with it through the cascade.
            // RateCurrencyId is nullable, so a rate may have no currency.
            CreateTable(
                "dbo.TripPartRateEntities",
                c => new
                    {
                        TripPartRateEntityId = c.Long(nullable: false, identity: true),
                        DurationForRate = c.Long(nullable: false),
                        RateCurrencyId = c.Int(),
                        RateValue = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RateDateFrom = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        TripPartEntity_TripPartEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TripPartRateEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.RateCurrencyId)
                .ForeignKey("dbo.TripPartEntities", t => t.TripPartEntity_TripPartEntityId, cascadeDelete: true)
                .Index(t => t.RateCurrencyId)
                .Index(t => t.TripPartEntity_TripPartEntityId);
            
            AddColumn("dbo.TripPartEntities", "Amount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Copies every part's AllowanceAmount before that column is dropped.
            Sql("Update dbo.TripPartEntities Set Amount = AllowanceAmount");
            // Inserts one rate row per trip part, mapping TimeSpanTicks to DurationForRate,
            // AmountCurrencyId to RateCurrencyId, AllowanceRate to RateValue and PartDate to
            // RateDateFrom.
            Sql("Insert Into dbo.TripPartRateEntities (DurationForRate, RateCurrencyId, RateValue, RateDateFrom, TripPartEntity_TripPartEntityId) Select TimeSpanTicks, AmountCurrencyId, AllowanceRate, PartDate, TripPartEntityId From dbo.TripPartEntities");
            // These drops must stay after both copy statements, which read these columns.
            DropColumn("dbo.TripPartEntities", "AllowanceAmount");
            DropColumn("dbo.TripPartEntities", "AllowanceRate");
            DropColumn("dbo.TripPartEntities", "TimeSpanTicks");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TripPartEntities", "TimeSpanTicks", c => c.Long(nullable: false));
            AddColumn("dbo.TripPartEntities", "AllowanceRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.TripPartEntities", "AllowanceAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Foreign keys and indexes are removed before DropTable, which discards every rate
            // row.
            DropForeignKey("dbo.TripPartRateEntities", "TripPartEntity_TripPartEntityId", "dbo.TripPartEntities");
            DropForeignKey("dbo.TripPartRateEntities", "RateCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TripPartRateEntities", new[] { "TripPartEntity_TripPartEntityId" });
            DropIndex("dbo.TripPartRateEntities", new[] { "RateCurrencyId" });
            DropColumn("dbo.TripPartEntities", "Amount");
            DropTable("dbo.TripPartRateEntities");
            // The renames run last, reversing the order used in Up.
            RenameIndex(table: "dbo.TripPartEntities", name: "IX_AmountCurrencyId", newName: "IX_AllowanceCurrencyId");
            RenameColumn("dbo.TripPartEntities", "AmountCurrencyId", "AllowanceCurrencyId");
        }
    }
}
