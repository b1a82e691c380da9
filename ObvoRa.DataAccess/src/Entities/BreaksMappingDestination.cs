/*
 * Lists the three break mapping destinations: Duty50, Duty100 and Work.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum BreaksMappingDestination
    {
        Duty50,
        Duty100,
        Work,
    }
}
