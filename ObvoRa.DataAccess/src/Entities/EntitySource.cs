/*
 * Sources an entity can come from, with fixed values 0 to 4.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum EntitySource
    {
        ObvoRa = 0,
        TmsNavigator = 1,
        TravelManagementSystem = 2,
        Tacho = 3,
        External = 4,
    }
}
