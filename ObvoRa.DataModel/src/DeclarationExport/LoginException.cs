using System;

namespace ObvoRa.DataModel.DeclarationExport
{
    /// <summary>
    /// Login failed in declaration login request
    /// </summary>
    public class LoginException : Exception
    {
    }
}
