namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverDayEntity_add_DayTypeModificationDate : DbMigration {
        public override void Up() {
            // The datetime2 store type can hold DateTime.MinValue; every existing
            // day row gets that value.
            AddColumn("dbo.DriverDayEntities", "DayTypeModificationDate", c => c.DateTime(nullable: false, precision: 7, defaultValue: DateTime.MinValue, storeType: "datetime2"));
        }
        
        public override void Down() {
            DropColumn("dbo.DriverDayEntities", "DayTypeModificationDate");
        }
    }
}
