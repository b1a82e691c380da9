/*
 * IMI declaration operation kind; the explicit values 0 and 1 fix each member, and nameof ties
 * each label to a Resources entry.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.DeclarationExport
{
    public enum ImiDeclarationOperationType
    {
        [LocalizedDescription(nameof(Resources.Cabotage), typeof (Resources))]
        Cabotage = 0,
        [LocalizedDescription(nameof(Resources.InternationalCarriage), typeof (Resources))]
        InternationalCarriage = 1
    }
}
