/*
 * Up drops dbo.ServiceAlarmRecords, deleting every alarm row. Down only rebuilds an empty table,
 * so rolling back restores the schema but not the rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tachograph_at : DbMigration
    {
        public override void Up()
        {
            DropTable("dbo.ServiceAlarmRecords");
        }
        
        public override void Down()
        {
            // The rebuilt columns, types and identity key match those the alarm migration created,
            // so after a rollback the table has the shape it had before this migration.
            CreateTable(
                "dbo.ServiceAlarmRecords",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ServiceRecordID = c.Long(nullable: false),
                        AlarmRecordID = c.Long(nullable: false),
                        DetectionTime = c.DateTime(nullable: false, precision: 7),
                        PurgeDate = c.DateTime(nullable: false, precision: 7),
                        AlarmReason = c.Int(nullable: false),
                        AlarmStatus = c.Int(nullable: false),
                        AlarmType = c.Int(nullable: false),
                        Latitude = c.Int(nullable: false),
                        Longitude = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
    }
}
