/*
 * Adds a nullable DateTime EquipmentCurrentDateTime column to VehicleActivityEntities and, when
 * present, drops one index on that table; Down drops only the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VehicleActivityEntity_add_EquipmentCurrentDateTime : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleActivityEntities", "EquipmentCurrentDateTime", c => c.DateTime());
            // The index name is checked in sysindexes first, so Up does not fail when the index is
            // already gone.
            Sql(@"IF EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_VehicleActivityEntities_Slot_VehicleIdentificationEntityId_Include_StartTime_')
                  DROP INDEX IX_VehicleActivityEntities_Slot_VehicleIdentificationEntityId_Include_StartTime_ On dbo.VehicleActivityEntities");
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleActivityEntities", "EquipmentCurrentDateTime");
        }
    }
}
