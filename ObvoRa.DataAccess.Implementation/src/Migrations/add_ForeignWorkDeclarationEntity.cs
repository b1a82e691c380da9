/*
 * Entity Framework migration that adds the ForeignWorkDeclarationEntities table, whose rows tie a
 * driver to a work date with a country, a holiday flag, a project number and optional contract
 * details; Up creates the table and Down removes it in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_ForeignWorkDeclarationEntity : DbMigration
    {
        public override void Up()
        {
            // Dates are stored as datetime2 with precision 7. The contract dates are nullable,
            // while the key, create and work dates, country, holiday flag and driver id are
            // required. The driver id references DriverEntities and gets its own index.
            CreateTable(
                "dbo.ForeignWorkDeclarationEntities",
                c => new
                    {
                        ForeignWorkDeclarationEntityId = c.Long(nullable: false, identity: true),
                        CreateDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        WorkDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        CountryId = c.Int(nullable: false),
                        IsHoliday = c.Boolean(nullable: false),
                        ProjectNumber = c.String(),
                        DriverEntityId = c.Int(nullable: false),
                        ContractStartDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        ContractEndDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        ContractEmployerName = c.String(),
                        ContractEmployerType = c.String(),
                    })
                .PrimaryKey(t => t.ForeignWorkDeclarationEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            // The foreign key and index are dropped before the table, undoing what Up built.
            DropForeignKey("dbo.ForeignWorkDeclarationEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.ForeignWorkDeclarationEntities", new[] { "DriverEntityId" });
            DropTable("dbo.ForeignWorkDeclarationEntities");
        }
    }
}
