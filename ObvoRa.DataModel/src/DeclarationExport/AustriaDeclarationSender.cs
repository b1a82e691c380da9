/*
 * Fills in and submits a multi-page web form on the Austrian form server for one driver's
 * foreign-work declaration, then stores the returned PDF and records the declaration in the
 * database. The public SendDeclaration starts a single WebClientEx session and runs a fixed order
 * of steps. It downloads the start page, adds vehicle rows, posts the company page, the driver
 * page and the closing page, presses send and then downloads the PDF. Each step takes the HTML
 * returned by the step before it, because every post needs transaction and validation values read
 * from the latest page. Any exception stops the chain, is logged, and makes the call return false.
 * The database record is written only after every web step has succeeded.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using log4net;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Models.FileStoreDirectory;
using ObvoRa.Localization.Properties;
using System.IO;
using System.Text;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.DeclarationExport
{
    /// <summary>
    /// Instance state is only the logger and the two injected dependencies, all read-only. Every
    /// send opens its own web client, so no page or session state lasts between calls.
    /// </summary>
    public class AustriaDeclarationSender
    {
        /// <summary>
        /// The logger is named after the declaring type through reflection. It receives both the
        /// stripped validation text and any exception from a failed send.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used only to resolve the document storage directory where the downloaded PDF is saved.
        /// </summary>
        private readonly IModelCreator _modelCreator;
        /// <summary>
        /// Used only by SaveResult, which opens a unit of work once the web steps have finished.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// The last path segment under the notifications folder where downloaded PDFs are stored.
        /// </summary>
        public static string AustriaSubfolder = "Austria";
        // The form server's address comes from the AustriaDeclarationServiceUrl setting (ending in a slash); the public address is the default.
        private static readonly string DownloadUrl = System.Configuration.ConfigurationManager.AppSettings["AustriaDeclarationServiceUrl"] ?? @"https://www4.formularservice.gv.at/formularserver/user/";
        /// <summary>
        /// The page that is downloaded first to open a new form session. It is built on the
        /// configurable base address, so a changed setting moves this page as well.
        /// </summary>
        private static readonly string Url = DownloadUrl + @"formular.aspx?pid=fe66cedb506e495c94b3e826701443e5&pn=B0d66e914664149109b455bce26ceca4a&lang=pl";
        /// <summary>
        /// Every form post goes to this one address. The current page is selected by the posted
        /// transaction value and the button field, not by the URL.
        /// </summary>
        private static readonly string PostUrl = DownloadUrl + @"formular.aspx?__STACKPARA=lang%3d1045&__jumpie#scrollid";
        /// <summary>
        /// This browser-like user agent is added to the headers before the first download and again
        /// before every later request.
        /// </summary>
        private const string MozillaAgent = @"Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Win64; x64; Trident/5.0)";

        /// <summary>
        /// Both dependencies are stored without checks. A null passed here only shows up later,
        /// when the PDF path is resolved or the result is saved.
        /// </summary>
        public AustriaDeclarationSender(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// This is the only public entry point. It returns true only when every web step, the PDF
        /// download and the database save finish without an exception. Any exception, including the
        /// validation exceptions raised on purpose, is logged and turned into false. So a failure
        /// after the send post, such as in the PDF download, still gives false and skips the
        /// database record.
        /// </summary>
        public bool SendDeclaration(DeclarationWithVehicles declaration)
        {
            try
            {
                ProcessSending(declaration);
            }
            catch (Exception ex)
            {
                _logger.Error("Wystąpił błąd podczas eksportu delaracji dla Austrii", ex);
                return false;
            }
            return true;
        }

        private void ProcessSending(DeclarationWithVehicles declaration)
        {
            // The client lives for the whole session, so every request in the chain runs through
            // the same instance. The using block disposes it before the result is saved.
            using (var client = new WebClientEx())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                client.Headers.Add("User-Agent", MozillaAgent);

                // The start page is fetched as bytes and decoded as UTF-8 by hand. Its HTML
                // becomes the source from which the first post's transaction and validation values
                // are read.
                string source = Encoding.UTF8.GetString(client.DownloadData(Url));

                // Vehicle rows are added inside this step, before the company page is posted. The
                // returned HTML is the next page, or the same page with errors.
                source = PostFirstPage(client, declaration, source);

                // After the company page, the server's error list is checked so that bad input
                // stops the chain before any driver data is sent.
                CheckForValidationErrors(source, declaration);

                // The driver page can only be posted with values taken from the page returned
                // after the company step.
                source = PostDriverPage(client, declaration, source);

                CheckForValidationErrors(source, declaration);

                // The closing page's response is passed straight to the send step without an error
                // check.
                source = PostLastPage(client, declaration, source);

                // Calls the private two-argument overload, which posts the exit button. The public
                // one-argument method is a different overload.
                source = SendDeclaration(client, source);

                // Looks for the download link in the page returned after sending. It throws when
                // the link is missing, which also stops SaveResult.
                DownloadPdf(client, declaration, source);
            }

            // This line is reached only if nothing above threw. The database record therefore
            // follows a completed web session and a saved PDF.
            SaveResult(declaration);
        }

        /// <summary>
        /// Stores a notification-type declaration for the driver and period with
        /// ConfirmationReceived set to true. This works because the method runs only after the
        /// whole form flow has succeeded.
        /// </summary>
        private void SaveResult(DeclarationWithVehicles declaration)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new ForeignWorkDeclarationStorage(uow);
                // One record is added for each successful send. No check is made for an existing
                // declaration with the same driver and dates.
                storage.AddDeclaration(new DriverForeignWorkDeclaration()
                {
                    Driver = declaration.Driver,
                    DateFrom = declaration.DateFrom,
                    DateTo = declaration.DateTo,
                    DeclarationType = DataAccess.Entities.ForeignWorkDeclarationType.Notification,
                    ConfirmationReceived = true
                });

                // Nothing is kept until Commit is called. An exception before this line ends the
                // using block without committing.
                uow.Commit();
            }
        }

        /// <summary>
        /// Reports a failed page by searching the returned HTML for the form's error heading. It
        /// returns quietly when the heading is absent. When present, it cuts out the error block,
        /// strips a fixed set of tag fragments, logs the text and throws, so the send chain stops.
        /// </summary>
        private void CheckForValidationErrors(string source, DeclarationWithVehicles declaration)
        {
            var errorIndex = source.IndexOf("Nie podano następujących danych lub są one niepoprawne:");

            if (errorIndex == -1)
                return;

            // The block ends 15 characters before the next "Eingabeinfoblock1" found after the
            // heading. For example, a heading at 100 and that marker at 400 give an end of 385, so
            // 285 characters are taken. If the marker is missing, IndexOf gives -1, and -1 - 15 =
            // -16.
            var endOfErrorIndex = source.IndexOf("Eingabeinfoblock1", errorIndex) - 15;

            // The -16 case from a missing end marker lands here, so the text runs to the end of
            // the page.
            if (endOfErrorIndex <= -1)
                endOfErrorIndex = source.Length;

            string errors = source.Substring(errorIndex, (endOfErrorIndex - errorIndex));

            // Plain string removal of the listed fragments. Text inside the tags, such as link
            // targets and any tag not listed, stays in the logged message.
            errors = errors.Replace("</h2>", "");
            errors = errors.Replace("<ul class=\"vie-error-list\">", "");
            errors = errors.Replace("<li>", "");
            errors = errors.Replace("<a href=", "");
            errors = errors.Replace("</a>", "");
            errors = errors.Replace("</li>", "");
            errors = errors.Replace("</ul>", "");

            // The detailed error text goes only to the log. The thrown exception names just the
            // driver.
            _logger.Error(errors);

            throw new Exception($"Wystąpił błąd podczas eksportu kierowcy {declaration.Driver.FullName} do Austrii");
        }

        /// <summary>
        /// Posts the first page with company, director, contact and period data plus the vehicle
        /// rows. Vehicle rows are generated first, because their count decides how many extra rows
        /// must be added on the server. After that the transaction and validation values are read
        /// from the page as it is after those additions.
        /// </summary>
        private string PostFirstPage(WebClientEx client, DeclarationWithVehicles declaration, string source)
        {
            client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            client.Headers.Add("User-Agent", MozillaAgent);

            var declarationParams = new System.Collections.Specialized.NameValueCollection();

            // Vehicle fields are added to the collection before any row exists on the server. They
            // are only sent with the final post below, when all rows have been created.
            var vehiclesPositionCounter = PrepareVehiclesList(declarationParams, declaration);

            // The returned source replaces the start page, so the tokens read next belong to the
            // page that has all the rows.
            source = AddNewVehiclesPositions(client, vehiclesPositionCounter, source);

            declarationParams.Add("__EVENTTARGET", "");
            declarationParams.Add("__EVENTARGUMENT", "");
            // The transaction and validation values must come from the latest source. Values from
            // an earlier page would belong to a previous step of the session.
            declarationParams.Add("__WEBTRANSACTIONCALL", client.GetWebTransactionCall(source));
            declarationParams.Add("__VIEWSTATE", "");
            declarationParams.Add("__VIEWSTATEENCRYPTED", "");
            declarationParams.Add("__EVENTVALIDATION", client.GetEventValidation(source));
            // Company name and legal status are joined with one space, for example name "Trans"
            // and status "Sp. z o.o." give "Trans Sp. z o.o.".
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_Name$input", $"{declaration.Company.Name} {declaration.Company.LegalStatus}");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_EMailAdresse$input", declaration.Company.Email);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_GewerbebefugnisUGegenstand$input", declaration.Company.LicenseNumber);
            // The UID value is the company country code followed directly by the Nip, for example
            // "PL" and "1234567890" give "PL1234567890". A null Country throws here before the
            // country check below.
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_UID$input", $"{declaration.Company.Country.Code}{declaration.Company.Nip}");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_PLZ$input", declaration.Company.PostalCode);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_Ort$input", declaration.Company.City);
            // The company country goes through the shorter company mapping, which throws for any
            // code not listed there. The director, by contrast, uses the general country mapping.
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_Land$input", ConvertCompanyCountryToId(declaration.Company.Country));
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_Adresse$input", declaration.Company.Address);
            // The mobile phone is preferred and the office phone is used when the mobile is null
            // or empty.
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block1$Block1$b1_TelNr$input", (!string.IsNullOrEmpty(declaration.Company.MobilePhone)) ? declaration.Company.MobilePhone : declaration.Company.OfficePhone);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_Name$input", declaration.Company.Director.Surname);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_Vornamen$input", declaration.Company.Director.FirstName);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_Adresse$input", declaration.Company.Director.Address);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_Staatsbuergerschaft$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_PLZ$input", declaration.Company.Director.PostalCode);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_Ort$input", declaration.Company.Director.City);
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block2$Block2$b2_Land$input", ConvertCountryToId(declaration.Company.Director.Country));
            // The contact person dropdown is always set to the first option, and the other contact
            // block fields are sent empty.
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$GruppeFlieszend1$ddlAnsprechperson$input", "1");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_Name$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_Vornamen$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_Adresse$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_PLZ$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_Ort$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_Land$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_TelNr$input", "");
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block3$Block3$b2_EMailAdresse$input", "");
            // Dates are sent in day.month.year form, for example 3 March 2024 becomes
            // "03.03.2024".
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block5$BlockZR$b6_BeginnDat$input", declaration.DateFrom.ToString("dd.MM.yyyy"));
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block5$BlockZR$b6_EndeDat$input", declaration.DateTo.ToString("dd.MM.yyyy"));
            // Submits the page through the next button. The posted value must be present for the
            // server to move on.
            declarationParams.Add("Xml$zkot_3$Steps$Seitenfolge1$ctl00$next$input", "dalej");

            return Encoding.UTF8.GetString(client.UploadValues(PostUrl, declarationParams));
        }

        /// <summary>
        /// Fills the vehicle rows and returns how many rows were used. Vehicles whose VehicleId is
        /// -1 are skipped. The rest are grouped by registration country, with an empty or null
        /// country counted as "PL". Each group is split into rows of up to four, and every row also
        /// carries the group's country code.
        /// </summary>
        private int PrepareVehiclesList(System.Collections.Specialized.NameValueCollection declarationParams, DeclarationWithVehicles declaration)
        {
            // Row numbers in the field names start at 1, so the counter holds the next free row.
            var vehiclesPositionCounter = 1;

            var firstCountrySeparatedGroup = declaration.Vehicles.Where(x => x.VehicleId.Value != -1).GroupBy(y => !string.IsNullOrEmpty(y.RegistrationCountry) ? y.RegistrationCountry : "PL").ToList();

            foreach (var registrationCountryGroup in firstCountrySeparatedGroup)
            {
                var counter = 0;
                var vehiclesNamesLine = String.Empty;

                // The string form of each vehicle item is what goes into the row text.
                foreach (var item in registrationCountryGroup.Select(x => x).ToList())
                {
                    // Every entry gets a trailing ", ". The last two characters are cut off when a
                    // row is written, so "A, B, " is sent as "A, B".
                    vehiclesNamesLine += $"{item}, ";
                    counter++;
                    // A row is flushed after exactly four vehicles. For example, 6 vehicles in PL
                    // and 2 in DE give row 1 with four PL, row 2 with two PL and row 3 with two
                    // DE.
                    if (counter == 4)
                    {
                        declarationParams.Add($"Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block4$Block4$grpKFZ$list$_{vehiclesPositionCounter}$tbKFZKZ$input", vehiclesNamesLine.Substring(0, vehiclesNamesLine.Length - 2));
                        declarationParams.Add($"Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block4$Block4$grpKFZ$list$_{vehiclesPositionCounter}$tbKFZLK$input", registrationCountryGroup.Key);

                        counter = 0;
                        vehiclesPositionCounter++;
                        vehiclesNamesLine = String.Empty;
                    }
                }

                // This writes the leftover row with fewer than four vehicles. When a group's size
                // is a multiple of four, the line is empty and nothing is written.
                if (!String.IsNullOrEmpty(vehiclesNamesLine))
                {
                    declarationParams.Add($"Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block4$Block4$grpKFZ$list$_{vehiclesPositionCounter}$tbKFZKZ$input", vehiclesNamesLine.Substring(0, vehiclesNamesLine.Length - 2));
                    declarationParams.Add($"Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block4$Block4$grpKFZ$list$_{vehiclesPositionCounter}$tbKFZLK$input", registrationCountryGroup.Key);
                    vehiclesPositionCounter++;
                }
            }

            // The counter is always one past the last row written. In the 6 PL plus 2 DE example
            // it ends at 4, so 3 is returned. With no usable vehicles it returns 0.
            return vehiclesPositionCounter - 1;
        }

        /// <summary>
        /// Adds rows on the server by pressing the new-row button once for each row beyond the
        /// first. For example, 3 rows lead to 2 posts, while 0 or 1 rows lead to none. Each post
        /// sends values read from the page returned by the post before it, which is why source is
        /// reassigned inside the loop.
        /// </summary>
        private string AddNewVehiclesPositions(WebClientEx client, int vehiclesPositionCounter, string source)
        {
            // create additional positions if necessary
            if (vehiclesPositionCounter > 1)
            {
                for (int i = 1; i < vehiclesPositionCounter; i++)
                {
                    NameValueCollection stepOneParamsSecond = new NameValueCollection
                    {
                        { "__EVENTTARGET", "" },
                        { "__EVENTARGUMENT", "" },
                        { "__WEBTRANSACTIONCALL", client.GetWebTransactionCall(source) },
                        { "__VIEWSTATE", "" },
                        { "__VIEWSTATEENCRYPTED", "" },
                        { "__EVENTVALIDATION", client.GetEventValidation(source) },
                        { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$Block4$Block4$grpKFZ$buttons$_1$input", "nowy" }
                    };

                    // The updated page must be fed into the next loop pass and then returned, or
                    // the next request would carry tokens from an old page.
                    source = Encoding.UTF8.GetString(client.UploadValues(PostUrl, stepOneParamsSecond));
                }

            }

            return source;
        }

        /// <summary>
        /// Posts the driver page, with one driver in row 1 of the repeating block, and returns the
        /// server's reply.
        /// </summary>
        private string PostDriverPage(WebClientEx client, DeclarationWithVehicles declaration, string source)
        {
            // The form expects a comma as decimal separator. The "0.00" format used with this
            // provider turns a rate of 12.5 into "12,50".
            System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
            provider.NumberDecimalSeparator = ",";

            client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            client.Headers.Add("User-Agent", MozillaAgent);
            // The Birthday value is read without a null check, so a driver with no birthday throws
            // here and the send returns false. Other optional permit dates are sent as empty
            // strings when they have no value.
            NameValueCollection stepTwoParams = new NameValueCollection
            {
                { "__EVENTTARGET", "" },
                { "__EVENTARGUMENT", "" },
                { "__WEBTRANSACTIONCALL", client.GetWebTransactionCall(source) },
                { "__VIEWSTATE", "" },
                { "__VIEWSTATEENCRYPTED", "" },
                { "__EVENTVALIDATION", client.GetEventValidation(source) },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Name$input", declaration.Driver.Surname },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Vorname$input", declaration.Driver.Name },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Staatsbuergerschaft$input", ConvertCountryToId(declaration.Driver.Nationality) },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Geburtsdatum$input", declaration.Driver.Birthday.Value.ToString("dd.MM.yyyy") },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_SVNR$input", declaration.Driver.Pesel },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_SVTraeger$input", "ZUS" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Adresse$input", declaration.Driver.Address },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_PLZ$input", declaration.Driver.PostalCode },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Ort$input", declaration.Driver.City },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_Land$input", ConvertCountryToId(declaration.Driver.Country) },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4_ArtTaetigkeit$input", declaration.Driver.PositionInAustria },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4p2_Hoehe$input", declaration.HourRate.ToString("0.00", provider) },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4p2_Zeitraum$input", "4" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b8_BeginnArbeitsverhaeltnisDatum$input", declaration.WorkingStartTime.ToString("dd.MM.yyyy") },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b4p2_Sonstiges$input", "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$b8_Anmerkungen$input", "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpBe$grp$Behoerde$input", declaration.Driver.WorkPermitIssuingAuthority },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpBe$grp$Geschaeftszahl$input", declaration.Driver.WorkPermitNumber },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpBe$grp$Ausstellungsdatum$input", declaration.Driver.WorkPermitStartDate.HasValue ? declaration.Driver.WorkPermitStartDate.Value.ToString("dd.MM.yyyy") : "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpBe$grp$Geltungsdauer$input", declaration.Driver.WorkPermitExpirationDate.HasValue ? declaration.Driver.WorkPermitExpirationDate.Value.ToString("dd.MM.yyyy") : "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$be_Beilagen$input", (string.IsNullOrEmpty(declaration.Driver.WorkPermitNumber) ? "1" : "0") },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpAuf$grp$Behoerde$input", declaration.Driver.ResidencePermitIssuingAuthority },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpAuf$grp$Geschaeftszahl$input", declaration.Driver.ResidencePermitNumber },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpAuf$grp$Ausstellungsdatum$input", declaration.Driver.ResidencePermitStartDate.HasValue ? declaration.Driver.ResidencePermitStartDate.Value.ToString("dd.MM.yyyy") : "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$grpAuf$grp$Geltungsdauer$input", declaration.Driver.ResidencePermitExpirationDate.HasValue ? declaration.Driver.ResidencePermitExpirationDate.Value.ToString("dd.MM.yyyy") : "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$BlockRpt$list$_1$BlockRptGrp$auf_Beilagen$input", (string.IsNullOrEmpty(declaration.Driver.ResidencePermitNumber) ? "1" : "0") },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$GRPDATUMCHECK$endDatCheck$input", "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$GRPDATUMCHECK$startDatCheck$input", "" },
                { "Xml$zkot_3$Steps$Seitenfolge1$ctl00$next$input", "dalej" }
            };

            // The reply is checked for validation errors by ProcessSending before the closing page
            // is posted.
            return Encoding.UTF8.GetString(client.UploadValues(PostUrl, stepTwoParams));
        }

        /// <summary>
        /// Posts the closing page with the report comment and the confirmation checkbox, using
        /// values from the page returned by the driver step.
        /// </summary>
        private string PostLastPage(WebClientEx client, DeclarationWithVehicles declaration, string source)
        {
            client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            client.Headers.Add("User-Agent", MozillaAgent);
            NameValueCollection stepThreeParams = new NameValueCollection
            {
                { "__EVENTTARGET", "" },
                { "__EVENTARGUMENT", "" },
                { "__WEBTRANSACTIONCALL", client.GetWebTransactionCall(source) },
                { "__VIEWSTATE", "" },
                { "__VIEWSTATEENCRYPTED", "" },
                { "__EVENTVALIDATION", client.GetEventValidation(source) },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite3$grpAnmerkungen$tbAnmerkungen$input", declaration.CommentToReport },
                { "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite3$GruppeFlieszend9$cbBestaetigung$input$0", "0" },
                { "Xml$zkot_3$Steps$Seitenfolge1$ctl00$next$input", "dalej" }
            };

            // The reply must be the page that carries the send button, because its transaction
            // values are used directly by the send step.
            return Encoding.UTF8.GetString(client.UploadValues(PostUrl, stepThreeParams));
        }

        /// <summary>
        /// Finds the download link in the final page, builds a file name from the driver and
        /// period, makes sure the storage folder exists and saves the PDF there under a name not
        /// yet taken.
        /// </summary>
        private void DownloadPdf(WebClientEx client, DeclarationWithVehicles declaration, string source)
        {
            // A missing link throws, which stops the chain before SaveResult and makes the public
            // call return false.
            int downloadIndex = source.IndexOf("Download.aspx");

            if (downloadIndex == -1)
                throw new Exception("Wystąpił błąd podczas próby pobrania pliku PDF");

            // The link ends at the first target attribute after the link start. If that attribute
            // is missing, the computed length becomes negative and Substring throws, which is
            // handled like any other failure.
            var endOfLinkIndex = source.IndexOf(" target=\"MagWien_formularserver_Download\"", downloadIndex);

            // Minus one drops the closing quote before the target attribute. The entity &amp; is
            // decoded so the query string is valid. For example, Download.aspx?a=1&amp;b=2"
            // becomes Download.aspx?a=1&b=2.
            var link = source.Substring(downloadIndex, (endOfLinkIndex - downloadIndex - 1)).Replace("&amp;", "&");

            client.Headers.Add("User-Agent", MozillaAgent);

            // Driver name and dates go into the file name, for example dates 1.5 and 31.5 of one
            // year give "..._01_05_yyyy_31_05_yyyy.pdf" with the year filled in. Spaces are
            // replaced on the next line.
            string filename = $"ZKO3T_{declaration.Driver.FullName}_{declaration.DateFrom.ToString("dd_MM_yyyy")}_{declaration.DateTo.ToString("dd_MM_yyyy")}.pdf";

            filename = filename.Replace(" ", "_");

            var fileStoreDirectory = new FileStoreDirectoryCreator();

            // The folder is built from the configured document root, the notifications folder name
            // and AustriaSubfolder.
            var path = Path.Combine(_modelCreator.Create<DocFileDirectoryStorageConfiguration, ConfigurationName>().Value, DocFileDirectoryStorageConfiguration.NotificationsFolderName, AustriaSubfolder);

            // The folder must exist before DownloadFile writes into it.
            fileStoreDirectory.CreateDirectoryIfNotExist(path);

            // The link found on the page is relative, so it is appended to the configured base
            // address. A backslash joins the folder and the unique name.
            client.DownloadFile($"{DownloadUrl}{link}", $"{path}\\{GetUniqueFileName(filename, path)}");
        }

        /// <summary>
        /// Returns the given name if no file by that name exists, and otherwise adds _1, _2 and so
        /// on until a free name is found. For example, if "x.pdf" and "x_1.pdf" exist, the result
        /// is "x_2.pdf".
        /// </summary>
        private string GetUniqueFileName(string fileName, string directory)
        {
            var newFileName = fileName;
            var counter = 1;
            var exist = File.Exists($"{directory}\\{newFileName}");

            while (exist)
            {
                // Each try builds the name from the original name, not from the last try, so
                // suffixes never pile up as in "x_1_2.pdf". Replace removes every ".pdf" in the
                // name, not only the extension.
                newFileName = $"{fileName.Replace(".pdf", "")}_{counter}.pdf";
                exist = File.Exists($"{directory}\\{newFileName}");
                counter++;
            }
            return newFileName;
        }

        /// <summary>
        /// Sends the finished form by posting the exit button with values from the closing page. It
        /// returns the reply that DownloadPdf searches for the download link.
        /// </summary>
        private string SendDeclaration(WebClientEx client, string source)
        {
            client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            client.Headers.Add("User-Agent", MozillaAgent);

            NameValueCollection stepThreeParams = new NameValueCollection
            {
                { "__EVENTTARGET", "" },
                { "__EVENTARGUMENT", "" },
                { "__WEBTRANSACTIONCALL", client.GetWebTransactionCall(source) },
                { "__VIEWSTATE", "" },
                { "__VIEWSTATEENCRYPTED", "" },
                { "__EVENTVALIDATION", client.GetEventValidation(source) },
                { "Xml$zkot_3$Steps$Seitenfolge1$ctl00$exit$input", "Send" }
            };

            return Encoding.UTF8.GetString(client.UploadValues(PostUrl, stepThreeParams));
        }

        /// <summary>
        /// Turns a company's two-letter code into the value posted in the company country field. It
        /// accepts only the codes listed below.
        /// </summary>
        private string ConvertCompanyCountryToId(Country companyCountry)
        {
            // A null country throws with a localized message. The exception reaches
            // SendDeclaration, which logs it and returns false.
            if (companyCountry == null)
                throw new Exception(Resources.DeclarationExportValidationEmptyCompanyCountry);

            // The switch compares exact strings, so a lowercase code such as "pl" matches no case
            // and falls to the default throw.
            switch (companyCountry.Code)
            {
                case "BE":
                    return "1";
                case "BG":
                    return "2";
                case "HR":
                    return "3";
                case "CY":
                    return "4";
                case "CZ":
                    return "5";
                case "DK":
                    return "6";
                case "EE":
                    return "7";
                case "FI":
                    return "8";
                case "FR":
                    return "9";
                case "DE":
                    return "10";
                case "GR":
                    return "11";
                case "HU":
                    return "12";
                case "IS":
                    return "13";
                case "IE":
                    return "14";
                case "IT":
                    return "15";
                case "LV":
                    return "16";
                case "LI":
                    return "17";
                case "LT":
                    return "18";
                case "LU":
                    return "19";
                case "MT":
                    return "20";
                case "NL":
                    return "21";
                case "NO":
                    return "22";
                case "PL":
                    return "23";
                case "PT":
                    return "24";
                case "RO":
                    return "25";
                case "SK":
                    return "26";
                case "SI":
                    return "27";
                case "ES":
                    return "28";
                case "SE":
                    return "29";
                case "CH":
                    return "30";
                case "GB":
                    return "31";
                // A code missing from this list, for example AT, throws with the localized message
                // and the code appended.
                default:
                    throw new Exception(Resources.DeclarationExportValidationCantExportCompanyFromCountry + companyCountry.Code);
            }
        }

        /// <summary>
        /// Turns a two-letter code into the value posted in the director, nationality and driver
        /// country fields. It uses a larger table than the company mapping, and the same code maps
        /// to a different value. For example, PL gives "23" in the company mapping but "179" here,
        /// so the two tables cannot be swapped.
        /// </summary>
        private string ConvertCountryToId(Country country)
        {
            if (country == null)
                throw new Exception(Resources.DeclarationExportValidationEmptyCountry);

            // The match is case-sensitive, like the company mapping, and the values are not
            // consecutive. Numbers left out in the sequence have no code mapped to them.
            switch (country.Code)
            {
                case "AF":
                    return "1";
                case "AL":
                    return "3";
                case "DZ":
                    return "5";
                case "AS":
                    return "6";
                case "AD":
                    return "7";
                case "AO":
                    return "8";
                case "AI":
                    return "9";
                case "AG":
                    return "11";
                case "AR":
                    return "12";
                case "AM":
                    return "13";
                case "AW":
                    return "14";
                case "AU":
                    return "15";
                case "AT":
                    return "16";
                case "AZ":
                    return "17";
                case "BS":
                    return "18";
                case "BH":
                    return "19";
                case "BD":
                    return "20";
                case "BB":
                    return "21";
                case "BY":
                    return "22";
                case "BE":
                    return "23";
                case "BZ":
                    return "24";
                case "BJ":
                    return "25";
                case "BM":
                    return "26";
                case "BT":
                    return "27";
                case "BO":
                    return "28";
                case "BA":
                    return "30";
                case "BW":
                    return "31";
                case "BV":
                    return "32";
                case "BR":
                    return "33";
                case "VG":
                    return "34";
                case "BN":
                    return "35";
                case "BG":
                    return "36";
                case "BF":
                    return "37";
                case "BI":
                    return "38";
                case "KH":
                    return "39";
                case "CM":
                    return "40";
                case "CA":
                    return "41";
                case "CV":
                    return "42";
                case "KY":
                    return "43";
                case "CF":
                    return "44";
                case "TD":
                    return "45";
                case "CL":
                    return "47";
                case "CN":
                    return "48";
                case "CC":
                    return "50";
                case "CO":
                    return "51";
                case "KM":
                    return "52";
                case "CD":
                    return "53";
                case "CK":
                    return "54";
                case "CR":
                    return "55";
                case "HR":
                    return "56";
                case "CU":
                    return "57";
                case "CW":
                    return "58";
                case "CY":
                    return "59";
                case "CZ":
                    return "60";
                case "DK":
                    return "61";
                case "DJ":
                    return "62";
                case "DM":
                    return "63";
                case "DO":
                    return "64";
                case "TL":
                    return "65";
                case "EC":
                    return "66";
                case "EG":
                    return "67";
                case "SV":
                    return "68";
                case "GQ":
                    return "69";
                case "ER":
                    return "70";
                case "EE":
                    return "71";
                case "ET":
                    return "72";
                case "FK":
                    return "73";
                case "FO":
                    return "74";
                case "FJ":
                    return "75";
                case "FI":
                    return "76";
                case "FR":
                    return "77";
                case "GF":
                    return "78";
                case "TF":
                    return "79";
                case "GA":
                    return "80";
                case "GM":
                    return "81";
                case "GE":
                    return "82";
                case "DE":
                    return "83";
                case "GH":
                    return "84";
                case "GI":
                    return "85";
                case "GR":
                    return "86";
                case "GL":
                    return "87";
                case "GD":
                    return "88";
                case "GP":
                    return "89";
                case "GU":
                    return "90";
                case "GT":
                    return "91";
                case "GG":
                    return "92";
                case "GN":
                    return "93";
                case "GY":
                    return "95";
                case "HT":
                    return "96";
                case "HN":
                    return "98";
                case "HK":
                    return "99";
                case "HU":
                    return "100";
                case "IS":
                    return "101";
                case "IN":
                    return "102";
                case "ID":
                    return "103";
                case "IR":
                    return "104";
                case "IQ":
                    return "105";
                case "IE":
                    return "106";
                case "IM":
                    return "107";
                case "IL":
                    return "108";
                case "IT":
                    return "109";
                case "CI":
                    return "110";
                case "JM":
                    return "111";
                case "JP":
                    return "112";
                case "JE":
                    return "113";
                case "JO":
                    return "114";
                case "KZ":
                    return "115";
                case "KE":
                    return "116";
                case "KI":
                    return "117";
                case "XK":
                    return "118";
                case "KW":
                    return "119";
                case "KG":
                    return "120";
                case "LA":
                    return "121";
                case "LV":
                    return "122";
                case "LB":
                    return "123";
                case "LS":
                    return "124";
                case "LR":
                    return "125";
                case "LY":
                    return "126";
                case "LI":
                    return "127";
                case "LT":
                    return "128";
                case "LU":
                    return "129";
                case "MO":
                    return "130";
                case "MG":
                    return "131";
                case "MW":
                    return "132";
                case "MY":
                    return "133";
                case "MV":
                    return "134";
                case "ML":
                    return "135";
                case "MT":
                    return "136";
                case "MH":
                    return "137";
                case "MQ":
                    return "138";
                case "MR":
                    return "139";
                case "MU":
                    return "140";
                case "YT":
                    return "141";
                case "MX":
                    return "142";
                case "MD":
                    return "144";
                case "MC":
                    return "145";
                case "MN":
                    return "146";
                case "ME":
                    return "147";
                case "MS":
                    return "148";
                case "MA":
                    return "149";
                case "MZ":
                    return "150";
                case "MM":
                    return "151";
                case "NA":
                    return "152";
                case "NR":
                    return "153";
                case "NP":
                    return "154";
                case "NL":
                    return "155";
                case "NC":
                    return "158";
                case "NZ":
                    return "159";
                case "NI":
                    return "160";
                case "NE":
                    return "161";
                case "NG":
                    return "162";
                case "NU":
                    return "163";
                case "NF":
                    return "164";
                case "KP":
                    return "165";
                case "MK":
                    return "166";
                case "MP":
                    return "167";
                case "NO":
                    return "168";
                case "OM":
                    return "169";
                case "PK":
                    return "170";
                case "PW":
                    return "171";
                case "PA":
                    return "173";
                case "PG":
                    return "174";
                case "PY":
                    return "175";
                case "PE":
                    return "176";
                case "PH":
                    return "177";
                case "PN":
                    return "178";
                case "PL":
                    return "179";
                case "PT":
                    return "180";
                case "PR":
                    return "181";
                case "QA":
                    return "182";
                case "RO":
                    return "184";
                case "RU":
                    return "185";
                case "RW":
                    return "186";
                case "WS":
                    return "190";
                case "SM":
                    return "191";
                case "SA":
                    return "193";
                case "SN":
                    return "194";
                case "RS":
                    return "195";
                case "SC":
                    return "196";
                case "SL":
                    return "197";
                case "SG":
                    return "198";
                case "SK":
                    return "199";
                case "SI":
                    return "200";
                case "SB":
                    return "201";
                case "SO":
                    return "202";
                case "ZA":
                    return "203";
                case "KR":
                    return "205";
                case "SS":
                    return "206";
                case "ES":
                    return "207";
                case "LK":
                    return "208";
                case "SD":
                    return "215";
                case "SR":
                    return "216";
                case "SZ":
                    return "218";
                case "SE":
                    return "219";
                case "CH":
                    return "220";
                case "SY":
                    return "221";
                case "TW":
                    return "223";
                case "TJ":
                    return "224";
                case "TZ":
                    return "225";
                case "TH":
                    return "226";
                case "TG":
                    return "227";
                case "TK":
                    return "228";
                case "TO":
                    return "229";
                case "TT":
                    return "230";
                case "TN":
                    return "232";
                case "TR":
                    return "233";
                case "TM":
                    return "234";
                case "TC":
                    return "235";
                case "TV":
                    return "236";
                case "UG":
                    return "237";
                case "UA":
                    return "238";
                case "AE":
                    return "239";
                case "GB":
                    return "240";
                case "US":
                    return "241";
                case "UY":
                    return "242";
                case "UZ":
                    return "244";
                case "VU":
                    return "245";
                case "VA":
                    return "246";
                case "VE":
                    return "247";
                case "VN":
                    return "248";
                case "WF":
                    return "250";
                case "EH":
                    return "251";
                case "YE":
                    return "252";
                case "ZM":
                    return "254";
                case "ZW":
                    return "255";
                // Codes missing from this table, such as a made-up or retired code, throw with the
                // code appended. The error then shows up in the log as a failed send.
                default:
                    throw new Exception(Resources.DeclarationExportValidationMissingCountryMapping + country.Code);

            }
        }
    }
}
