using System;

namespace ObvoRa.DataModel.DeclarationExport
{
    /// <summary>
    /// Password has expired
    /// </summary>
    public class PasswordExpiredException : Exception
    {
    }
}
