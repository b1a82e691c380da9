using System;

namespace ObvoRa.DataModel.DeclarationExport
{
    /// <summary>
    /// Temporary password has expired
    /// </summary>
    public class TemporaryPasswordExpiredException : Exception
    {
    }
}
