/*
 * Adds two non-null integer generation mode columns to trips, one for the homeland part and one
 * for the foreign country part. Down drops both.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TripPartEntity_add_TripPartGenerationModes : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripEntities", "HomlandPartGenerationMode", c => c.Int(nullable: false));
            AddColumn("dbo.TripEntities", "ForeignCountryPartGenerationMode", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Down drops the columns in the reverse of the order Up added them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "ForeignCountryPartGenerationMode");
            DropColumn("dbo.TripEntities", "HomlandPartGenerationMode");
        }
    }
}
