using System;

namespace ObvoRa.DataModel.Extensions
{
    public static class VersionExtension
    {
        public static string Format(this Version version)
        {
            return version.Revision == 0 ?
                version.ToString(3) : version.ToString();
        }
    }
}
