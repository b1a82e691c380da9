/*
 * Reshapes the timesheet configuration schema: Up adds a child table of settlement period items,
 * adds and removes configuration columns, and rebuilds the settlement period table's key; Down
 * undoes those changes. Entity Framework's migrator calls Up when applying this migration and Down
 * when rolling it back, running each operation in the order written. Several steps depend on that
 * order, because a primary key or index must not sit on a column while that column is renamed or
 * retyped.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfiguration_base_configuration : DbMigration
    {
        /// <summary>
        /// Drops the index and primary key first, so that the foreign key column can be renamed and
        /// the key column retyped; steps 73 and 74 then restore both on the changed columns.
        /// </summary>
        public override void Up()
        {
            DropForeignKey("dbo.TimesheetSettlementPeriodConfigurationItemEntities", "TimesheetSettlementPeriodConfigurationEntityId", "dbo.TimesheetSettlementPeriodConfigurationEntities");
            DropIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", new[] { "TimesheetConfigurationEntityId" });
            // Renaming keeps each existing row's value in this column; only the name changes.
            RenameColumn(table: "dbo.TimesheetSettlementPeriodConfigurationEntities", name: "TimesheetConfigurationEntityId", newName: "TimesheetConfigurationEntity_TimesheetConfigurationEntityId");
            DropPrimaryKey("dbo.TimesheetSettlementPeriodConfigurationEntities");
            // Each item row belongs to one settlement period configuration. Cascade delete means
            // deleting a period configuration also deletes its items. The index on the parent id
            // supports lookups of a period's items. Only the two working time columns accept null.
            CreateTable(
                "dbo.TimesheetSettlementPeriodConfigurationItemEntities",
                c => new
                    {
                        TimesheetSettlementPeriodConfigurationItemEntityId = c.Long(nullable: false, identity: true),
                        SettlementFirstDay = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        SettlementLastDay = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        SettlementSequenceInPeriod = c.Int(nullable: false),
                        TimesheetSettlementPeriodConfigurationEntityId = c.Long(nullable: false),
                        SettlementFirstDayWorkingTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        SettlementLastDayWorkingTime = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TimesheetSettlementPeriodConfigurationItemEntityId)
                .ForeignKey("dbo.TimesheetSettlementPeriodConfigurationEntities", t => t.TimesheetSettlementPeriodConfigurationEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetSettlementPeriodConfigurationEntityId);
            
            // Each column added here as non-nullable to a table that may already hold rows gets a
            // server default from the SQL Server generator, so existing rows start with false,
            // zero or midnight.
            AddColumn("dbo.TimesheetConfigurationEntities", "FitWorkingDays", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "RecompenseOverhours", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "RecompenseWorkOnFreeDay", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "Duty50ToWorkTime", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "SetLeaveForWorkingDaysWithNoWork", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "CalculateAllMonthsForPeriod", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "NightTimeStartHour", c => c.Time(nullable: false, precision: 7));
            AddColumn("dbo.TimesheetConfigurationEntities", "WorkTimeLimitIntervalStartTime", c => c.Time(nullable: false, precision: 7));
            // SQL Server fills a rowversion column itself and changes it on every update, so a
            // stale copy of a row can be detected when it is saved.
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "RowVersion", c => c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"));
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "SettlementCurrentPeriodType", c => c.Int(nullable: false));
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "SettlementFirstDay", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // This runs while the table has no primary key, after the drop at 43 and before the
            // key is added again at 73.
            AlterColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetSettlementPeriodConfigurationEntityId", c => c.Long(nullable: false, identity: true));
            // Leaves the renamed parent reference nullable, so a period configuration can exist
            // without a timesheet configuration.
            AlterColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId", c => c.Int());
            AddPrimaryKey("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetSettlementPeriodConfigurationEntityId");
            CreateIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId");
            // Dropping these columns discards their stored values; Down adds them back but cannot
            // restore that data.
            DropColumn("dbo.TimesheetConfigurationEntities", "ReturnOverhours");
            DropColumn("dbo.TimesheetConfigurationEntities", "HolidayEndTime");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "SettlementPeriodValue");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "ValidFrom");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "ValidTo");
        }
        
        /// <summary>
        /// Runs Up's changes in reverse. Columns that Up dropped return with defaults or nulls
        /// rather than their former values, and the item table is dropped with all of its rows.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "ValidTo", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "ValidFrom", c => c.DateTime(precision: 7, storeType: "datetime2"));
            // Required columns that come back on existing rows get generator defaults, so every
            // old row reads zero here and midnight for the time column added next.
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "SettlementPeriodValue", c => c.Int(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "HolidayEndTime", c => c.Time(nullable: false, precision: 7));
            AddColumn("dbo.TimesheetConfigurationEntities", "ReturnOverhours", c => c.Boolean(nullable: false));
            DropForeignKey("dbo.TimesheetSettlementPeriodConfigurationItemEntities", "TimesheetSettlementPeriodConfigurationEntityId", "dbo.TimesheetSettlementPeriodConfigurationEntities");
            DropIndex("dbo.TimesheetSettlementPeriodConfigurationItemEntities", new[] { "TimesheetSettlementPeriodConfigurationEntityId" });
            // The index and primary key are removed before the key and parent columns are retyped
            // below; while this index exists, the parent column cannot be altered.
            DropIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", new[] { "TimesheetConfigurationEntity_TimesheetConfigurationEntityId" });
            DropPrimaryKey("dbo.TimesheetSettlementPeriodConfigurationEntities");
            // Makes the parent reference required again, so this fails if any row still holds a
            // null there.
            AlterColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId", c => c.Int(nullable: false));
            AlterColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetSettlementPeriodConfigurationEntityId", c => c.Int(nullable: false, identity: true));
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "SettlementFirstDay");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "SettlementCurrentPeriodType");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "RowVersion");
            DropColumn("dbo.TimesheetConfigurationEntities", "WorkTimeLimitIntervalStartTime");
            DropColumn("dbo.TimesheetConfigurationEntities", "NightTimeStartHour");
            DropColumn("dbo.TimesheetConfigurationEntities", "CalculateAllMonthsForPeriod");
            DropColumn("dbo.TimesheetConfigurationEntities", "SetLeaveForWorkingDaysWithNoWork");
            DropColumn("dbo.TimesheetConfigurationEntities", "Duty50ToWorkTime");
            DropColumn("dbo.TimesheetConfigurationEntities", "RecompenseWorkOnFreeDay");
            DropColumn("dbo.TimesheetConfigurationEntities", "RecompenseOverhours");
            DropColumn("dbo.TimesheetConfigurationEntities", "FitWorkingDays");
            DropTable("dbo.TimesheetSettlementPeriodConfigurationItemEntities");
            // The key is restored only after the column has been retyped at 94.
            AddPrimaryKey("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetSettlementPeriodConfigurationEntityId");
            // Renaming back to the original name happens before the index is recreated, because
            // the index is defined on the new name.
            RenameColumn(table: "dbo.TimesheetSettlementPeriodConfigurationEntities", name: "TimesheetConfigurationEntity_TimesheetConfigurationEntityId", newName: "TimesheetConfigurationEntityId");
            CreateIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntityId");
            AddForeignKey("dbo.TimesheetSettlementPeriodConfigurationItemEntities", "TimesheetSettlementPeriodConfigurationEntityId", "dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetSettlementPeriodConfigurationEntityId", cascadeDelete: true);
        }
    }
}
