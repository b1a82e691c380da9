/*
 * Replaces the PartSize and PartSizeDecimal columns of TripPartEntities with two required decimal
 * columns for a numerator and a denominator, and Down restores the old string and decimal columns.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripPart_part_size_split_numerator_and_denominator : DbMigration
    {
        public override void Up()
        {
            // Precision 18 with scale 2 allows 16 digits before the point and 2 after, for example
            // 12.50.
            AddColumn("dbo.TripPartEntities", "PartSizeNumeratorPart", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.TripPartEntities", "PartSizeDenominatorPart", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // No step copies old values into the new columns before these drops, so existing part
            // sizes are not carried over.
            DropColumn("dbo.TripPartEntities", "PartSize");
            DropColumn("dbo.TripPartEntities", "PartSizeDecimal");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TripPartEntities", "PartSizeDecimal", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.TripPartEntities", "PartSize", c => c.String());
            DropColumn("dbo.TripPartEntities", "PartSizeDenominatorPart");
            DropColumn("dbo.TripPartEntities", "PartSizeNumeratorPart");
        }
    }
}
