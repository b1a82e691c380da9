/*
 * Moves each odometer MidnightDate to 23:59:59 of the day before its stored date. It then pushes
 * forward one day any value that now falls before CardInsertionDate. Down is empty, so reverting
 * leaves the data changed.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class VehicleOdometerEntities_midnight_fix : DbMigration
    {
        public override void Up()
        {
            // The time part is discarded, so a value on day D at any hour becomes 23:59:59 on day
            // D-1.
            Sql("UPDATE VehicleOdometerEntities SET MidnightDate = CAST(DATEADD(DAY, -1, CONVERT(DATE, [MidnightDate])) AS DATETIME) + CAST('23:59:59' AS DATETIME)");
            // Must run second so it compares the shifted values; such a row ends at 23:59:59 on
            // its original day.
            Sql("UPDATE VehicleOdometerEntities SET MidnightDate = DATEADD(DAY, 1, MidnightDate) WHERE MidnightDate < CardInsertionDate");
        }
        
        public override void Down()
        {
        }
    }
}
