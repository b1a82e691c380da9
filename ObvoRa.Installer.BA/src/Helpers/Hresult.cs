/*
 * Reports success for zero or positive status codes, as HRESULTs do.
 */
namespace ObvoRa.Installer.BA.Helpers
{
    internal class Hresult
    {
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }
    }
}
