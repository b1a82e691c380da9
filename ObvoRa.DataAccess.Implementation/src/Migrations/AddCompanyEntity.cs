/*
 * Creates the company table with an identity integer key plus nullable text and timestamp columns;
 * Down drops the whole table, so any stored rows are lost.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class AddCompanyEntity : DbMigration
    {
        public override void Up()
        {
            // CompanyEntityId is the only non-nullable column, and the database fills it through
            // identity; both timestamps use datetime2 with precision 7, so they keep finer
            // fractions of a second than the older datetime type.
            this.CreateTable(
                "dbo.CompanyEntities",
                c => new
                    {
                        CompanyEntityId = c.Int(nullable: false, identity: true),
                        CompanyName = c.String(),
                        Address = c.String(),
                        Nip = c.String(),
                        Regon = c.String(),
                        Phone = c.String(),
                        Email = c.String(),
                        Notes = c.String(),
                        CreateUser = c.String(),
                        UpdateUser = c.String(),
                        CreateTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdateTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CompanyEntityId);
            
        }
        
        public override void Down()
        {
            this.DropTable("dbo.CompanyEntities");
        }
    }
}
