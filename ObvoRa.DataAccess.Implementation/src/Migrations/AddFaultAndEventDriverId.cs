namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddFaultAndEventDriverId : DbMigration
    {
        /// <summary>
        /// Adds a driver-card reference to vehicle events and faults. Both columns must exist
        /// before their indexes and foreign keys.
        /// </summary>
        public override void Up()
        {
            // The column is non-nullable, so existing rows get a value. The foreign key below
            // succeeds only if every stored value matches an existing driver card.
            AddColumn("dbo.VehicleEventEntities", "DriverCardEntityId", c => c.Int(nullable: false));
            AddColumn("dbo.VehicleFaultEntities", "DriverCardEntityId", c => c.Int(nullable: false));
            CreateIndex("dbo.VehicleEventEntities", "DriverCardEntityId");
            CreateIndex("dbo.VehicleFaultEntities", "DriverCardEntityId");
            // With cascadeDelete off, a driver card that events or faults still reference cannot
            // be deleted.
            AddForeignKey("dbo.VehicleEventEntities", "DriverCardEntityId", "dbo.DriverCardEntities", "DriverCardEntityId", cascadeDelete: false);
            AddForeignKey("dbo.VehicleFaultEntities", "DriverCardEntityId", "dbo.DriverCardEntities", "DriverCardEntityId", cascadeDelete: false);
        }
        
        public override void Down()
        {
            // Foreign keys go first, then indexes, because a column still used by either cannot be
            // dropped.
            DropForeignKey("dbo.VehicleFaultEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.VehicleEventEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.VehicleFaultEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleEventEntities", new[] { "DriverCardEntityId" });
            DropColumn("dbo.VehicleFaultEntities", "DriverCardEntityId");
            DropColumn("dbo.VehicleEventEntities", "DriverCardEntityId");
        }
    }
}
