/*
 * Creates dbo.ServiceFaultRecords and adds a required CardLifeNumber to dbo.TachoDataPoints; Down
 * removes the column first and the table second.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class faults : DbMigration
    {
        public override void Up()
        {
            // Shares ServiceRecordID, AlarmRecordID, DetectionTime and PurgeDate with
            // ServiceAlarmRecords but has RecoveryId and FaultType in place of the alarm fields.
            // The record IDs are bigint values with no foreign keys, and all columns are required.
            CreateTable(
                "dbo.ServiceFaultRecords",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ServiceRecordID = c.Long(nullable: false),
                        AlarmRecordID = c.Long(nullable: false),
                        DetectionTime = c.DateTime(nullable: false, precision: 7),
                        PurgeDate = c.DateTime(nullable: false, precision: 7),
                        RecoveryId = c.Int(nullable: false),
                        FaultType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // dbo.TachoDataPoints, which the tacho migration creates, must already exist for this
            // column to be added.
            AddColumn("dbo.TachoDataPoints", "CardLifeNumber", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TachoDataPoints", "CardLifeNumber");
            DropTable("dbo.ServiceFaultRecords");
        }
    }
}
