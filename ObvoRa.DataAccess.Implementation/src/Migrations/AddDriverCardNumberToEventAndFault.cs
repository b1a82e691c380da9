/*
 * Adds a nullable string column DriverCardNumber to the vehicle event and fault tables, leaving
 * existing rows null; Down drops both columns in the reverse order of Up.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDriverCardNumberToEventAndFault : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleEventEntities", "DriverCardNumber", c => c.String());
            AddColumn("dbo.VehicleFaultEntities", "DriverCardNumber", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleFaultEntities", "DriverCardNumber");
            DropColumn("dbo.VehicleEventEntities", "DriverCardNumber");
        }
    }
}
