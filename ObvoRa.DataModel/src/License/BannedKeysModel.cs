/*
 * Checks whether the key id reported by the product license manager is in a fixed list of banned
 * ids. It also reports a key by posting that id and the application version as JSON to a
 * configured address. Both methods read the key id from the license manager again on each call,
 * and neither depends on the other having run. Reporting failures are logged and swallowed, so
 * SendViolationInfo never throws to its caller.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Versions;
using Aladdin.HASP.Envelope;

namespace ObvoRa.DataModel.License
{
    public class BannedKeysModel : IBannedKeysModel
    {
        private readonly IProductLicenseManager _productLicenseManager;
        private readonly IAvailableVersionsModel _availableVersionsModel;
        private readonly ILog _logger = LogManager.GetLogger(typeof(BannedKeysModel));

        //lista zbanowanych keyId
        private readonly List<int> _bannedKeys = new List<int>()
        {
            834464068,
            385293515
        };

        /// <summary>
        /// Read once per instance from the LicensingUrl app setting; the built-in address is used
        /// only when that setting is missing.
        /// </summary>
        private readonly string _violationInfoUrl = System.Configuration.ConfigurationManager.AppSettings["LicensingUrl"] ?? "https://licensing.example/zaginiony-klucz";

        public BannedKeysModel(IProductLicenseManager productLicenseManager, IAvailableVersionsModel availableVersionsModel)
        {
            _productLicenseManager = productLicenseManager;
            _availableVersionsModel = availableVersionsModel;

        }

        [EnvelopeMethodProtectionAttributes(Protect = true)]
        public bool IsKeyBanned()
        {
            // Contains is a linear scan of the list, so adding ids only lengthens the loop;
            // duplicates in the list change nothing.
            if (_bannedKeys.Contains(_productLicenseManager.GetKeyId()))
                return true;
            return false;
        }

        [EnvelopeMethodProtectionAttributes(Protect = true)]
        public void SendViolationInfo()
        {
            var uri = _violationInfoUrl;
            try
            {
                // Serialized property names follow the anonymous type, so the JSON keys are KeyId
                // and ApplicationVersion.
                var body = new { KeyId = _productLicenseManager.GetKeyId(), ApplicationVersion = _availableVersionsModel.ApplicationVersion };
                var jsonBody = JsonConvert.SerializeObject(body);

                // The JSON content type and UTF-8 encoding make UploadString send the serialized
                // object as a UTF-8 JSON body, posted because no method is given.
                using (var client = new WebClient
                {
                    Headers = { [HttpRequestHeader.ContentType] = "application/json" },
                    Encoding = Encoding.UTF8
                })
                {
                    client.UploadString(uri, jsonBody);
                }
            }
            catch (Exception e)
            {
                // Any failure, whether a bad address, a serialization error or an HTTP error
                // status, ends here, so the caller cannot tell whether the report arrived.
                _logger.Error("Wystąpił błąd podczas komunikacji z serwerem.", e);
            }
        }
    }
}
