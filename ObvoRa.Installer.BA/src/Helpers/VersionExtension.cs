using System;

namespace ObvoRa.Installer.BA.Helpers
{
    public static class VersionExtension
    {
        public static string Format(this Version version)
        {
            if (version.Revision == 0)
            {
                return version.ToString(3);
            }

            return version.ToString();
        }
    }
}
