/*
 * Where foreign work time comes from: events (0), amplitude part (1) or reduced amplitude (2).
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TimesheeteEventForeignWorkTimeSourceType
    {
        Events,
        AmplitudePart,
        ReducedAmplitude
    }
}
