// Stand-in for Sentinel HASP's Aladdin.HASP API (Hasp, HaspFeature, HaspFile, HaspFileId, HaspStatus):
// no dongle exists here, so every call answers that no key is present and returns no data
// (and, as the envelope would, refuses callers kept encrypted: see Envelope.cs).
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
    }

    public enum HaspFileId
    {
        ReadOnly,
    }

    public struct HaspFeature
    {
        private readonly int _id;

        private HaspFeature(int id) { _id = id; }

        public static HaspFeature Default => new HaspFeature(0);

        public static HaspFeature FromFeature(int feature) => new HaspFeature(feature);
    }

    public class HaspFile
    {
        // Reads nothing: no key.
        public HaspStatus Read(byte[] buffer, int offset, int length) => Hasp.NoKey();
    }

    public class Hasp
    {
        public const string KeyInfo = "<haspformat format=\"keyinfo\"/>";

        private readonly HaspFeature _feature;

        public Hasp(HaspFeature feature) { _feature = feature; }

        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info) => NoKey();

        public HaspStatus Login(string vendorCode) => NoKey();

        public HaspStatus Logout() => NoKey();

        public HaspStatus GetRtc(ref DateTime time) => NoKey();

        public HaspStatus GetSessionInfo(string format, ref string info) => NoKey();

        public HaspFile GetFile(HaspFileId fileId) => new HaspFile();

        internal static HaspStatus NoKey()
        {
            Envelope.EnvelopeRuntime.RefuseEncryptedCallers();
            return HaspStatus.HaspNotFound;
        }
    }
}
