/*
 * Creates the representative table and links company rows to it through an optional foreign key,
 * undoing both on Down. Up builds the table before adding the column, index and key that refer to
 * it, and Down removes them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_HollandRepresentativeEntity : DbMigration
    {
        public override void Up()
        {
            // The key is a database-generated identity; CreatedDate is required, while both
            // validity dates may be null.
            CreateTable(
                "dbo.HollandRepresentativeEntities",
                c => new
                    {
                        HollandRepresentativeEntityId = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        HolidayWeek = c.String(),
                        CreatedDate = c.DateTime(nullable: false, precision: 7),
                        City = c.String(),
                        Email = c.String(),
                        EmailWSS = c.String(),
                        Fax = c.String(),
                        Phone = c.String(),
                        Street = c.String(),
                        Witdh = c.Short(nullable: false),
                        OrganId = c.Int(nullable: false),
                        ValidToDate = c.DateTime(precision: 7),
                        ValidFromDate = c.DateTime(precision: 7),
                        ImageFileName = c.String(),
                        RepresentativeCode = c.String(),
                    })
                .PrimaryKey(t => t.HollandRepresentativeEntityId);
            
            // Nullable, so existing company rows get null and need no representative.
            AddColumn("dbo.CompanyEntities", "HollandRepresentativeEntityId", c => c.Int());
            CreateIndex("dbo.CompanyEntities", "HollandRepresentativeEntityId");
            // Must follow CreateTable, since the key references the new table's primary key.
            AddForeignKey("dbo.CompanyEntities", "HollandRepresentativeEntityId", "dbo.HollandRepresentativeEntities", "HollandRepresentativeEntityId");
        }
        
        public override void Down()
        {
            // Constraint, index and column go before the table, since a table still referenced by
            // a foreign key cannot be dropped.
            DropForeignKey("dbo.CompanyEntities", "HollandRepresentativeEntityId", "dbo.HollandRepresentativeEntities");
            DropIndex("dbo.CompanyEntities", new[] { "HollandRepresentativeEntityId" });
            DropColumn("dbo.CompanyEntities", "HollandRepresentativeEntityId");
            DropTable("dbo.HollandRepresentativeEntities");
        }
    }
}
