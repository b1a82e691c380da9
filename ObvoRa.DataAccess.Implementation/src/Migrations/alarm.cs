/*
 * Creates dbo.ServiceAlarmRecords with an identity key, and Down drops it. The tachograph_at
 * migration drops this same table in its Up and rebuilds it with identical columns in its Down.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class alarm : DbMigration
    {
        public override void Up()
        {
            // ServiceRecordID and AlarmRecordID are bigint values with no foreign key, so nothing
            // checks them against other tables. Latitude and Longitude are stored as whole
            // integers rather than decimals, and AlarmReason, AlarmStatus and AlarmType hold
            // integer codes. Every column is required.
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
        
        public override void Down()
        {
            DropTable("dbo.ServiceAlarmRecords");
        }
    }
}
