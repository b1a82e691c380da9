/*
 * Imports drivers from a semicolon-separated text file: the first field of each line ("Driver",
 * "Card" or "Contract") picks how the rest is parsed. Parsing fills per-run dictionaries keyed by
 * the driver id written in the file, which link cards, contracts and group names to drivers.
 * Saving then matches each parsed driver against stored drivers, adds new drivers with their
 * contracts, adds only non-overlapping contracts to known drivers, and finally creates or extends
 * groups. Typed column parsers check index and format and throw, and any parse failure is rethrown
 * with its line number.
 */
namespace ObvoRa.DataModel.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using DataAccess;
    using DataAccess.Entities;
    using Containers.Driver;
    using Containers.Dictionaries;
    using Extensions;
    using log4net;
    using Storage;
    using Localization.Properties;

    /// <summary>
    /// Holds per-import state in instance fields, so one instance must not run two imports at the
    /// same time; each run clears that state first, except the cached country list.
    /// </summary>
    public class ObvoRaDriversImportService : IObvoRaDriversImportService
    {
        #region FIELDS

        private readonly ILog _logger = LogManager.GetLogger(typeof(ObvoRaDriversImportService));

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Cards read from "Card" rows, keyed by the driver id written in the file, not the
        /// database id; they are attached to matching drivers once the whole file has been read.
        /// </summary>
        private Dictionary<int, List<DriverCardDetails>> _driverToDriverCards = new Dictionary<int, List<DriverCardDetails>>();

        /// <summary>
        /// Contracts read from "Contract" rows, keyed by the file's driver id; read by
        /// GetContractsToSave during saving, so saving must happen before any later import clears
        /// it.
        /// </summary>
        private Dictionary<int, List<DriverContract>> _driverToDriverContracts = new Dictionary<int, List<DriverContract>>();

        /// <summary>
        /// Country dictionary loaded on first use by GetCountries and then kept for the life of
        /// this instance, across imports.
        /// </summary>
        private List<Country> _loadedCountries;

        /// <summary>
        /// Groups collected from driver rows, keyed by the exact group name text (case-sensitive,
        /// untrimmed), each holding the parsed Driver objects that named it.
        /// </summary>
        private Dictionary<string, DriversGroup> _nameToGroups = new Dictionary<string, DriversGroup>();

        #endregion FIELDS

        #region CONSTRUCTORS

        public ObvoRaDriversImportService(IUnitOfWorkFactory unitOfWorkFactory)
        {
            this._unitOfWorkFactory = unitOfWorkFactory;
        }

        #endregion CONSTRUCTORS

        #region PROPS

        /// <summary>
        /// Counts only drivers actually added as new during saving; drivers matched to stored ones
        /// are not counted.
        /// </summary>
        public int ImportedDrivers { get; set; }

        /// <summary>
        /// Counts every "Driver" row in the file, including rows later matched to stored drivers.
        /// </summary>
        public int DriversInFile { get; set; }

        #endregion PROPS

        #region METHODS

        /// <summary>
        /// Runs a full import: parse the whole file, then save. A parse error throws before
        /// anything is saved; progressAction is called with status text and must not be null.
        /// </summary>
        public void ImportDriversFromFile(string file, Action<string> progressAction)
        {
            // Resets counters and per-run dictionaries so data from a previous import does not mix
            // in.
            ImportedDrivers = 0;
            DriversInFile = 0;
            this._driverToDriverCards.Clear();
            this._driverToDriverContracts.Clear();
            this._nameToGroups.Clear();
            var importedDrivers = this.LoadDriversFromFile(file, progressAction);
            this.SaveImportedDrivers(importedDrivers, progressAction);
        }

        /// <summary>
        /// Reads the file line by line and returns drivers in file order, with their cards
        /// attached. Card and contract rows may appear before or after their driver row, because
        /// they are only collected into dictionaries here.
        /// </summary>
        private List<Driver> LoadDriversFromFile(string file, Action<string> progressAction)
        {
            // Counted for every line, blank ones included, so the number in the error message
            // matches the physical line in the file.
            int currentLineNumber = 0;
            var retList = new List<Driver>();
            try
            {
                progressAction(Resources.LoadingDataFromFile);
                // The file is decoded as Windows-1250, so files saved in another encoding may give
                // garbled non-ASCII text.
                using (var sr = new StreamReader(file, Encoding.GetEncoding("Windows-1250")))
                {
                    string line = string.Empty;
                    while ((line = sr.ReadLine()) != null)
                    {
                        currentLineNumber++;
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            // A plain split on ';' with no quoting, so a field value cannot
                            // contain a semicolon.
                            var splittedLine = line.Split(';').ToList();
                            // Lines with any other first field are silently ignored.
                            switch (splittedLine[0])
                            {
                                case "Driver":
                                    DriversInFile++;
                                    retList.Add(ParseDriver(splittedLine.Skip(1).ToList()));
                                    // Index 32 is taken on the unshifted line, so the group column
                                    // is the 33rd field of the row, right after the 32 fields
                                    // ParseDriver reads.
                                    ParseGroups(retList.Last(), 32, splittedLine);
                                    break;
                                case "Card":
                                    ParseDriverCard(splittedLine.Skip(1).ToList());
                                    break;
                                case "Contract":
                                    ParseDriverContract(splittedLine.Skip(1).ToList());
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Wraps any failure (bad format, missing column, unknown enum name, I/O) with the
                // current line number, keeping the original as the inner exception.
                throw new Exception($"Wystąpił błąd podczas parsowania linii {currentLineNumber}", e);
            }
            // Runs after the whole file is read, so a card row placed after its driver row is
            // still linked. If two driver rows share an id, both receive the same card list.
            foreach (var driver in retList)
            {
                if (this._driverToDriverCards.ContainsKey(driver.DriverId.Value))
                {
                    driver.DriverCards =
                        new ObservableCollection<DriverCardDetails>(this._driverToDriverCards[driver.DriverId.Value]);
                }
            }

            return retList;
        }

        /// <summary>
        /// Saves the parsed drivers in one unit of work committed at the end. Stored drivers and
        /// contracts are loaded once before the loop, so a driver added earlier in this loop is not
        /// among the drivers later rows are matched against.
        /// </summary>
        private void SaveImportedDrivers(List<Driver> importedDrivers, Action<string> progressAction)
        {
            var exisitingDrivers = this.LoadAllDrivers();
            var loadedContracts = this.LoadAllContracts();
            using (var unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                foreach (var driver in importedDrivers)
                {
                    progressAction(string.Format(Resources.SavingImportedDriver, driver.FullName));
                    // Must run before DriverId is replaced below, because the contract dictionary
                    // is keyed by the id from the file.
                    var contractsToSave = this.GetContractsToSave(driver);
                    // The first stored driver for which IsTheSame returns true is treated as the
                    // same person, and the row is not added as a new driver.
                    var existingDriver = exisitingDrivers.FirstOrDefault(x => x.IsTheSame(driver));
                    if (existingDriver != null)
                    {
                        // Rebinds the parsed object to the stored id; groups hold this same
                        // object, so SaveGroups later sees the stored id.
                        driver.DriverId = new DriverId(existingDriver.DriverId.Value);

                        // A driver with no stored contracts gets an empty list, so every imported
                        // contract that passed GetContractsToSave is kept.
                        List<DriverContract> existingContracts = loadedContracts.ContainsKey(existingDriver.DriverId.Value)
                            ? loadedContracts[existingDriver.DriverId.Value] : new List<DriverContract>();

                        this.SaveContractsForExistingDriver(existingDriver, existingContracts, contractsToSave);
                        _logger.Info($"W bazie danych istnieje już kierowca {driver.FullName}");
                        continue;
                    }
                    this.ImportedDrivers++;
                    var driverStorage = new DriverStorage(unitOfWork);
                    driverStorage.Add(driver);

                    var driverContractStorage = new DriverContractStorage(unitOfWork, driver);

                    contractsToSave.ForEach(x => driverContractStorage.AddContract(x));
                }
                // Called after the loop so that every driver in the groups already carries its
                // final id.
                this.SaveGroups();
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Adds each collected group whose name is not found among stored groups. For a group found
        /// by exact name, it appends drivers that IsTheSame does not match to any current member,
        /// then writes the group back.
        /// </summary>
        private void SaveGroups()
        {
            using (var unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var driversGroup = new DriversGroupStorage(unitOfWork);
                var existingGroups = driversGroup.LoadAll().ToList();

                foreach (var group in this._nameToGroups.Values)
                {
                    var existingGroup = existingGroups.FirstOrDefault(x => x.Name == group.Name);
                    if (existingGroup == null)
                    {
                        driversGroup.AddNewGroup(group);
                        continue;
                    }
                    foreach (var driver in group.Drivers)
                    {
                        // Keeps group membership free of duplicates when a driver from the file is
                        // already a member.
                        if (existingGroup.Drivers.All(x => !x.IsTheSame(driver)))
                        {
                            existingGroup.Drivers.Add(driver);
                        }
                    }
                    driversGroup.AddOrUpdate(existingGroup);
                }
            }
        }

        /// <summary>
        /// Adds to a stored driver only those imported contracts for which IsContractDisjunctive
        /// returns true against every one of that driver's stored contracts.
        /// </summary>
        private void SaveContractsForExistingDriver(Driver existingDriver, List<DriverContract> loadedContracts, List<DriverContract> importedContracts)
        {
            // Lazy query; the filter runs while the contracts are being added below.
            var contractsToSave = importedContracts.Where(x => loadedContracts.All(y => y.IsContractDisjunctive(x)));
            using (var unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var contractStorage = new DriverContractStorage(unitOfWork, existingDriver);

                contractsToSave.ForEach(x => contractStorage.AddContract(x));
            }
        }

        /// <summary>
        /// Picks a driver's contracts from the file in file order and drops any that
        /// IsContractDisjunctive rejects against one already picked, logging it. The first contract
        /// is always kept, since All over an empty list is true; a driver id with no contract rows
        /// yields an empty list.
        /// </summary>
        private List<DriverContract> GetContractsToSave(Driver driver)
        {
            if (!this._driverToDriverContracts.ContainsKey(driver.DriverId.Value))
            {
                return new List<DriverContract>();
            }

            var retList = new List<DriverContract>();
            foreach (var contract in this._driverToDriverContracts[driver.DriverId.Value])
            {
                // Example: contracts A, B, C where B is not disjunctive with A: A is kept, B is
                // logged and skipped, and C is checked only against A.
                if (retList.All(x => x.IsContractDisjunctive(contract)))
                {
                    retList.Add(contract);
                    continue;
                }

                _logger.Info($"W bazie danych istnieje już umowa od {contract.StartDate:yyyy-MM-dd} do {contract.EndDate:yyyy-MM-dd} kierowcy {driver.FullName}");
            }

            return retList;
        }

        /// <summary>
        /// Loads all stored drivers for matching; the false argument is passed through to
        /// DriverStorage.LoadAll.
        /// </summary>
        private List<Driver> LoadAllDrivers()
        {
            using (var unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var driverStorage = new DriverStorage(unitOfWork);
                return driverStorage.LoadAll(false).ToList();
            }
        }

        /// <summary>
        /// Returns stored contracts grouped in a dictionary keyed by driver id.
        /// </summary>
        private Dictionary<int, List<DriverContract>> LoadAllContracts()
        {
            using (var unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var driverContractStorage = new DriverContractStorage(unitOfWork, null);
                return driverContractStorage.LoadAllDriverContracts(null);
            }
        }

        /// <summary>
        /// Maps the driver fields after the tag by fixed position: columns[0] is the file id and
        /// must be an integer, and index 29 must be a Sex name.
        /// </summary>
        private Driver ParseDriver(List<string> columns)
        {
            var driver = new Driver
            {
                DriverId = new DriverId(int.Parse(columns[0])),
                IsActive = this.ParseBoolean(1, columns),
                Surname = this.ParseString(2, columns),
                Name = this.ParseString(3, columns),
                CustomId = this.ParseString(4, columns),
                ExternalId = this.ParseString(5, columns),
                Pesel = this.ParseString(6, columns),
                WorkingStartTime = this.ParseNullableDateTime(7, columns),
                DrivingLicenceNumber = this.ParseString(8, columns),
                DrivingLicenceValidTo = this.ParseNullableDateTime(9, columns),
                PhoneNumber = this.ParseString(10, columns),
                Email = this.ParseString(11, columns),
                Address = this.ParseString(12, columns),
                City = this.ParseString(13, columns),
                PostalCode = this.ParseString(14, columns),
                Country = this.ParseCountry(columns[15]),
                Birthday = this.ParseNullableDateTime(16, columns),
                BirthCountry = this.ParseCountry(columns[17]),
                PlaceOfBirth = this.ParseString(18, columns),
                PositionInAustria = this.ParseString(19, columns),
                PositionInFrance = this.ParseString(20, columns),
                ResidencePermitIssuingAuthority = this.ParseString(21, columns),
                ResidencePermitNumber = this.ParseString(22, columns),
                ResidencePermitStartDate = this.ParseNullableDateTime(23, columns),
                ResidencePermitExpirationDate = this.ParseNullableDateTime(24, columns),
                WorkPermitIssuingAuthority = this.ParseString(25, columns),
                WorkPermitNumber = this.ParseString(26, columns),
                WorkPermitStartDate = this.ParseNullableDateTime(27, columns),
                WorkPermitExpirationDate = this.ParseNullableDateTime(28, columns),
                DriverSex = (Sex) Enum.Parse(typeof(Sex), columns[29]),
                Nationality = this.ParseCountry(columns[30]),
                A1CertificateIssuer = this.GetCountries().FirstOrDefault(x => x.Homeland),
            };
            return driver;
        }

        /// <summary>
        /// The first field is the owning driver's file id; the card is queued under that id and
        /// attached after parsing.
        /// </summary>
        private void ParseDriverCard(List<string> columns)
        {
            var driverId = this.ParseInt(0, columns);
            var card = new DriverCardDetails
            {
                CardNumber = new DriverCardNumber(columns[1], this.ParseInt(2, columns)),
                CardValidFrom = this.ParseNullableDateTime(3, columns),
                CardValidTo = this.ParseDateTime(4, columns),
                CardDownloadDate = new DriverCardDownload
                {
                    DownloadDate = this.ParseDateTime(5, columns),
                    DateSource = this.ParseEnum<DriverCardDownload.DownloadDateSource>(6, columns)
                },
                CardIssueDate = this.ParseNullableDateTime(7, columns),
                CardHolderBirthDate = this.ParseNullableDateTime(8, columns),
                LastCardActivity = this.ParseNullableDateTime(9, columns),
                IsAttachedByUser = this.ParseBoolean(10, columns),
                DaysInFile = this.ParseInt(11, columns),
                ActivityDays = this.ParseInt(12, columns),
                CardHolderFirstNames = this.ParseString(13, columns),
                CardHolderSurname = this.ParseString(14, columns),
                CardIssuingNationCode = this.ParseInt(15, columns)
            };
            if (!this._driverToDriverCards.ContainsKey(driverId))
            {
                this._driverToDriverCards[driverId] = new List<DriverCardDetails>();
            }
            this._driverToDriverCards[driverId].Add(card);
        }

        /// <summary>
        /// Builds a contract from a fixed layout of 70 fields after the tag, column 0 being the
        /// owning driver's file id, and queues it under that id.
        /// </summary>
        private void ParseDriverContract(List<string> columns)
        {
            // Unlike other fields this one uses int.Parse without the index check, so a missing
            // column raises ArgumentOutOfRangeException, which LoadDriversFromFile still wraps
            // with the line number.
            var driverId = int.Parse(columns[0]);
            var contract = new DriverContract
            {
                StartDate = this.ParseDateTime(1, columns),
                EndDate = this.ParseNullableDateTime(2, columns),
                WorkTime = WorkTimeFraction.Parse(this.ParseString(3, columns)),
                WeekWorkTimeHours = this.ParseInt(4, columns),
                Settlement = (DriverContractEntity.SettlementType) Enum.Parse(typeof(DriverContractEntity.SettlementType), columns[5]),
                IsMinimalContractRate = this.ParseBoolean(6, columns),
                Type = (DriverContractEntity.ContractType) Enum.Parse(typeof(DriverContractEntity.ContractType), columns[7]),
                IsAnnex = this.ParseBoolean(8, columns),
                ContractRate = this.ParseDecimal(9, columns),
                AlimonyDeduction = this.ParseBoolean(10, columns),
                AdditionForDirtyWorkInAustria = this.ParseBoolean(11, columns),
                AdditionForNightDutyInAustria = this.ParseBoolean(12, columns),
                AdditionForNightShiftInAustria = this.ParseBoolean(13, columns),
                AdditionForStrenuousWorkInAustria = this.ParseBoolean(14, columns),
                CalculateDutyInCivilLawAgreement = this.ParseBoolean(15, columns),
                DriverQualifications =
                    this.ParseEnum<DriverContractEntity.FranceDriverQualificationsType>(16, columns),
                DriverQualificationsAustria =
                    this.ParseEnum<DriverContractEntity.AustriaDriverQualificationsType>(17, columns),
                DriverQualificationsBelgium =
                    this.ParseEnum<DriverContractEntity.BelgiumDriverQualificationsType>(18, columns),
                DriverQualificationsDenmark =
                    this.ParseEnum<DriverContractEntity.DenmarkDriverQualificationsType>(19, columns),
                DriverQualificationsFinland =
                    this.ParseEnum<DriverContractEntity.FinlandDriverQualificationsType>(20, columns),
                DriverQualificationsItaly =
                    this.ParseEnum<DriverContractEntity.ItalyDriverQualificationsType>(21, columns),
                DriverQualificationsLuxembourg =
                    this.ParseEnum<DriverContractEntity.LuxembourgDriverQualificationsType>(22, columns),
                MapActivityForCivilAgreement = this.ParseBoolean(23, columns),
                OvertimeAlwaysAs100 = this.ParseBoolean(24, columns),
                PersonalScheduleMode = this.ParseBoolean(25, columns),
                SecondAdditionForStrenuousWorkInAustria = this.ParseBoolean(26, columns),
                SkipAccommodationForMinimalAmount = this.ParseBoolean(27, columns),
                SkipAccommodationGeneration = this.ParseBoolean(28, columns),
                SkipAllowanceForMinimalAmount = this.ParseBoolean(29, columns),
                SkipForeignMinimalAmountCalculation = this.ParseBoolean(30, columns),
                AdditionalRatesOptions = new DriverAdditionalRatesOptions
                {
                    ReduceRatesForLeave = this.ParseBoolean(31, columns),
                    ReduceRatesForNotPaidLeave = this.ParseBoolean(32, columns),
                    ReduceRatesForSickLeave = this.ParseBoolean(33, columns),
                    ReduceBonusRate = this.ParseBoolean(34, columns),
                    ReduceRewardRate = this.ParseBoolean(35, columns)
                },
                LeaveConfiguration = new DriverContractLeaveConfiguration
                {
                    DaysOfLeave = this.ParseInt(36, columns),
                    DaysOfLeaveAtTheRequest = this.ParseInt(37, columns),
                    DaysOfOverdueLeave = this.ParseInt(38, columns),
                    DaysOfUsedLeave = this.ParseInt(39, columns),
                    WorkYears = this.ParseInt(40, columns),
                    InitialLeaveConfigurationDay = this.ParseDateTime(41, columns)
                },
            };
            // Lump-sum rates, options and additional rates are filled after the initializer,
            // reading columns 42 to 69 in this order.
            contract.LumpSumRates = new DriverLumpSumRates();
            contract.LumpSumRates.ParseAllRates(this.ParseString(42, columns));
            contract.LumpSumRates.ParseDutyRate(this.ParseString(43, columns));
            contract.LumpSumRates.ParseNightWorkRate(this.ParseString(44, columns));
            contract.LumpSumRates.ParseOvertimeRate(this.ParseString(45, columns));

            contract.LumpSumOptions = new DriverLumpSumOptions();
            contract.LumpSumOptions.ReduceAdditionForEuWork = this.ParseBoolean(46, columns);
            contract.LumpSumOptions.ReduceAllRates = this.ParseBoolean(47, columns);
            contract.LumpSumOptions.ReduceDuty = this.ParseBoolean(48, columns);
            contract.LumpSumOptions.ReduceNightWork = this.ParseBoolean(49, columns);
            contract.LumpSumOptions.ReduceOverhoures = this.ParseBoolean(50, columns);
            contract.LumpSumOptions.ReduceRatesForLeave = this.ParseBoolean(51, columns);
            contract.LumpSumOptions.ReduceRatesForNotPaidLeave = this.ParseBoolean(52, columns);
            contract.LumpSumOptions.ReduceRatesForSickLeave = this.ParseBoolean(53, columns);

            contract.AdditionalRates = new DriverAdditionalRates();
            // Each additional rate reads two adjacent columns, for example BonusRate takes 54 and
            // 55.
            contract.AdditionalRates.BonusRate.Parse(this.ParseString(54, columns), this.ParseString(55, columns));
            contract.AdditionalRates.DrivingHoursRate.Parse(this.ParseString(56, columns), this.ParseString(57, columns));
            contract.AdditionalRates.Duty100Rate.Parse(this.ParseString(58, columns), this.ParseString(59, columns));
            contract.AdditionalRates.Duty50Rate.Parse(this.ParseString(60, columns), this.ParseString(61, columns));
            contract.AdditionalRates.EuWorkRate.Parse(this.ParseString(62, columns), this.ParseString(63, columns));
            contract.AdditionalRates.NightHoursRate.Parse(this.ParseString(64, columns), this.ParseString(65, columns));
            contract.AdditionalRates.RewardRate.Parse(this.ParseString(66, columns), this.ParseString(67, columns));
            contract.AdditionalRates.TasksOvertimeRate.Parse(this.ParseString(68, columns), this.ParseString(69, columns));

            if (!this._driverToDriverContracts.ContainsKey(driverId))
            {
                this._driverToDriverContracts[driverId] = new List<DriverContract>();
            }
            this._driverToDriverContracts[driverId].Add(contract);
        }

        /// <summary>
        /// Splits the group cell on commas and registers the driver in each named group, creating
        /// the group the first time its name appears. An empty cell means no groups. Names are not
        /// trimmed, so "A, B" gives groups "A" and " B".
        /// </summary>
        private void ParseGroups(Driver driver, int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }
            var groups = columns[index];
            if (string.IsNullOrEmpty(groups))
            {
                return;
            }

            var groupList = groups.Split(',');
            foreach (var group in groupList)
            {
                if (!this._nameToGroups.ContainsKey(group))
                {
                    this._nameToGroups.Add(group, new DriversGroup
                                            {
                                                Name = group,
                                                Drivers = new List<Driver>()
                                            });
                }
                _nameToGroups[group].Drivers.Add(driver);
            }
        }

        /// <summary>
        /// Empty text gives null; a name not found among the countries also gives null, without an
        /// error.
        /// </summary>
        private Country ParseCountry(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return this.GetCountries().FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// The first call opens a unit of work and loads the country dictionary; later calls reuse
        /// that list.
        /// </summary>
        private List<Country> GetCountries()
        {
            if (this._loadedCountries == null)
            {
                using (var unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread())
                {
                    var storage = new CountriesDictionaryStorage(unitOfWork);
                    this._loadedCountries = storage.GetCountries().ToList();
                }
            }
            return this._loadedCountries;
        }

        /// <summary>
        /// Accepts only a value equal to a defined member name of TEnum. Enum.IsDefined with a
        /// string compares names with case, so "1" or a wrong-case name raises FormatException, not
        /// a numeric or loose match.
        /// </summary>
        private TEnum ParseEnum<TEnum>(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }

            if (!Enum.IsDefined(typeof(TEnum), columns[index]))
            {
                throw new FormatException(
                    $"Błedny format w komórce o indeksie {index}, otrzymana wartość to {columns[index]}");
            }
            return (TEnum) Enum.Parse(typeof(TEnum), columns[index]);
        }

        /// <summary>
        /// Returns the raw cell unchanged; an empty cell stays an empty string, not null.
        /// </summary>
        private string ParseString(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }
            return columns[index];
        }

        /// <summary>
        /// Parses with DateTime.TryParse using the current culture, so date formats depend on the
        /// machine's settings; an empty cell is a format error here.
        /// </summary>
        private DateTime ParseDateTime(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }

            DateTime result;
            if (!DateTime.TryParse(columns[index], out result))
            {
                throw new FormatException(
                    $"Błedny format w komórce o indeksie {index}, otrzymana wartość to {columns[index]}");
            }
            return result;
        }

        /// <summary>
        /// Same as ParseDateTime, but an empty cell yields null.
        /// </summary>
        private DateTime? ParseNullableDateTime(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }

            if (string.IsNullOrEmpty(columns[index]))
            {
                return null;
            }
            DateTime result;
            if (!DateTime.TryParse(columns[index], out result))
            {
                throw new FormatException(
                    $"Błedny format w komórce o indeksie {index}, otrzymana wartość to {columns[index]}");
            }
            return result;
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any case with surrounding whitespace; "1",
        /// "0" or an empty cell raise FormatException.
        /// </summary>
        private bool ParseBoolean(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }

            bool result;
            if (!bool.TryParse(columns[index], out result))
            {
                throw new FormatException(
                    $"Błedny format w komórce o indeksie {index}, otrzymana wartość to {columns[index]}");
            }
            return result;
        }

        /// <summary>
        /// Any value outside the Int32 range or with a decimal point fails TryParse and raises
        /// FormatException.
        /// </summary>
        private int ParseInt(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }

            int result;
            if (!int.TryParse(columns[index], out result))
            {
                throw new FormatException(
                    $"Błedny format w komórce o indeksie {index}, otrzymana wartość to {columns[index]}");
            }
            return result;
        }

        /// <summary>
        /// Parsed with the current culture, so the decimal separator depends on the machine's
        /// settings.
        /// </summary>
        private decimal ParseDecimal(int index, List<string> columns)
        {
            if (index >= columns.Count)
            {
                throw new IndexOutOfRangeException($"Indeks {index} poza dopuszczalnym zakresem ({columns.Count - 1}).");
            }

            decimal result;
            if (!decimal.TryParse(columns[index], out result))
            {
                throw new FormatException(
                    $"Błedny format w komórce o indeksie {index}, otrzymana wartość to {columns[index]}");
            }
            return result;
        }

        #endregion METHODS
    }
}
