/*
 * Adds three identity-keyed tables and an import timestamp on dbo.Configuration. Up creates
 * Datapoint, VehicleSession and DriverSession, then extends Configuration. Down undoes these steps
 * in reverse: first the column, then the tables in the opposite order of creation. Because the
 * tables have no foreign keys, the order of the drops is not forced by references.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachoRework : DbMigration
    {
        public override void Up()
        {
            // Longitude and Latitude are decimal(18,2), so only two digits after the point are
            // kept: a coordinate of 13.404954 is stored as 13.40. Every column here is required.
            CreateTable(
                "dbo.Datapoint",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Time = c.DateTime(nullable: false, precision: 7),
                        Read = c.DateTime(nullable: false, precision: 7),
                        Distance = c.Int(nullable: false),
                        Speed = c.Int(nullable: false),
                        Longitude = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Latitude = c.Decimal(nullable: false, precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.ID);
            
            // VIN and RegPlate are nullable strings with no uniqueness rule, so the same vehicle
            // can appear in many session rows.
            CreateTable(
                "dbo.VehicleSession",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Start = c.DateTime(nullable: false, precision: 7),
                        End = c.DateTime(nullable: false, precision: 7),
                        VIN = c.String(),
                        RegPlate = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Card insertion and withdrawal times are kept apart from Start and End. All four
            // timestamps and CardLifeNumber are required, and Label may be null.
            CreateTable(
                "dbo.DriverSession",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Start = c.DateTime(nullable: false, precision: 7),
                        End = c.DateTime(nullable: false, precision: 7),
                        Label = c.String(),
                        InsertionTime = c.DateTime(nullable: false, precision: 7),
                        WithdrawalTime = c.DateTime(nullable: false, precision: 7),
                        CardLifeNumber = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // ImportLastTimeStamp is non-nullable, so rows already in dbo.Configuration must
            // receive a value when the column is added.
            AddColumn("dbo.Configuration", "ImportLastTimeStamp", c => c.DateTime(nullable: false, precision: 7));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Configuration", "ImportLastTimeStamp");
            DropTable("dbo.DriverSession");
            DropTable("dbo.VehicleSession");
            DropTable("dbo.Datapoint");
        }
    }
}
