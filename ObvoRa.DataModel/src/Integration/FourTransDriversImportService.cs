/*
 * Reads a semicolon-separated driver export in the Windows-1250 code page and writes drivers and
 * their first contract to the database. ImportDriversFromFile starts a background thread that runs
 * ImportDrivers. Each data row is read through GetColumn, which finds a cell by its normalized
 * header name, and small parsers turn that cell text into names, dates, enums and amounts. A
 * driver is looked up by card number and added only if absent. A contract is added only when the
 * row has a start date and the driver has none yet. Progress and the final counts reach the caller
 * through two callbacks, both invoked on the import thread.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using log4net;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Integration
{
    public class FourTransDriversImportService : IFourTransDriversImportService
    {
        /// <summary>
        /// Header keys are in the form GetColumnNameToIndexDictionary produces: lowercase with
        /// every space removed. A header cell with spaces or capitals still matches its constant.
        /// </summary>
        private const string NameAndSurnameColumn = "nazwiskoimię";
        private const string PhoneNumberColumn = "nrtel.kom.";
        private const string CardNumberColumn = "nrkarty:";
        private const string BirthdayColumn = "dataur.";
        private const string ContractStartDateColumn = "dataod";
        private const string ContractEndDateColumn = "datado";
        private const string ContractTypeColumn = "systempracy";
        private const string ContractWorkTimeColumn = "etat";
        private const string ContractSettlementColumn = "angaż";
        private const string IsActiveColumn = "status";
        private const string ContractRateColumn = "stawkawynagradzania";
        private const string OverhoursLumpSumColumn = "ryczałtzagodz.nadliczbowe";
        private const string NightLumpSumColumn = "ryczałtzagodz.nocne";
        private const string DutyLumpSumColumn = "ryczałtzadyżury";
        private const string BonusColumn = "premia";
        private const string DriverQualificationForFranceColumn = "stawkazaszeregowaniafrancja";
        private const string ReduceRateOfAbsenceColumn = "pomniejszaj_ryczalty";

        /// <summary>
        /// Supplies the connection for the import thread; ImportDrivers opens it and commits it
        /// once at the end.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly ILog _logger = LogManager.GetLogger(typeof(FourTransDriversImportService));

        public FourTransDriversImportService(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Returns at once while the import runs on a new thread. Callers that update a UI from the
        /// callbacks must marshal back to their own thread.
        /// </summary>
        public void ImportDriversFromFile(string file, Action<string> onDriverImportStarted, Action<bool, int, int> onDriverImportFinish)
        {
            // An empty path starts no thread and invokes neither callback.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            Thread importThread = new Thread(() =>
            {
                try
                {
                    ImportDrivers(file, onDriverImportStarted, onDriverImportFinish);
                }
                catch(Exception e)
                {
                    // Any exception from ImportDrivers ends up here. It is logged and reported as
                    // a failure with both counts zero, and no exception leaves the thread.
                    _logger.Error(e);
                    onDriverImportFinish?.Invoke(false, 0, 0);
                }
            }
            );

            importThread.Start();
        }

        private void ImportDrivers(string file, Action<string> onDriverImportStarted, Action<bool, int, int> onDriverImportFinish)
        {
            var driversAmount = 0;
            var driversAdded = 0;

            // The connection is requested inside the import thread because the factory hands out a
            // connection per current thread.
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            using (var fileStream = new StreamReader(file, Encoding.GetEncoding("Windows-1250")))
            {              
                // The first line of the file is read and discarded. The second line holds the
                // column headers.
                var columnsField = fileStream.ReadLine();
                columnsField = fileStream.ReadLine();

                // A file with no header line returns here without invoking either callback.
                if (string.IsNullOrWhiteSpace(columnsField))
                {
                    return;
                }

                var columnNameToIndexDictionary = GetColumnNameToIndexDictionary(columnsField.Split(';'));
                var line = 2;
                while ((columnsField = fileStream.ReadLine()) != null)
                {
                    line++;

                    if (string.IsNullOrWhiteSpace(columnsField))
                    {
                        continue;
                    }

                    // Counts every non-blank row, including rows skipped later for a missing card
                    // or name. The second number passed to onDriverImportFinish is this count.
                    driversAmount++;

                    var columns = columnsField.Split(';');
                    // The single name column holds the surname first and then the given names.
                    // GetSurname and GetName split it at the first space.
                    var driver = new Driver
                    {
                        Name = GetName(GetColumn(NameAndSurnameColumn, columns, columnNameToIndexDictionary)),
                        Surname = GetSurname(GetColumn(NameAndSurnameColumn, columns, columnNameToIndexDictionary)),
                        PhoneNumber = GetColumn(PhoneNumberColumn, columns, columnNameToIndexDictionary),
                        DriverCards = new ObservableCollection<DriverCardDetails>
                        {
                            new DriverCardDetails {
                                CardNumber = new DriverCardNumber(GetColumn(CardNumberColumn, columns, columnNameToIndexDictionary), 0)
                            }
                        },
                        Birthday = GetDate(GetColumn(BirthdayColumn, columns, columnNameToIndexDictionary)),
                        IsActive = GetIsActive(GetColumn(IsActiveColumn, columns, columnNameToIndexDictionary)),
                    };

                    // Rows without a card number are logged with their line number and skipped.
                    // The card is the key used to find an existing driver.
                    if (string.IsNullOrWhiteSpace(driver.CardNumber.Value))
                    {
                        _logger.Info($"[Import z 4Trans] Brak karty kierowcy w linii numer {line} w pliku {file}");
                        continue;
                    }

                    if (string.IsNullOrWhiteSpace(driver.Name) && string.IsNullOrWhiteSpace(driver.Surname))
                    {
                        _logger.Info($"[Import z 4Trans] Brak imienia i nazwiska kierowcy w linii numer {line} w pliku {file}");
                        continue;
                    }

                    // Invoked only for rows that passed both checks, before any database work for
                    // that row.
                    onDriverImportStarted?.Invoke(driver.FullName);

                    var isAdded = false;

                    var driverStorage = new DriverStorage(connection);
                    // Looks up an existing driver by the row's single card number.
                    var driverFromDatabase = driverStorage.Load(new List<DriverCardNumber>{driver.CardNumber});

                    if (driverFromDatabase == null)
                    {
                        driverStorage.Add(driver);
                        isAdded = true;
                    }
                    else
                    {
                        _logger.Info($"[Import z 4Trans] Kierowca o numerze karty {driver.CardNumber.Value} zapisany w pliku {file} w linii o numerze {line} istnieje już w bazie danych");
                        // From here the stored driver is used, so the row's name, phone, birthday
                        // and status are not applied to it. The contract below is attached to the
                        // stored record.
                        driver = driverFromDatabase;
                    }

                    var driverStartDate = GetDate(GetColumn(ContractStartDateColumn, columns, columnNameToIndexDictionary));

                    // A row without a parsable start date creates no contract. A newly added
                    // driver still counts as added.
                    if (!driverStartDate.HasValue)
                    {
                        if (isAdded)
                        {
                            driversAdded++;
                        }
                        continue;
                    }

                    // Starts from the default contract. Only the fields below are overwritten from
                    // the row.
                    var driverContract = DriverContractsModel.CreateDefaultContract();
                    driverContract.StartDate = driverStartDate.Value;
                    driverContract.EndDate = GetDate(GetColumn(ContractEndDateColumn, columns, columnNameToIndexDictionary));
                    driverContract.Type = GetContractType(GetColumn(ContractTypeColumn, columns, columnNameToIndexDictionary));
                    driverContract.WorkTime = GetWorkTime(GetColumn(ContractWorkTimeColumn, columns, columnNameToIndexDictionary));
                    // The same work-time cell sets both the fraction and the weekly hours.
                    driverContract.WeekWorkTimeHours = GetWeekWorkTimeHours(GetColumn(ContractWorkTimeColumn, columns, columnNameToIndexDictionary));
                    driverContract.Settlement = GetSettlement(GetColumn(ContractSettlementColumn, columns, columnNameToIndexDictionary));
                    driverContract.ContractRate = GetAmount(GetColumn(ContractRateColumn, columns, columnNameToIndexDictionary));
                    // The rate column is read twice. Text containing the minimal-rate marker sets
                    // this flag, and GetAmount returns 0 for the same text.
                    driverContract.IsMinimalContractRate = GetIsMinimalRate(GetColumn(ContractRateColumn, columns, columnNameToIndexDictionary));

                    driverContract.LumpSumRates.OvertimeRate = GetLumpSumAmount(GetColumn(OverhoursLumpSumColumn, columns, columnNameToIndexDictionary));
                    driverContract.LumpSumRates.NightRate = GetLumpSumAmount(GetColumn(NightLumpSumColumn, columns, columnNameToIndexDictionary));
                    driverContract.LumpSumRates.DutyRate = GetLumpSumAmount(GetColumn(DutyLumpSumColumn, columns, columnNameToIndexDictionary));

                    // One column value sets all eight lump-sum reduction options to the same flag.
                    bool reduceRateOfAbsence = GetLumpSumReduceRateOfAbsence(GetColumn(ReduceRateOfAbsenceColumn, columns, columnNameToIndexDictionary));
                    driverContract.LumpSumOptions.ReduceRatesForLeave = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceRatesForNotPaidLeave = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceRatesForSickLeave = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceAdditionForEuWork = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceAllRates = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceDuty = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceNightWork = reduceRateOfAbsence;
                    driverContract.LumpSumOptions.ReduceOverhoures = reduceRateOfAbsence;

                    driverContract.AdditionalRates.BonusRate.Value = GetAmount(GetColumn(BonusColumn, columns, columnNameToIndexDictionary));
                    driverContract.DriverQualifications = GetFranceDriverQualifications(GetColumn(DriverQualificationForFranceColumn, columns, columnNameToIndexDictionary));
                   
                    // Only the France qualification comes from the file; every other country is
                    // set to NotSet.
                    driverContract.DriverQualificationsAustria = DriverContractEntity.AustriaDriverQualificationsType.NotSet;
                    driverContract.DriverQualificationsLuxembourg = DriverContractEntity.LuxembourgDriverQualificationsType.NotSet;
                    driverContract.DriverQualificationsItaly = DriverContractEntity.ItalyDriverQualificationsType.NotSet;
                    driverContract.DriverQualificationsBelgium= DriverContractEntity.BelgiumDriverQualificationsType.NotSet;
                    driverContract.DriverQualificationsFinland = DriverContractEntity.FinlandDriverQualificationsType.NotSet;
                    driverContract.DriverQualificationsDenmark = DriverContractEntity.DenmarkDriverQualificationsType.NotSet;

                    var driverContractStorage = new DriverContractStorage(connection, driver);

                    // A contract is added only when the driver has none. An existing driver that
                    // already has a contract is left unchanged and not counted.
                    if (!driverContractStorage.HasContract())
                    {
                        driverContractStorage.AddContract(driverContract);
                        isAdded = true;
                    }

                    // A row is counted once whether it added the driver, the contract, or both.
                    if (isAdded)
                    {
                        driversAdded++;
                    }

                    ((IManagedUnitOfWork)connection).StoreInMemoryChanges();
                }
                ((IManagedUnitOfWork)connection).Commit();
            }

            // Reached only after the commit. For example, 10 non-blank rows with 2 missing cards,
            // 3 existing drivers that already have contracts and 5 new drivers report (true, 5,
            // 10).
            onDriverImportFinish(true, driversAdded, driversAmount);
        }

        /// <summary>
        /// Returns an empty string, never null, when the header is absent or the row is shorter
        /// than the header index. The parsers can therefore call string methods on the result
        /// directly.
        /// </summary>
        private string GetColumn(string columnName, string[] columns, Dictionary<string, int> nameToIndexDictionary)
        {
            if(!nameToIndexDictionary.ContainsKey(columnName))
            {
                return string.Empty;
            }

            var index = nameToIndexDictionary[columnName];

            if(index >= columns.Count())
            {
                return string.Empty;
            }

            return columns[index];
        }

        /// <summary>
        /// Returns the text before the first space, or the whole text if there is no space. For
        /// "Kowalski Jan Maria" it returns "Kowalski".
        /// </summary>
        private string GetSurname(string surnameAndName)
        {
            var surnameIndex = surnameAndName.IndexOf(' ');

            if(surnameIndex == -1)
            {
                return surnameAndName;
            }

            return surnameAndName.Substring(0, surnameIndex);
        }

        /// <summary>
        /// Returns everything after the first space, or an empty string if there is no space. For
        /// "Kowalski Jan Maria" it returns "Jan Maria".
        /// </summary>
        private string GetName(string surnameAndName)
        {
            var surnameIndex = surnameAndName.IndexOf(' ');

            if (surnameIndex == -1)
            {
                return string.Empty;
            }
            
            return surnameAndName.Substring(surnameIndex + 1);
        }

        /// <summary>
        /// Tries four exact formats in order and returns the first that parses, or null when the
        /// cell is empty or no format fits. The calendar is the invariant one, whatever the machine
        /// culture.
        /// </summary>
        private DateTime? GetDate(string date)
        {
            if(string.IsNullOrWhiteSpace(date))
            {
                return null;
            }

            if (DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return result;
            }

            if (DateTime.TryParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }

            if (DateTime.TryParseExact(date, "dd-MM-yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }

            if (DateTime.TryParseExact(date, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// True only for an exact match with the localized active-status text; any other value,
        /// including empty, gives false.
        /// </summary>
        private bool GetIsActive(string isActive)
        {
            if (isActive == Resources.IsActive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Exact comparison with localized resource texts. Unknown or empty text yields NotSet.
        /// </summary>
        private DriverContractEntity.ContractType GetContractType(string type)
        {
            if (type == Resources.ContractTypeBasic)
            {
                return DriverContractEntity.ContractType.Basic;
            }

            if (type == Resources.ContractTypeCivilLawAgreement)
            {
                return DriverContractEntity.ContractType.CivilLawAgreement;
            }

            if (type == Resources.ContractTypeIntermittent)
            {
                return DriverContractEntity.ContractType.Intermittent;
            }

            if (type == Resources.ContractTypeMix)
            {
                return DriverContractEntity.ContractType.Mix;
            }

            if (type == Resources.ContractTypeTask)
            {
                return DriverContractEntity.ContractType.Task;
            }

            return DriverContractEntity.ContractType.NotSet;
        }

        /// <summary>
        /// Full-time text gives 1/1. Otherwise the first "digits/digits" pair is used, so "1/2"
        /// gives 1/2 and "3/2" gives 1/1.
        /// </summary>
        public WorkTimeFraction GetWorkTime(string workTime)
        {
            if (workTime == Resources.FullWorkTime)
            {
                return new WorkTimeFraction { NumeratorPart = 1, DenominatorPart = 1 };
            }

            var timeFractionMatch = Regex.Match(workTime, "([0-9]+)/([0-9]+)");

            // Groups.Count reflects the pattern's groups, the whole match plus two, so this holds
            // even when nothing matched.
            if (timeFractionMatch.Groups.Count != 3)
            {
                return new WorkTimeFraction { NumeratorPart = 1, DenominatorPart = 1 };
            }

            // With no match both groups are empty and parse to 0. The equality check below then
            // turns 0/0 into 1/1.
            int.TryParse(timeFractionMatch.Groups[1].Value, out int numeratorPart);
            int.TryParse(timeFractionMatch.Groups[2].Value, out int denominatorPart);

            // Fractions of one or more, such as "5/4" or "2/2", are stored as full time.
            if (numeratorPart > denominatorPart || numeratorPart == denominatorPart)
            {
                return new WorkTimeFraction { NumeratorPart = 1, DenominatorPart = 1 };
            }

            return new WorkTimeFraction { NumeratorPart = numeratorPart, DenominatorPart = denominatorPart };
        }

        /// <summary>
        /// Exactly the full-time resource text gives 40 hours; every other value, including a
        /// fraction or an empty cell, gives 39.
        /// </summary>
        public int GetWeekWorkTimeHours(string workTime)
        {
            return workTime == Resources.FullWorkTime ? 40 : 39;
        }

        /// <summary>
        /// Only the month-settlement text maps to Month; anything else, including empty, maps to
        /// Accounting.
        /// </summary>
        private DriverContractEntity.SettlementType GetSettlement(string settlement)
        {
            if (settlement == Resources.MonthSettlement)
            {
                return DriverContractEntity.SettlementType.Month;
            }

            return DriverContractEntity.SettlementType.Accounting;
        }

        private bool GetIsMinimalRate(string amount)
        {
            return amount.Contains("minimalne");
        }

        /// <summary>
        /// Strips the " PLN" suffix and parses with the invariant culture. "3500.50 PLN" gives
        /// 3500.50. Empty, minimal-rate or unparsable text gives 0.
        /// </summary>
        private decimal GetAmount(string amount)
        {
            amount = amount.Replace(" PLN", "");

            if (string.IsNullOrWhiteSpace(amount) || amount.Contains("minimalne"))
            {
                return 0.0M;
            }

            decimal.TryParse(amount, NumberStyles.Float, CultureInfo.InvariantCulture, out var rate);

            return rate;
        }

        /// <summary>
        /// Substring checks run in this order and the first match wins. Text containing none of the
        /// codes yields NotSet.
        /// </summary>
        private DriverContractEntity.FranceDriverQualificationsType GetFranceDriverQualifications(string qualifications)
        {
            if (string.IsNullOrWhiteSpace(qualifications))
            {
                return DriverContractEntity.FranceDriverQualificationsType.NotSet;
            }

            if (qualifications.Contains("120M"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.VehiclesFrom3Comma5To11;
            }

            if (qualifications.Contains("128M"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.VehiclesFrom11To19;
            }

            if (qualifications.Contains("138M"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.VehiclesAbove19;
            }

            if (qualifications.Contains("150M"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.HighQualifiedTruckDriver;
            }

            if (qualifications.Contains("138V"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.BusDriver;
            }

            if (qualifications.Contains("140V"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.BusDriverAndConductor;
            }

            if (qualifications.Contains("145V"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.TouristBusDriver;
            }

            if (qualifications.Contains("150V"))
            {
                return DriverContractEntity.FranceDriverQualificationsType.BigBusDriver;
            }

            return DriverContractEntity.FranceDriverQualificationsType.NotSet;
        }

        /// <summary>
        /// Empty or non-integer text gives true; an integer gives true unless it is 0. So "0" gives
        /// false and "2" gives true.
        /// </summary>
        private bool GetLumpSumReduceRateOfAbsence(string value)
        {
            if(string.IsNullOrWhiteSpace(value))
            {
                return true;
            }

            if (!int.TryParse(value, out var reduceRateOfAbsence))
            {
                return true;
            }

            return reduceRateOfAbsence != 0;
        }

        /// <summary>
        /// Strips " PLN" and parses like GetAmount. Empty, unparsable or zero values give a null
        /// Value rather than 0.
        /// </summary>
        private DriverAmountLumpSum GetLumpSumAmount(string amount)
        {
            amount = amount.Replace(" PLN", "");

            if (string.IsNullOrWhiteSpace(amount))
            {
                return new DriverAmountLumpSum { Value = null };
            }

            decimal.TryParse(amount, NumberStyles.Float, CultureInfo.InvariantCulture, out var rate);

            if (rate == 0.0M)
            {
                return new DriverAmountLumpSum { Value = null };
            }

            return new DriverAmountLumpSum { Value = rate };
        }

        /// <summary>
        /// Maps each normalized header cell to its position. When two headers normalize alike, the
        /// later position wins.
        /// </summary>
        private Dictionary<string, int> GetColumnNameToIndexDictionary(string[] columns)
        {
            if (columns == null || !columns.Any())
            {
                return new Dictionary<string, int>();
            }

            var columnNameToIndexDictionary = new Dictionary<string, int>();
            for(var i = 0; i < columns.Count(); i++)
            {
                // Lowercases with the current culture, trims and removes all spaces. For example,
                // "Data Ur." becomes "dataur.".
                columnNameToIndexDictionary[columns[i].ToLower().Trim().Replace(" ", string.Empty)] = i;
            }

            return columnNameToIndexDictionary;
        }
    }
}
