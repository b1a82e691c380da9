/*
 * Two entity kinds with fixed values: Trip is 0, MinimalPayment 1.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum EntityType
    {
        Trip = 0,
        MinimalPayment = 1
    }
}
