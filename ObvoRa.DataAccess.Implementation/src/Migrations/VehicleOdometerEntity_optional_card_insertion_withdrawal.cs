namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class VehicleOdometerEntity_optional_card_insertion_withdrawal : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.VehicleOdometerEntities", "CardInsertionDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.VehicleOdometerEntities", "CardWithdrawalDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.VehicleOdometerEntities", "OdometerInsertionValue", c => c.Int());
            AlterColumn("dbo.VehicleOdometerEntities", "OdometerWithdrawalValue", c => c.Int());
        }
        
        public override void Down()
        {
            AlterColumn("dbo.VehicleOdometerEntities", "OdometerWithdrawalValue", c => c.Int(nullable: false));
            AlterColumn("dbo.VehicleOdometerEntities", "OdometerInsertionValue", c => c.Int(nullable: false));
            AlterColumn("dbo.VehicleOdometerEntities", "CardWithdrawalDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.VehicleOdometerEntities", "CardInsertionDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
    }
}
