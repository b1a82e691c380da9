/*
 * Two modes, CurrentMonth (0, the default value) and NextMonth (1), each labelled by a localized
 * resource description looked up through nameof.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum PpkTaxModeType
    {
        [LocalizedDescription(nameof(Resources.PpkTaxModeTypeCurrentMonth), typeof(Resources))]
        CurrentMonth,
        [LocalizedDescription(nameof(Resources.PpkTaxModeTypeNextMonth), typeof(Resources))]
        NextMonth,

    }
}
