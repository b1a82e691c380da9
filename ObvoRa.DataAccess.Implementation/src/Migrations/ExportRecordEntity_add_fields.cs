/*
 * Reshapes dbo.ExportRecordEntities: Up adds ExportedVersion and IsExported and drops
 * DriverEntityId and OperationType, and Down undoes each step in mirror order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class ExportRecordEntity_add_fields : DbMigration
    {
        public override void Up()
        {
            // Precision 7 on datetime2 keeps 100-nanosecond resolution.
            AddColumn("dbo.ExportRecordEntities", "ExportedVersion", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.ExportRecordEntities", "IsExported", c => c.Boolean(nullable: false));
            // Dropping discards the stored values of these columns; Down re-creates them as
            // non-null ints but cannot bring the old values back.
            DropColumn("dbo.ExportRecordEntities", "DriverEntityId");
            DropColumn("dbo.ExportRecordEntities", "OperationType");
        }
        
        public override void Down()
        {
            AddColumn("dbo.ExportRecordEntities", "OperationType", c => c.Int(nullable: false));
            AddColumn("dbo.ExportRecordEntities", "DriverEntityId", c => c.Int(nullable: false));
            DropColumn("dbo.ExportRecordEntities", "IsExported");
            DropColumn("dbo.ExportRecordEntities", "ExportedVersion");
        }
    }
}
