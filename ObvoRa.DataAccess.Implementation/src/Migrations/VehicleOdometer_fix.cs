/*
 * Rewrites VehicleOdometerEntities.DriverCardEntityId by treating its stored value as a driver id
 * and replacing it with the id of one of that driver's cards. Down is empty, so the rewrite is not
 * undone.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class VehicleOdometer_fix : DbMigration
    {
        public override void Up()
        {
            // The WHERE limits the update to rows whose value matches some card's DriverEntityId.
            // When a driver has several cards, the one with the latest LastCardActivity wins, with
            // CardValidTo breaking ties.
            Sql(@"UPDATE
                    Odometer
                SET
                    Odometer.DriverCardEntityId = (SELECT TOP 1 [DriverCardEntityId] FROM DriverCardEntities Card WHERE Card.DriverEntityId = Odometer.DriverCardEntityId ORDER BY card.LastCardActivity DESC, card.CardValidTo DESC)
                FROM
                    [dbo].[VehicleOdometerEntities] AS Odometer
                WHERE
                    (SELECT COUNT(0) FROM DriverCardEntities Card Where Odometer.[DriverCardEntityId] = Card.DriverEntityId) > 0");
        }
        
        public override void Down()
        {
        }
    }
}
