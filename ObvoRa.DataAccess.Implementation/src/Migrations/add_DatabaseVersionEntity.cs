/*
 * Creates dbo.DatabaseVersionEntities, a table of version records keyed by an identity column.
 * Down drops it together with all its rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_DatabaseVersionEntity : DbMigration
    {
        public override void Up()
        {
            // The database generates DatabaseVersionEntityId on insert. Version, CreateUser and
            // UpdateUser are nullable strings. Time and UpdateTime are required, and with
            // precision 7 they map to datetime2(7) on SQL Server.
            CreateTable(
                "dbo.DatabaseVersionEntities",
                c => new
                    {
                        DatabaseVersionEntityId = c.Int(nullable: false, identity: true),
                        Version = c.String(),
                        Time = c.DateTime(nullable: false, precision: 7),
                        UpdateTime = c.DateTime(nullable: false, precision: 7),
                        CreateUser = c.String(),
                        UpdateUser = c.String(),
                    })
                .PrimaryKey(t => t.DatabaseVersionEntityId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.DatabaseVersionEntities");
        }
    }
}
