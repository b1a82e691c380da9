/*
 * Up makes the ArriveDate and LeaveDate columns of GpsDataEntities nullable and keeps them as
 * datetime2 with precision 7. Down makes both columns NOT NULL again.
 */
using System;
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class EnableNullableDatesForGpsData : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.GpsDataEntities", "ArriveDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.GpsDataEntities", "LeaveDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            // SQL Server will not make a column NOT NULL while any row holds NULL in it, so such
            // rows must be filled or deleted before Down can run.
            AlterColumn("dbo.GpsDataEntities", "LeaveDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.GpsDataEntities", "ArriveDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
    }
}
