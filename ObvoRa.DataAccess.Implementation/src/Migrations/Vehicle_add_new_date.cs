/*
 * Adds two nullable datetime2 date columns to the vehicle table, and Down drops them.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Vehicle_add_new_date : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing vehicles start without a date. Precision 7 keeps full
            // datetime2 fractional seconds.
            AddColumn("dbo.VehicleEntities", "InsuranceValidityDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.VehicleEntities", "CheckupDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.VehicleEntities", "CheckupDate");
            DropColumn("dbo.VehicleEntities", "InsuranceValidityDate");
        }
    }
}
