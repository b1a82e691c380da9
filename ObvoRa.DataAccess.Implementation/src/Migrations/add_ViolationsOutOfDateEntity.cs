/*
 * Creates the ViolationsOutOfDateEntities table of driver references, seeds it with every active
 * driver, and removes it again on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_ViolationsOutOfDateEntity : DbMigration
    {
        public override void Up()
        {
            // The id is an identity, so the insert below supplies only DriverEntityId, which is a
            // required, indexed foreign key to DriverEntities.
            CreateTable(
                "dbo.ViolationsOutOfDateEntities",
                c => new
                    {
                        ViolationsOutOfDateEntityId = c.Int(nullable: false, identity: true),
                        DriverEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ViolationsOutOfDateEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            // Only drivers with IsActive = 1 get a row; all other drivers are left out.
            Sql("Insert Into dbo.ViolationsOutOfDateEntities (DriverEntityId) Select DriverEntityId From DriverEntities Where IsActive = 1");
        }
        
        public override void Down()
        {
            // The key and index are dropped before the table they belong to.
            DropForeignKey("dbo.ViolationsOutOfDateEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.ViolationsOutOfDateEntities", new[] { "DriverEntityId" });
            DropTable("dbo.ViolationsOutOfDateEntities");
        }
    }
}
