/*
 * Result of sending a declaration; Successful is zero and so the default value.
 */
namespace ObvoRa.DataModel.DeclarationExport
{
    public enum DeclarationExportStatus
    {
        Successful,
        ValidationError,
        LoginError,
        PasswordExpired,
        TemporaryPasswordExpired,
        PasswordError,
        Exception
    }
}
