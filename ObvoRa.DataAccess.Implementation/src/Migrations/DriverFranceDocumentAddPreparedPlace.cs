/*
 * Adds a PreparedPlace string column to the driver France document table, and Down removes it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverFranceDocumentAddPreparedPlace : DbMigration
    {
        public override void Up()
        {
            // String() with no arguments gives a nullable column, so existing rows simply hold
            // null.
            AddColumn("dbo.DriverFranceDocumentEntities", "PreparedPlace", c => c.String());
        }

        public override void Down()
        {
            DropColumn("dbo.DriverFranceDocumentEntities", "PreparedPlace");
        }
    }
}
