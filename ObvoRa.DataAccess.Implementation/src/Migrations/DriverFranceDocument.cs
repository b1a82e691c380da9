/*
 * Defines an Entity Framework 6 code-first migration whose Up step creates the
 * DriverFranceDocumentEntities table, tied to DriverEntities by a required foreign key, and whose
 * Down step removes it again. The class is partial: the other half supplies the migration Id and
 * the stored model snapshot, while this half holds the schema operations. Up needs the
 * DriverEntities table to exist already.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverFranceDocument : DbMigration
    {
        /// <summary>
        /// Applied when migrating forward past this migration. String columns given no length
        /// become nvarchar(max) on SQL Server. Every DateTime, Decimal and Boolean column except
        /// the two calibration dates is NOT NULL, so each insert must supply those values.
        /// </summary>
        public override void Up()
        {
            // Decimal columns with precision 18 and scale 2 keep two decimal places and at most 16
            // digits before the point. The key is an identity column filled in by the database.
            // The foreign key is created without cascade delete, so a driver that still has
            // document rows cannot be deleted. The index on DriverEntityId serves lookups of a
            // driver's documents.
            CreateTable(
                "dbo.DriverFranceDocumentEntities",
                c => new
                    {
                        DriverFranceDocumentEntityId = c.Int(nullable: false, identity: true),
                        CardNumber = c.String(),
                        CardIssuingState = c.String(),
                        DocumentNumber = c.String(),
                        CardExpiryDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        CardExpiryCountryId = c.String(),
                        StartDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        FamilyName = c.String(),
                        GivenNames = c.String(),
                        Address1 = c.String(),
                        Address2 = c.String(),
                        Address3 = c.String(),
                        Address4 = c.String(),
                        Address5 = c.String(),
                        Weigth = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PostCode = c.String(),
                        City = c.String(),
                        Country = c.String(),
                        Sex = c.String(),
                        Height = c.String(),
                        MotherName = c.String(),
                        FatherName = c.String(),
                        BirthAddress1 = c.String(),
                        BirthAddress2 = c.String(),
                        BirthAddress3 = c.String(),
                        BirthAddress4 = c.String(),
                        BirthAddress5 = c.String(),
                        BirthPostCode = c.String(),
                        BirthCity = c.String(),
                        BirthCountry = c.String(),
                        DeliveryState = c.String(),
                        DeliveryAddress = c.String(),
                        IsIcCardPresent = c.Boolean(nullable: false),
                        IsAdditionalOptionPresent = c.Boolean(nullable: false),
                        IsAdditionalElementsPresent = c.Boolean(nullable: false),
                        IsArchiveOrInactiveZonePresent = c.Boolean(nullable: false),
                        IsCompanyPresent = c.Boolean(nullable: false),
                        IsInvalidOrReplacedCardPresent = c.Boolean(nullable: false),
                        StartAgeRestrictionVehicles = c.Decimal(nullable: false, precision: 18, scale: 2),
                        StartAgeRestrictionPassengers = c.Decimal(nullable: false, precision: 18, scale: 2),
                        StartAgeRestrictionGoods = c.Decimal(nullable: false, precision: 18, scale: 2),
                        StartAgeRestrictionMotorcycles = c.Decimal(nullable: false, precision: 18, scale: 2),
                        StartAgeRestrictionTrailers = c.Decimal(nullable: false, precision: 18, scale: 2),
                        StartAgeRestrictionTractors = c.Decimal(nullable: false, precision: 18, scale: 2),
                        CreationDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        LastSavingDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DriverEntityId = c.Int(nullable: false),
                        DateOfCalibrationPreceding = c.DateTime(precision: 7, storeType: "datetime2"),
                        DateOfCalibrationSecondPreceding = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.DriverFranceDocumentEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            
        }
        
        /// <summary>
        /// Undoes Up in reverse order: the constraint first, then the index, then the table.
        /// </summary>
        public override void Down()
        {
            // The constraint is found by dependent table, column and referenced table, matching
            // the ForeignKey call in Up.
            DropForeignKey("dbo.DriverFranceDocumentEntities", "DriverEntityId", "dbo.DriverEntities");
            // The index is found by its column list, the same one passed to Index in Up.
            DropIndex("dbo.DriverFranceDocumentEntities", new[] { "DriverEntityId" });
            // Dropping the table removes all stored document rows.
            DropTable("dbo.DriverFranceDocumentEntities");
        }
    }
}
