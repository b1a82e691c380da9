/*
 * Creates dbo.Activity and adds two import timestamps to dbo.Configuration. Down drops the two
 * columns first, in reverse order of addition, and the table last, which reverses Up step by step.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class activity : DbMigration
    {
        public override void Up()
        {
            // Each activity stores a start and a length in whole minutes instead of an end time,
            // so a 90-minute activity starting at 08:00 ends at 09:30. Vehicle and Driver are
            // nullable strings, not foreign keys.
            CreateTable(
                "dbo.Activity",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Start = c.DateTime(nullable: false, precision: 7),
                        DurationMinutes = c.Int(nullable: false),
                        Vehicle = c.String(),
                        Driver = c.String(),
                        Type = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Both timestamps are required columns on the existing Configuration rows.
            AddColumn("dbo.Configuration", "ImportActivityDatapointTimeStamp", c => c.DateTime(nullable: false, precision: 7));
            AddColumn("dbo.Configuration", "ImportActivityEventsTimeStamp", c => c.DateTime(nullable: false, precision: 7));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Configuration", "ImportActivityEventsTimeStamp");
            DropColumn("dbo.Configuration", "ImportActivityDatapointTimeStamp");
            DropTable("dbo.Activity");
        }
    }
}
