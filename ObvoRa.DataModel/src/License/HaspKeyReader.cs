/*
 * Wraps sessions with a HASP hardware key through Aladdin's API. Most read methods log in, run one
 * query, log out and return the result, while GetFeatureInformation uses the static GetInfo call
 * without a session. Statuses are never thrown; they are only written to the log, and the method
 * returns whatever the buffer or reference holds. Only the parameterless constructor assigns a
 * logger, so a reader built for a specific feature logs nothing unless Logger is set afterwards.
 */
using System;
using Aladdin.HASP;
using Aladdin.HASP.Envelope;
using log4net;

namespace ObvoRa.DataModel.License
{
    public class HaspKeyReader : IDisposable
    {
        private readonly Hasp _hasp;

        public ILog Logger { get; set; }

        public HaspKeyReader()
        {
            Logger = LogManager.GetLogger(GetType());
            _hasp = new Hasp(HaspFeature.Default);
        }

        public HaspKeyReader(ProductFeature feature)
        {
            _hasp = new Hasp(HaspFeature.FromFeature((int)feature));
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public DateTime GetCurrentTime()
        {
            Login();

            DateTime haspTime = new DateTime();

            // haspTime starts as the default DateTime and holds the key's clock only if GetRtc
            // fills it; the status is only logged.
            HaspStatus status = _hasp.GetRtc(ref haspTime);

            LogStatus(status, "_hasp.GetRtc");

            Logout();

            return haspTime;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public string GetKeyInformation()
        {
            Login();

            string driversNumber = string.Empty;
            // Hasp.KeyInfo asks for session information about the key itself; the string is
            // returned unparsed for callers to interpret.
            HaspStatus hstatus = _hasp.GetSessionInfo(Hasp.KeyInfo, ref driversNumber);

            LogStatus(hstatus, "Hasp.GetSessionInfo");

            Logout();

            return driversNumber;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public string GetFeatureInformation()
        {
            // The scope and format XML choose which feature elements appear in the returned info
            // string; the vendor code is passed directly, so no login is needed.
            string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope/>";
            string format = "<haspformat root=\"hasp_info\">" +
                            "    <feature>" +
                            "       <element name=\"id\" />" +
                            "       <element name=\"name\" />" +
                            "       <element name=\"license\" />" +
                            "       <element name=\"expired\" />" +
                            "       <element name=\"locked\" />" +
                            "       <element name=\"expired\" />" +
                            "       <element name=\"disabled\" />" +
                            "       <element name=\"usable\" />" +
                            "    </feature>" +
                            "</haspformat>";
            string vendorCode = "HASP_VENDOR_CODE_PLACEHOLDER";

            string info = null;
            HaspStatus status = Hasp.GetInfo(scope, format, vendorCode, ref info);

            LogStatus(status, "Hasp.GetInfo");

            return info;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public byte[] ReadMemory()
        {
            Login();

            HaspFile dataOnlyFile = _hasp.GetFile(HaspFileId.ReadOnly);

            // Reads the first 20 bytes of the read-only memory file; ProductLicenseManager slices
            // the license id and driver limit from this buffer.
            byte[] memory = new byte[20];

            HaspStatus status = dataOnlyFile.Read(memory, 0, memory.Length);

            LogStatus(status, "file.Read");

            Logout();

            return memory;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public HaspStatus Login()
        {

            HaspStatus status = _hasp.Login("HASP_VENDOR_CODE_PLACEHOLDER");

            LogStatus(status, "_hasp.Login");

            return status;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public HaspStatus Logout()
        {
            HaspStatus status = _hasp.Logout();
            LogStatus(status, "_hasp.Logout");

            return status;
        }

        /// <summary>
        /// Dispose only logs out, so after a method that already logged out this issues a second
        /// logout whose status is just logged.
        /// </summary>
        public void Dispose()
        {
            Logout();
        }

        /// <summary>
        /// The second parameter is only a label naming the call, placed before the status in the
        /// log line.
        /// </summary>
        private void LogStatus(HaspStatus status, string haspLogin)
        {
            if (Logger != null)
            {
                Logger.Info($"HaspKeyReader: {haspLogin} {status}");
            }
        }
    }
}
