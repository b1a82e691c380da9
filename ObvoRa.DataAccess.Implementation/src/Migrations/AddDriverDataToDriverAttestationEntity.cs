/*
 * Adds three columns to DriverAttestationEntities on upgrade, and Down drops them in reverse
 * order. Birthday and WorkStartDate are non-nullable datetime2 columns with precision 7, while
 * DrivingLicenceNumber is a plain string column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDriverDataToDriverAttestationEntity : DbMigration
    {
        public override void Up()
        {
            // Both date columns start out non-nullable here;
            // AddDriverDataToDriverAttestationEntity2 later relaxes them to nullable.
            AddColumn("dbo.DriverAttestationEntities", "Birthday", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAttestationEntities", "WorkStartDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAttestationEntities", "DrivingLicenceNumber", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverAttestationEntities", "DrivingLicenceNumber");
            DropColumn("dbo.DriverAttestationEntities", "WorkStartDate");
            DropColumn("dbo.DriverAttestationEntities", "Birthday");
        }
    }
}
