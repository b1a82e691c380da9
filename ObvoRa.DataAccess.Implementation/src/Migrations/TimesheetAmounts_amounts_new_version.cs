/*
 * Restructures the timesheet amounts schema as an Entity Framework 6 code-based migration. Up
 * removes the per-event amount and properties tables and replaces them with a component-and-rate
 * hierarchy that hangs off TimesheetAmountsEntities. It also re-keys that table on a new identity
 * column, swaps MonthFirstDay for a period range and an hour count, and adds a contract snapshot
 * table and a returned-overtime details table tied to timesheet events. Down undoes these steps in
 * roughly reverse order and brings back the old tables with their old columns, but not their rows.
 * Within each method the order matters, because SQL Server will not drop a primary key or a table
 * while a foreign key still references it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmounts_amounts_new_version : DbMigration
    {
        public override void Up()
        {
            // The two old tables reference each other and TimesheetAmountsEntities, so these
            // constraints must go before the primary key drop and the table drops below.
            DropForeignKey("dbo.TimesheetAmountPropertiesEntities", "TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId", "dbo.TimesheetAmountForEventEntities");
            DropForeignKey("dbo.TimesheetAmountForEventEntities", "TimesheetAmountsEntity_TimesheetPartEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountComponentEntities", "TimesheetAmountsEntity_TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.DriverContractSnapshotEntities", "TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetHourRateEntities", "TimesheetAmountsEntity_TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetMonthPaymentRateEntities", "TimesheetAmountsEntity_TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            // These indexes sit on the old foreign key columns and are removed explicitly along
            // with their constraints.
            DropIndex("dbo.TimesheetAmountForEventEntities", new[] { "TimesheetAmountsEntity_TimesheetPartEntityId" });
            DropIndex("dbo.TimesheetAmountPropertiesEntities", new[] { "TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId" });
            // The key being removed is the one on TimesheetPartEntityId, which Down restores. The
            // column itself is not dropped here, so its values stay in the table.
            DropPrimaryKey("dbo.TimesheetAmountsEntities");
            // The primary key is also the foreign key to TimesheetAmountsEntities, so each amounts
            // row has at most one snapshot. Deleting that amounts row deletes its snapshot through
            // the cascade.
            CreateTable(
                "dbo.DriverContractSnapshotEntities",
                c => new
                    {
                        TimesheetAmountsEntityId = c.Long(nullable: false),
                        ContractVacationDaysPerYear = c.Int(nullable: false),
                        VacationDaysForDriver = c.Int(nullable: false),
                        DriverGuaranteedMonthlyHours = c.Int(nullable: false),
                        DriverContractActualPositionGuaranteedMonthlyHours = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAmountsEntityId)
                .ForeignKey("dbo.TimesheetAmountsEntities", t => t.TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetAmountsEntityId);
            
            // This table hangs off timesheet events, not amounts. Its link column is a nullable
            // int, matching the event table's key, and it cascades on delete. EventId is a
            // separate long column with no constraint.
            CreateTable(
                "dbo.TimesheetEventReturnedOvertimeDetailsEntities",
                c => new
                    {
                        TimesheetEventReturnedOvertimeDetailsEntityId = c.Long(nullable: false, identity: true),
                        ActiveOvertimeStartDateTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ActiveOvertimeEndDateTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EventId = c.Long(nullable: false),
                        TimesheetEventEntity_TimesheetEventEntityId = c.Int(),
                    })
                .PrimaryKey(t => t.TimesheetEventReturnedOvertimeDetailsEntityId)
                .ForeignKey("dbo.TimesheetEventEntities", t => t.TimesheetEventEntity_TimesheetEventEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetEventEntity_TimesheetEventEntityId);
            
            // Each component requires an amounts row, and deleting the amounts row cascades to its
            // components. MonthHours, DayHours and MinuteDuration are optional, while the price
            // group, price type and EventId are required.
            CreateTable(
                "dbo.TimesheetAmountComponentEntities",
                c => new
                    {
                        TimesheetAmountComponentEntityId = c.Long(nullable: false, identity: true),
                        OverworkingPriceGroupId = c.Int(nullable: false),
                        OverworkingPriceTypeId = c.Int(nullable: false),
                        EventId = c.Long(nullable: false),
                        MonthHours = c.Int(),
                        DayHours = c.Int(),
                        MinuteDuration = c.Long(),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetAmountsEntity_TimesheetAmountsEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAmountComponentEntityId)
                .ForeignKey("dbo.TimesheetAmountsEntities", t => t.TimesheetAmountsEntity_TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetAmountsEntity_TimesheetAmountsEntityId);
            
            // Rates hang off components, which gives a two-level cascade: deleting an amounts row
            // removes its components, and with them their rates. Rate and AdjustedRate may be
            // null, but Amount is required, and all three are stored with two decimal places.
            CreateTable(
                "dbo.TimesheetAmountRateEntities",
                c => new
                    {
                        TimesheetAmountRateEntityId = c.Long(nullable: false, identity: true),
                        Points = c.Int(nullable: false),
                        Rate = c.Decimal(precision: 18, scale: 2),
                        AdjustedRate = c.Decimal(precision: 18, scale: 2),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetAmountComponentEntity_TimesheetAmountComponentEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAmountRateEntityId)
                .ForeignKey("dbo.TimesheetAmountComponentEntities", t => t.TimesheetAmountComponentEntity_TimesheetAmountComponentEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetAmountComponentEntity_TimesheetAmountComponentEntityId);
            
            // Hour rates belong directly to an amounts row through a required, cascading foreign
            // key. EventId here is a plain column with no constraint.
            CreateTable(
                "dbo.TimesheetHourRateEntities",
                c => new
                    {
                        TimesheetHourRateEntityId = c.Long(nullable: false, identity: true),
                        Hours = c.Int(nullable: false),
                        OwnTransportRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        EventId = c.Long(nullable: false),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetAmountsEntity_TimesheetAmountsEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetHourRateEntityId)
                .ForeignKey("dbo.TimesheetAmountsEntities", t => t.TimesheetAmountsEntity_TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetAmountsEntity_TimesheetAmountsEntityId);
            
            // Month payment rates follow the same pattern: one required, cascading link to an
            // amounts row, with point counts and an hourly payment stored beside it.
            CreateTable(
                "dbo.TimesheetMonthPaymentRateEntities",
                c => new
                    {
                        TimesheetMonthPaymentRateEntityId = c.Long(nullable: false, identity: true),
                        DayPoints = c.Int(nullable: false),
                        DayPointsPerMonth = c.Int(nullable: false),
                        NightPoints = c.Int(nullable: false),
                        MonthPaymentPerHour = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetAmountsEntity_TimesheetAmountsEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetMonthPaymentRateEntityId)
                .ForeignKey("dbo.TimesheetAmountsEntities", t => t.TimesheetAmountsEntity_TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetAmountsEntity_TimesheetAmountsEntityId);
            
            // When SQL Server adds an identity column to a table that already has rows, it fills
            // the column with generated values. Existing rows therefore get distinct values that
            // can serve as the new primary key.
            AddColumn("dbo.TimesheetAmountsEntities", "TimesheetAmountsEntityId", c => c.Long(nullable: false, identity: true));
            // No step copies MonthFirstDay into the new period columns, so the period range starts
            // out unrelated to the month each row held.
            AddColumn("dbo.TimesheetAmountsEntities", "PeriodStartDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountsEntities", "PeriodEndDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // This is a required whole-number column, declared as long, unlike the int hour
            // columns in the child tables.
            AddColumn("dbo.TimesheetAmountsEntities", "PeriodHoursFromWorkingDays", c => c.Long(nullable: false));
            // The audit timestamps are nullable, so existing rows need no value for them.
            AddColumn("dbo.TimesheetAmountsEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountsEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            // The new key becomes the target of every foreign key the CreateTable calls above
            // declared on TimesheetAmountsEntities.
            AddPrimaryKey("dbo.TimesheetAmountsEntities", "TimesheetAmountsEntityId");
            // MonthFirstDay is dropped without being copied anywhere, so its values are lost once
            // Up completes.
            DropColumn("dbo.TimesheetAmountsEntities", "MonthFirstDay");
            // The old tables are dropped only after their constraints and indexes are gone. Their
            // rows are not moved into the new component and rate tables.
            DropTable("dbo.TimesheetAmountForEventEntities");
            DropTable("dbo.TimesheetAmountPropertiesEntities");
        }
        
        /// <summary>
        /// Rebuilds the old schema. Everything stored in the six tables that Up created is
        /// discarded.
        /// </summary>
        public override void Down()
        {
            // The old tables are recreated with only their primary keys. Their indexes and foreign
            // keys are added at the end, once TimesheetAmountsEntities has its old key back.
            CreateTable(
                "dbo.TimesheetAmountPropertiesEntities",
                c => new
                    {
                        TimesheetAmountPropertiesEntityId = c.Int(nullable: false, identity: true),
                        Points = c.Int(nullable: false),
                        DurationMilliseconds = c.Long(nullable: false),
                        Rate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ActiveOvertimeStartDateTime = c.Time(nullable: false, precision: 7),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId = c.Int(),
                    })
                .PrimaryKey(t => t.TimesheetAmountPropertiesEntityId);
            
            // EventId is an int here, whereas the tables created in Up store EventId as a long.
            CreateTable(
                "dbo.TimesheetAmountForEventEntities",
                c => new
                    {
                        TimesheetAmountForEventEntityId = c.Int(nullable: false, identity: true),
                        EventId = c.Int(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AmountAdjustedRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetAmountsEntity_TimesheetPartEntityId = c.Int(),
                    })
                .PrimaryKey(t => t.TimesheetAmountForEventEntityId);
            
            AddColumn("dbo.TimesheetAmountsEntities", "MonthFirstDay", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // All six constraints of the new tables are removed before their tables are dropped.
            // Four of them point at TimesheetAmountsEntityId, so they must also go before the key
            // drop below.
            DropForeignKey("dbo.TimesheetMonthPaymentRateEntities", "TimesheetAmountsEntity_TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetHourRateEntities", "TimesheetAmountsEntity_TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.DriverContractSnapshotEntities", "TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountComponentEntities", "TimesheetAmountsEntity_TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountRateEntities", "TimesheetAmountComponentEntity_TimesheetAmountComponentEntityId", "dbo.TimesheetAmountComponentEntities");
            DropForeignKey("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            // The indexes EF created for each new foreign key column are removed before their
            // tables are dropped.
            DropIndex("dbo.TimesheetMonthPaymentRateEntities", new[] { "TimesheetAmountsEntity_TimesheetAmountsEntityId" });
            DropIndex("dbo.TimesheetHourRateEntities", new[] { "TimesheetAmountsEntity_TimesheetAmountsEntityId" });
            DropIndex("dbo.TimesheetAmountRateEntities", new[] { "TimesheetAmountComponentEntity_TimesheetAmountComponentEntityId" });
            DropIndex("dbo.TimesheetAmountComponentEntities", new[] { "TimesheetAmountsEntity_TimesheetAmountsEntityId" });
            DropIndex("dbo.TimesheetEventReturnedOvertimeDetailsEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            DropIndex("dbo.DriverContractSnapshotEntities", new[] { "TimesheetAmountsEntityId" });
            // Dropping this key only succeeds because every foreign key referencing
            // TimesheetAmountsEntityId has already been removed above.
            DropPrimaryKey("dbo.TimesheetAmountsEntities");
            // The columns that Up added are removed in reverse order, with the identity column
            // last.
            DropColumn("dbo.TimesheetAmountsEntities", "Modified");
            DropColumn("dbo.TimesheetAmountsEntities", "Created");
            DropColumn("dbo.TimesheetAmountsEntities", "PeriodHoursFromWorkingDays");
            DropColumn("dbo.TimesheetAmountsEntities", "PeriodEndDate");
            DropColumn("dbo.TimesheetAmountsEntities", "PeriodStartDate");
            // The identity column can only be dropped after the primary key that used it is gone.
            DropColumn("dbo.TimesheetAmountsEntities", "TimesheetAmountsEntityId");
            // The new tables are dropped with rates before components, though their links were
            // already removed above.
            DropTable("dbo.TimesheetMonthPaymentRateEntities");
            DropTable("dbo.TimesheetHourRateEntities");
            DropTable("dbo.TimesheetAmountRateEntities");
            DropTable("dbo.TimesheetAmountComponentEntities");
            DropTable("dbo.TimesheetEventReturnedOvertimeDetailsEntities");
            DropTable("dbo.DriverContractSnapshotEntities");
            // TimesheetPartEntityId was never dropped by Up, so it still holds its values and can
            // carry the key again.
            AddPrimaryKey("dbo.TimesheetAmountsEntities", "TimesheetPartEntityId");
            // The indexes are recreated first, then the foreign keys. The first foreign key needs
            // the key restored above, and the second needs the primary key of the
            // TimesheetAmountForEventEntities table recreated earlier in Down. Neither foreign key
            // is given a cascade-delete option.
            CreateIndex("dbo.TimesheetAmountPropertiesEntities", "TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId");
            CreateIndex("dbo.TimesheetAmountForEventEntities", "TimesheetAmountsEntity_TimesheetPartEntityId");
            AddForeignKey("dbo.TimesheetAmountForEventEntities", "TimesheetAmountsEntity_TimesheetPartEntityId", "dbo.TimesheetAmountsEntities", "TimesheetPartEntityId");
            AddForeignKey("dbo.TimesheetAmountPropertiesEntities", "TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId", "dbo.TimesheetAmountForEventEntities", "TimesheetAmountForEventEntityId");
        }
    }
}
