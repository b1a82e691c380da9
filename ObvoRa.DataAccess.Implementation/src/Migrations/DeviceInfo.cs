/*
 * Creates dbo.Configuration, with one row per device Guid holding a registration flag and a
 * timestamp for the auto-registration lock; Down drops the table and its rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DeviceInfo : DbMigration
    {
        public override void Up()
        {
            // All three columns are required, so every insert must supply each value, and DeviceId
            // must be unique because it is the primary key.
            CreateTable(
                "dbo.Configuration",
                c => new
                    {
                        DeviceId = c.Guid(nullable: false),
                        IsRegistered = c.Boolean(nullable: false),
                        LockForAutoRegistrationLastTimeStamp = c.DateTime(nullable: false, precision: 7),
                    })
                .PrimaryKey(t => t.DeviceId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Configuration");
        }
    }
}
