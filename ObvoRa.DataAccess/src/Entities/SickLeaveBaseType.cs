/*
 * Bases for sick-leave pay, numbered 0 to 2; the first two use the GrossZus and
 * GrossZusSubstractRewards resource keys rather than keys prefixed with SickLeaveBaseType.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum SickLeaveBaseType
    {
        [LocalizedDescription(nameof(Resources.GrossZus), typeof(Resources))]
        GrossZus,
        [LocalizedDescription(nameof(Resources.GrossZusSubstractRewards), typeof(Resources))]
        GrossZusSubstractRewards,
        [LocalizedDescription(nameof(Resources.SickLeaveBaseTypeFromContract), typeof(Resources))]
        FromContract,
    }
}
