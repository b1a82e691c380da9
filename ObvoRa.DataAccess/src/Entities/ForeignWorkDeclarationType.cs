/*
 * Lists foreign work declaration types by country, each described through
 * LocalizedDescriptionAttribute with a key into the shared Resources type.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataAccess.Entities
{
    public enum ForeignWorkDeclarationType
    {
        [LocalizedDescription("France", typeof(Resources))]
        France,
        [LocalizedDescription("Germany", typeof(Resources))]
        Germany,
        [LocalizedDescription("Austria", typeof(Resources))]
        Austria,
        [LocalizedDescription("Holland", typeof(Resources))]
        Holland,
        [LocalizedDescription("Imi", typeof(Resources))]
        Imi,
        // The Austrian notification and the French (SIPSI) delegation declarations.
        [LocalizedDescription("Austria", typeof(Resources))]
        Notification = Austria,
        /// <summary>
        /// As aliases, Notification equals Austria and Delegation equals France, so at run time
        /// they are the same values and carry the same description keys.
        /// </summary>
        [LocalizedDescription("France", typeof(Resources))]
        Delegation = France,
    }
}
