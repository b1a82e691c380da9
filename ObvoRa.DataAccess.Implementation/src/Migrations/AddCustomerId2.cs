/*
 * Adds a non-nullable integer CustomerId and four non-nullable audit columns to both the trace and
 * property tables: Created and Modified as datetime2, CreatedBy and ModifiedBy as strings. Down
 * removes the same ten columns.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCustomerId2 : DbMigration
    {
        /// <summary>
        /// No default value is given here for any of these non-nullable columns. Precision 7 on
        /// datetime2 stores times to 100 nanoseconds.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.TraceEntities", "CustomerId", c => c.Int(nullable: false));
            AddColumn("dbo.TraceEntities", "Created", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TraceEntities", "Modified", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TraceEntities", "CreatedBy", c => c.String(nullable: false));
            AddColumn("dbo.TraceEntities", "ModifiedBy", c => c.String(nullable: false));
            AddColumn("dbo.PropertyEntities", "CustomerId", c => c.Int(nullable: false));
            AddColumn("dbo.PropertyEntities", "Created", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.PropertyEntities", "Modified", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.PropertyEntities", "CreatedBy", c => c.String(nullable: false));
            AddColumn("dbo.PropertyEntities", "ModifiedBy", c => c.String(nullable: false));
        }
        
        /// <summary>
        /// Columns are dropped in exactly the reverse order of Up, property table first, so the
        /// schema returns to its state before this migration.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.PropertyEntities", "ModifiedBy");
            DropColumn("dbo.PropertyEntities", "CreatedBy");
            DropColumn("dbo.PropertyEntities", "Modified");
            DropColumn("dbo.PropertyEntities", "Created");
            DropColumn("dbo.PropertyEntities", "CustomerId");
            DropColumn("dbo.TraceEntities", "ModifiedBy");
            DropColumn("dbo.TraceEntities", "CreatedBy");
            DropColumn("dbo.TraceEntities", "Modified");
            DropColumn("dbo.TraceEntities", "Created");
            DropColumn("dbo.TraceEntities", "CustomerId");
        }
    }
}
