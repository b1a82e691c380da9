/*
 * Readiness state of a declaration; the default value is Valid.
 */
namespace ObvoRa.DataModel.DeclarationExport
{
    public enum DeclarationStatus
    {
        Valid,
        MissingData,
        SendingError
    }
}
