/*
 * Links vehicle events and faults to driver cards: Up adds a nullable DriverCardEntityId column to
 * each table, indexes it, and adds a foreign key to DriverCardEntities, while Down removes these
 * in the reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddFaultAndEventDriverId : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing rows get null, which the foreign key below
            // accepts; a stored value must match an existing driver card.
            AddColumn("dbo.VehicleEventEntities", "DriverCardEntityId", c => c.Int());
            AddColumn("dbo.VehicleFaultEntities", "DriverCardEntityId", c => c.Int());
            CreateIndex("dbo.VehicleEventEntities", "DriverCardEntityId");
            CreateIndex("dbo.VehicleFaultEntities", "DriverCardEntityId");
            // With cascadeDelete false, deleting a driver card that an event or fault still
            // references is rejected rather than removing those rows.
            AddForeignKey("dbo.VehicleEventEntities", "DriverCardEntityId", "dbo.DriverCardEntities", "DriverCardEntityId", cascadeDelete: false);
            AddForeignKey("dbo.VehicleFaultEntities", "DriverCardEntityId", "dbo.DriverCardEntities", "DriverCardEntityId", cascadeDelete: false);
        }
        
        public override void Down()
        {
            // Keys go first, then indexes, then columns, because SQL Server will not drop a column
            // that an index or constraint still depends on.
            DropForeignKey("dbo.VehicleFaultEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.VehicleEventEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.VehicleFaultEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleEventEntities", new[] { "DriverCardEntityId" });
            DropColumn("dbo.VehicleFaultEntities", "DriverCardEntityId");
            DropColumn("dbo.VehicleEventEntities", "DriverCardEntityId");
        }
    }
}
