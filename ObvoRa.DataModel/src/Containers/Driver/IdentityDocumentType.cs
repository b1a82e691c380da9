/*
 * Kinds of identity document; each label is named with nameof, so renaming a Resources entry
 * breaks the build.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.Driver
{
    public enum IdentityDocumentType
    {
        [LocalizedDescription(nameof(Resources.IdentityCard), typeof (Resources))]
        IdentityCard,

        [LocalizedDescription(nameof(Resources.Passport), typeof (Resources))]
        Passport
    }
}
