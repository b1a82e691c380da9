/*
 * Sends a driver declaration to a remote JSON service. It first logs in with a configured login
 * and password to get a bearer token. ProcessSending then maps the SipsiDeclaration, with its
 * company, director, France representative and driver data, into the service's request body and
 * posts it. After the post, the returned code is logged, reported with the encoded request body to
 * a statistics endpoint, and stored as a DriverForeignWorkDeclaration through the unit-of-work
 * factory. These steps run in that order on the calling thread. Any exception from login, mapping,
 * posting or saving ends the send with false, while statistics errors are ignored.
 */
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Converters;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;
using System;
using System.Net;
using System.Reflection;
using System.Text;
using log4net;

namespace ObvoRa.DataModel.DeclarationExport
{
    public class SipsiDeclarationSender
    {
        readonly IModelCreator _modelCreator;
        readonly IUnitOfWorkFactory _unitOfWorkFactory;
        readonly ILoggedUserService _loggedUser;
        readonly IApplicationInfo _applicationInfo;
        /// <summary>
        /// Shared by all instances; it receives the errors caught in SendDeclaration and the input
        /// and output summaries.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(typeof(SipsiDeclarationSender));

        public SipsiDeclarationSender(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWork, ILoggedUserService loggedUser, IApplicationInfo applicationInfo)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWork;
            _loggedUser = loggedUser;
            _applicationInfo = applicationInfo;
        }

        /// <summary>
        /// Returns true only when login, posting and saving all complete without throwing;
        /// WebClient raises WebException for failed HTTP calls, and that lands in the catch. Saving
        /// comes after the post, so a failure while saving returns false even though the service
        /// has already accepted the declaration.
        /// </summary>
        public bool SendDeclaration(SipsiDeclaration declaration)
        {
            try
            {
                var token = Login();
                ProcessSending(token, declaration);
            }
            catch (Exception e)
            {
                _logger.Error("SIPSI export error", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Posts a JSON object with lowercase login and password keys to the configured base URL
        /// followed by "login", then reads the token from the JSON reply. The URL is joined as is,
        /// so the configured value must already end with the separator the service expects.
        /// </summary>
        LoginResult Login()
        {
            var url = _modelCreator.Create<SipsiServiceUrlConfiguration, ConfigurationName>();
            var login = _modelCreator.Create<SipsiLoginConfiguration, ConfigurationName>();
            var password = _modelCreator.Create<SipsiPasswordConfiguration, ConfigurationName>();

            var wc = new WebClient();
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";
            wc.Encoding = Encoding.UTF8;
            string parameters = JsonConvert.SerializeObject(new { login = login.Value, password = password.Value });
            var result = wc.UploadString(url.Value + "login", parameters);
            return JsonConvert.DeserializeObject<LoginResult>(result);
        }

        void ProcessSending(LoginResult token, SipsiDeclaration sipsiDeclaration)
        {
            DriverContractReaderModel dm = new DriverContractReaderModel(_unitOfWorkFactory, sipsiDeclaration.Driver);

            // This separate client carries the bearer token from Login and is built anew for each
            // send.
            var wc = new WebClient()
            {
                Headers =
                {
                    [HttpRequestHeader.ContentType] = "application/json",
                    [HttpRequestHeader.Authorization] = "Bearer " + token.token
                },
                Encoding = Encoding.UTF8
            };
            // Logged before the request body is built, so an attempt shows in the log even when
            // mapping or posting fails.
            LogInput(sipsiDeclaration);

            // The property names of these anonymous objects become the JSON keys the service
            // reads. Dates use yyyy-MM-dd, and a director without a birthday is sent as
            // 0001-01-01. The phone falls back to the office number when the mobile one is null or
            // empty. Each lump-sum amount is sent only when its payment type is LumpSum; otherwise
            // it is 0.
            var parameters = JsonConvert.SerializeObject(new
            {
                TransmisValeurId = 4,
                CFONom = "TRANSMIS",
                CFOPrenom = sipsiDeclaration.Driver.FullName, // z danych kierowcy: Imię i nazwisko
                DirigeantDAE = new // Prezes firmy
                {
                    DAECoordonneesDAE = new // adres firmy
                    {
                        CPSAdresse = sipsiDeclaration.Company.Address,
                        CPSCodePostale = sipsiDeclaration.Company.PostalCode,
                        CPSCodePays = sipsiDeclaration.Company.Country.Code,
                        CPSVille = sipsiDeclaration.Company.City
                    },
                    IdentificationDirigeantDAE = new // Dane personalne
                    {
                        DateNaissance = (sipsiDeclaration.Company.Director.Birthday ?? DateTime.MinValue).ToString("yyyy-MM-dd"),
                        NomPatronymique = sipsiDeclaration.Company.Director.Surname,
                        CodeNationalite = sipsiDeclaration.Company.Director.BirthCountry.Code,
                        Prenom = sipsiDeclaration.Company.Director.FirstName,
                        LieuDeNaissance = sipsiDeclaration.Company.Director.BirthPlace, // Miejsce urodzenia
                    },
                    Courriel = sipsiDeclaration.Company.Email,
                    DAERCSIRET = "PL" + sipsiDeclaration.Company.Nip,
                    NomOuRaisonSociale = sipsiDeclaration.Company.Name, // Company.Name
                    NumeroSiretOuRCS = sipsiDeclaration.Company.LegalStatus,
                    Telephone = !string.IsNullOrEmpty(sipsiDeclaration.Company.MobilePhone) ? sipsiDeclaration.Company.MobilePhone : sipsiDeclaration.Company.OfficePhone, // Telefon
                    NumeroLicence = sipsiDeclaration.Company.LicenseNumber
                },
                FraisDeceDAE = new // koszty delegowania
                {
                    FraisAdhesionDAE = new
                    {
                        MontantBrutFormule = sipsiDeclaration.AccommodationExpensesPaymentType == SipsiDeclaration.SipsiPaymentType.LumpSum ? sipsiDeclaration.AccommodationExpensesLumpSum : 0, // Kwota za zakwaterowanie Suma
                        ModeTarificationFormuleFraisAdhesion = GetCostType(sipsiDeclaration.AccommodationExpensesPaymentType) // PRIS_EN_CHARGE | AVANCES | VERSEMENT | AUTRE
                    },
                    FraisCouvertDAE = new
                    {
                        MontantBrutFormule = sipsiDeclaration.FoodExpensesPaymentType == SipsiDeclaration.SipsiPaymentType.LumpSum ? sipsiDeclaration.FoodExpensesLumpSum : 0, // Kwota na wyżywenie Suma
                        ModeTarificationFormuleFraisCouvert = GetCostType(sipsiDeclaration.FoodExpensesPaymentType) // PRIS_EN_CHARGE | AVANCES | VERSEMENT | AUTRE
                    },
                    FraisVoyageDAE = new
                    {
                        MontantBrutFormule = sipsiDeclaration.TravelExpensesPaymentType == SipsiDeclaration.SipsiPaymentType.LumpSum ? sipsiDeclaration.TravelExpensesLumpSum : 0, //  Kwota na koszty podroży Suma
                        ModeTarificationFormuleFraisVoyage = GetCostType(sipsiDeclaration.TravelExpensesPaymentType), // PRIS_EN_CHARGE | AVANCES | VERSEMENT | AUTRE
                    }
                },
                PeriodeDeDetachementDAE = new // Okres delegowania
                {
                    DateDebutMission = sipsiDeclaration.DateFrom.ToString("yyyy-MM-dd"),
                    DateFinMission = sipsiDeclaration.DateTo.ToString("yyyy-MM-dd")
                },
                MandataireDAE = new // przedstawiciel we Francji
                {
                    TypeDeFormation = "MANDATAIRE",
                    RaisonSociale = sipsiDeclaration.Company.FranceRepresentative.CompanyName, // nazwa dla przedstawiciela we Francji
                    NumeroSiret = sipsiDeclaration.Company.FranceRepresentative.SiretNumber,
                    Courriel = sipsiDeclaration.Company.FranceRepresentative.Email, // Email
                    CoordonneesMandataire = new // dane przedstawiciela we Francji
                    {
                        CPSAdresse = sipsiDeclaration.Company.FranceRepresentative.Address, // adres
                        CPSCodePostale = sipsiDeclaration.Company.FranceRepresentative.PostalCode, //kod pocztowy
                        CPSCodePays = "FR",
                        CPSVille = sipsiDeclaration.Company.FranceRepresentative.City // miasto
                    },
                    Telephone = sipsiDeclaration.Company.FranceRepresentative.Phone, //Telefon
                    LieuControle = sipsiDeclaration.Company.FranceRepresentative.DocumentLocation == Containers.Company.FranceRepresentative.DocumentStorageLocation.SecureStoragePlace ? "SERVEUR" : "REPRESENTANT",
                },
                SalarieDetachesDAE = new[]
                {
                    new
                    {
                        // The body holds exactly one employee, the declaration's driver.
                        // Birthday.Value throws when the driver has no birthday, which makes the
                        // send return false. DateDebutMission comes from WorkingStartTime, while
                        // the legal dates repeat DateFrom and DateTo.
                        AdreseDomicileSalarie = new // Adres pracownika
                        {
                            CPSAdresse = sipsiDeclaration.Driver.Address,
                            CPSCodePostale = sipsiDeclaration.Driver.PostalCode,
                            CPSCodePays = sipsiDeclaration.Driver.Country.Code,
                            CPSVille = sipsiDeclaration.Driver.City // Miasto
                        },
                        DateDeDebutLegale = sipsiDeclaration.DateFrom.ToString("yyyy-MM-dd"),
                        DateDeFinLegale = sipsiDeclaration.DateTo.ToString("yyyy-MM-dd"),
                        DateDebutMission = sipsiDeclaration.WorkingStartTime.ToString("yyyy-MM-dd"),
                        DateNaissance = sipsiDeclaration.Driver.Birthday.Value.ToString("yyyy-MM-dd"),
                        DRCHDCategorieSalarie = sipsiDeclaration.Driver.PositionInFrance,
                        DRCHCodeNationaliteSalarie = sipsiDeclaration.Driver.Nationality.Code,
                        NomPatronymique = sipsiDeclaration.Driver.Surname, // Nazwisko,
                        DRCHCodePaysNaissance = sipsiDeclaration.Driver.BirthCountry.Code,
                        DAEPays = sipsiDeclaration.Company.Country.Code, // kraj
                        DRCHCodePaysSalarie = sipsiDeclaration.Driver.Country.Code,
                        Prenom = sipsiDeclaration.Driver.Name, // imie
                        DRCHLstSalaryQualifications = GetQualifications(),
                        DRCHDemiHeureMension = sipsiDeclaration.HourRate,
                        DispoACFSalarie = "false",
                        DRCHGenreSalarie = sipsiDeclaration.Driver.DriverSex == Sex.Male ? "MASCULIN" : "FEMININ",
                        DRCHLieuNaissance = sipsiDeclaration.Driver.PlaceOfBirth
                    }
                }
            });
            // The same base URL as in Login, here followed by "declarations".
            var url = _modelCreator.Create<SipsiServiceUrlConfiguration, ConfigurationName>();
            var result = wc.UploadString(url.Value + "declarations", parameters);
            // Only the code field of the reply is read; it becomes both the stored DeclarationCode
            // and the statistics SIPSICode.
            var res = JsonConvert.DeserializeObject<SendingResult>(result);
            LogOutput(res);
            // Runs before saving but cannot stop it, since SendStatistics swallows its own errors.
            SendStatistics(res, parameters);
            SaveResult(res, sipsiDeclaration);
        }

        /// <summary>
        /// Stores the declaration period and the returned code as a Delegation record with
        /// ConfirmationReceived set to false, then commits. The connection returned by
        /// GetConnectionForCurrentThread must also be an IManagedUnitOfWork, or the cast throws;
        /// the using block disposes the connection either way.
        /// </summary>
        void SaveResult(SendingResult result, SipsiDeclaration declaration)
        {
            using (var conn = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var foreignWorkDeclarationStorage = new ForeignWorkDeclarationStorage(conn);
                foreignWorkDeclarationStorage.AddDeclaration(new DriverForeignWorkDeclaration
                {
                    Driver = declaration.Driver,
                    DateFrom = declaration.DateFrom,
                    DateTo = declaration.DateTo,
                    DeclarationType = ForeignWorkDeclarationType.Delegation,
                    DeclarationCode = result.code,
                    ConfirmationReceived = false
                });

                ((IManagedUnitOfWork)conn).Commit();
            }
        }

        /// <summary>
        /// Every driver is declared with the same qualification.
        /// </summary>
        string GetQualifications()
        {
            return "OUVRIER";
        }

        /// <summary>
        /// Maps payment types to the service's cost codes; OtherPayment and any value not listed
        /// fall through to AUTRE.
        /// </summary>
        string GetCostType(SipsiDeclaration.SipsiPaymentType type)
        {
            switch (type)
            {
                case SipsiDeclaration.SipsiPaymentType.DirectPayment:
                    return "PRIS_EN_CHARGE";
                case SipsiDeclaration.SipsiPaymentType.ReimbusmentByEmployer:
                    return "AVANCES";
                case SipsiDeclaration.SipsiPaymentType.LumpSum:
                    return "VERSEMENT";
                case SipsiDeclaration.SipsiPaymentType.OtherPayment:
                default:
                    return "AUTRE";
            }
        }

        /// <summary>
        /// Writes one info line with the user, driver, period, the three expense types and the
        /// France representative. It dereferences GetLoggedUser() without a null check, so it
        /// expects a logged-in user; a null user throws and the send returns false.
        /// </summary>
        void LogInput(SipsiDeclaration sipsiDeclaration)
        {
            _logger.Info(string.Format("{0} {1} {2} {3} {4:yyyy-MM-dd} - {5:yyyy-MM-dd} {6} - {7}, {8} - {9}, {10} - {11}, {12} - {13}",
                Resources.SipsiExportMessage,
                _loggedUser.GetLoggedUser().Login,
                Resources.SipsiDriver,
                sipsiDeclaration.Driver.FullName,
                sipsiDeclaration.DateFrom,
                sipsiDeclaration.DateTo,
                Resources.TravelExpensesPaymentType.ToLower(), FromatPaymentType(sipsiDeclaration.TravelExpensesPaymentType, sipsiDeclaration.TravelExpensesLumpSum),
                Resources.FoodExpensesPaymentType.ToLower(), FromatPaymentType(sipsiDeclaration.FoodExpensesPaymentType, sipsiDeclaration.FoodExpensesLumpSum),
                Resources.AccommodationExpensesPaymentType.ToLower(), FromatPaymentType(sipsiDeclaration.AccommodationExpensesPaymentType, sipsiDeclaration.AccommodationExpensesLumpSum),
                Resources.FranceRepresentative, FormatFranceRepresentative(sipsiDeclaration)
                ));
        }

        /// <summary>
        /// Joins the representative fields with spaces; null fields add nothing, because string
        /// concatenation treats null as empty.
        /// </summary>
        string FormatFranceRepresentative(SipsiDeclaration sipsiDeclaration)
        {
            return sipsiDeclaration.Company.FranceRepresentative.CompanyName + " "
                   + sipsiDeclaration.Company.FranceRepresentative.Address + " "
                   + sipsiDeclaration.Company.FranceRepresentative.City + " "
                   + sipsiDeclaration.Company.FranceRepresentative.PostalCode + " "
                   + sipsiDeclaration.Company.FranceRepresentative.Email + " "
                   + sipsiDeclaration.Company.FranceRepresentative.Phone + " SIRET - "
                   + sipsiDeclaration.Company.FranceRepresentative.SiretNumber;

        }

        /// <summary>
        /// For lump sums, the amount is appended to the label in "#,#0.00" format under the current
        /// culture, with null treated as 0; for example, 1234.5 becomes 1,234.50 under an English
        /// culture. ReimbusmentByEmployer has no text of its own and is logged with the
        /// other-payment text.
        /// </summary>
        string FromatPaymentType(SipsiDeclaration.SipsiPaymentType paymentType, double? lumpSum)
        {
            if (paymentType == SipsiDeclaration.SipsiPaymentType.LumpSum)
                return Resources.SipsiPaymentTypeLumpSum.ToLower() + (lumpSum ?? 0).ToString("#,#0.00");
            if (paymentType == SipsiDeclaration.SipsiPaymentType.DirectPayment)
                return Resources.SipsiPaymentTypeDirectPayment.ToLower();
            return Resources.SipsiPaymentTypeOtherPayment.ToLower();
        }

        /// <summary>
        /// Records the code the service returned for this declaration.
        /// </summary>
        void LogOutput(SendingResult result)
        {
            _logger.Info(Resources.SipsiId + " - " + result.code);
        }

        /// <summary>
        /// Reports the declaration to a statistics endpoint. The JSON request body is encoded as
        /// UTF-8 and sent as Base64, together with the licence and key numbers, the user's login
        /// and the returned code. The endpoint comes from the SipsiStatisticsUrl app setting when
        /// it is present, and from a built-in address otherwise.
        /// </summary>
        private void SendStatistics(SendingResult result, string declarationJson)
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(declarationJson);
                // The login is read through ?., so a missing user sends a null username instead of
                // failing.
                var registrationData = new Statistics
                {
                    LicenseNumber = _applicationInfo.LicenseNumber.ToString(),
                    KeyNumber = _applicationInfo.KeyNumber.ToString(),
                    STUsername = _loggedUser.GetLoggedUser()?.Login,
                    SIPSICode = result.code,
                    SIPSIRemove = "false",
                    SIPSIFormJson = Convert.ToBase64String(bytes),
                };

                var wc = new WebClient();
                wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The user agent has the form "ObvoRa/v1.2.3 (Windows 10.0.x; 64-bit)", using
                // three version parts.
                wc.Headers[HttpRequestHeader.UserAgent] = "ObvoRa/v" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + " (" + GetOSInfo() + ")";
                wc.Encoding = Encoding.UTF8;
                wc.UploadString(System.Configuration.ConfigurationManager.AppSettings["SipsiStatisticsUrl"] ?? "https://stats.vendor.example/sipsi_log", JsonConvert.SerializeObject(registrationData));
            }
            catch
            {
                //nie interesuje nas poprawność logu, nie przerywamy działania przez ewentualny błąd
            }
        }

        /// <summary>
        /// Builds the text inside the user-agent parentheses, such as "Windows 10.0.19045.0;
        /// 64-bit", adding the service pack name only when it is not empty.
        /// </summary>
        private string GetOSInfo()
        {
            OperatingSystem os = Environment.OSVersion;
            string osInfo = "Windows " + os.Version.ToString();
            if (os.ServicePack != "")
                osInfo += " " + os.ServicePack;
            osInfo += "; " + GetOSArchitecture().ToString() + "-bit";
            return osInfo;
        }

        /// <summary>
        /// Reads the machine-level PROCESSOR_ARCHITECTURE variable and compares its first three
        /// characters with x86, ignoring case. AMD64 or ARM64 give 64, while x86 or a missing value
        /// give 32.
        /// </summary>
        private int GetOSArchitecture()
        {
            string result = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine);
            if (!string.IsNullOrEmpty(result) && string.Compare(result, 0, "x86", 0, 3, true) != 0)
                return 64;
            return 32;
        }

        /// <summary>
        /// Reply of the login call; Json.NET fills token from the JSON key of the same name.
        /// </summary>
        class LoginResult
        {
            public string token { get; set; }
        }

        /// <summary>
        /// Reply of the declarations call; only code is used.
        /// </summary>
        class SendingResult
        {
            public string code { get; set; }
        }

        /// <summary>
        /// Body of the statistics request, serialized with these property names as keys; every
        /// value is a string, including the Base64-encoded request body.
        /// </summary>
        class Statistics
        {
            public string LicenseNumber { get; set; }
            public string KeyNumber { get; set; }
            public string STUsername { get; set; }
            public string SIPSIRemove { get; set; }
            public string SIPSICode { get; set; }
            public string SIPSIFormJson { get; set; }
        }
    }
}
