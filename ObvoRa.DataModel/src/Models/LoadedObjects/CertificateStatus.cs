/*
 * Lists three certificate states, each bound by nameof to a localized resource entry, so a renamed
 * or removed resource key fails to compile.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.LoadedObjects
{
    public enum CertificateStatus
    {
        /// <summary>
        /// Valid is member 0, so a default or unassigned CertificateStatus reads as Valid, not
        /// Unknown.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CertificateStatusValid), typeof(Resources))]
        Valid,

        [LocalizedDescription(nameof(Resources.CertificateStatusInvalid), typeof(Resources))]
        Invalid,

        [LocalizedDescription(nameof(Resources.CertificateStatusUnknown), typeof(Resources))]
        Unknown
    }
}
