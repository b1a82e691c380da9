/*
 * Creates the TripInvoiceTemplateEntities table, which is keyed by an identity column and linked
 * to the currency and payment method dictionary tables. Down removes the same objects in the
 * reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_TripInvoiceTemplateEntity : DbMigration
    {
        public override void Up()
        {
            // Both foreign key columns are non-nullable, so each row must point to an existing
            // currency and payment method. Each of those columns also gets an index, and
            // TotalNetAmount keeps two decimal places.
            CreateTable(
                "dbo.TripInvoiceTemplateEntities",
                c => new
                    {
                        TripInvoiceTemplateEntityId = c.Int(nullable: false, identity: true),
                        TotalNetAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CurrencyName = c.String(),
                        CurrencyId = c.Int(nullable: false),
                        PaymentMethodId = c.Int(nullable: false),
                        IssuedAt = c.DateTime(precision: 7, storeType: "datetime2"),
                        PaymentDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        InvoiceFooter = c.String(),
                        TripInvoiceFooterPreset = c.String(),
                    })
                .PrimaryKey(t => t.TripInvoiceTemplateEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.CurrencyId)
                .ForeignKey("dbo.PaymentMethodDictionaryEntities", t => t.PaymentMethodId)
                .Index(t => t.CurrencyId)
                .Index(t => t.PaymentMethodId);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first, then the indexes on the same columns, and the table
            // goes last, which reverses the order used in Up.
            DropForeignKey("dbo.TripInvoiceTemplateEntities", "PaymentMethodId", "dbo.PaymentMethodDictionaryEntities");
            DropForeignKey("dbo.TripInvoiceTemplateEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TripInvoiceTemplateEntities", new[] { "PaymentMethodId" });
            DropIndex("dbo.TripInvoiceTemplateEntities", new[] { "CurrencyId" });
            DropTable("dbo.TripInvoiceTemplateEntities");
        }
    }
}
