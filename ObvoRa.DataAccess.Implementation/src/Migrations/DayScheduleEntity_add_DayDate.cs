/*
 * Reworks dbo.DayScheduleEntities so that one non-null, indexed
 * DriverScheduleEntity_DriverScheduleEntityId column remains, and adds a required DayDate. Up
 * drops the duplicate "...Id1" column's rival, renames it into place and removes the
 * DriverScheduleEntityId column. Down rebuilds the earlier two-column layout, its indexes and the
 * foreign key.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DayScheduleEntity_add_DayDate : DbMigration
    {
        public override void Up()
        {
            // The foreign key and both indexes must go first, because SQL Server refuses to drop
            // or rename a column that a constraint or index still uses.
            DropForeignKey("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId", "dbo.DriverScheduleEntities");
            DropIndex("dbo.DayScheduleEntities", new[] { "DriverScheduleEntity_DriverScheduleEntityId" });
            DropIndex("dbo.DayScheduleEntities", new[] { "DriverScheduleEntity_DriverScheduleEntityId1" });
            // Dropping this column frees its name for the rename on the next line. Any values it
            // held are discarded.
            DropColumn("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId");
            RenameColumn(table: "dbo.DayScheduleEntities", name: "DriverScheduleEntity_DriverScheduleEntityId1", newName: "DriverScheduleEntity_DriverScheduleEntityId");
            AddColumn("dbo.DayScheduleEntities", "DayDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // Any row still holding NULL here makes this step fail, so the renamed column must be
            // fully populated first.
            AlterColumn("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId", c => c.Int(nullable: false));
            CreateIndex("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId");
            DropColumn("dbo.DayScheduleEntities", "DriverScheduleEntityId");
        }
        
        public override void Down()
        {
            // Down runs Up's steps in reverse. DayDate values are lost, and the re-added columns
            // start empty.
            AddColumn("dbo.DayScheduleEntities", "DriverScheduleEntityId", c => c.Int(nullable: false));
            DropIndex("dbo.DayScheduleEntities", new[] { "DriverScheduleEntity_DriverScheduleEntityId" });
            AlterColumn("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId", c => c.Int());
            DropColumn("dbo.DayScheduleEntities", "DayDate");
            // The rename must come before the next line re-adds a column under the original name,
            // or the two names would clash.
            RenameColumn(table: "dbo.DayScheduleEntities", name: "DriverScheduleEntity_DriverScheduleEntityId", newName: "DriverScheduleEntity_DriverScheduleEntityId1");
            AddColumn("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId", c => c.Int());
            CreateIndex("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId1");
            CreateIndex("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId");
            AddForeignKey("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId", "dbo.DriverScheduleEntities", "DriverScheduleEntityId");
        }
    }
}
