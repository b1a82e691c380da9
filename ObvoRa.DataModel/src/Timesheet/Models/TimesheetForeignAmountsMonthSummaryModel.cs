/*
 * Builds, for a date range and a list of drivers, one summary per calendar month of how much each
 * driver is owed per foreign country, shaped for display as grid columns. CreateAmountsSummary
 * first creates an empty cell for every month and driver, then loads each driver's timesheets,
 * adds the in-range timesheet parts into the matching cell while lump sums are settled, and
 * finally pads every driver in a month with -1 placeholders so all rows carry the same countries.
 * DriverAmountsSummary shows sixteen country slots at a time, chosen by its Page and the static
 * PageSize over the amounts sorted by country code. MonthAmountsSummary.Pages clones the rows once
 * per page so each clone reads a different window of slots. PageSize is shared by every row and
 * must be set to a positive value before slots or pages are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Timesheet.Models
{
    /// <summary>
    /// Turns timesheet data into per-month, per-driver, per-country totals; the nested classes are
    /// the result rows and their paged views.
    /// </summary>
    public class TimesheetForeignAmountsMonthSummaryModel
    {
        /// <summary>
        /// Used to open the read connection for each driver's timesheets and handed on to the
        /// storage and lump-sum settlement models.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Creates the driver configuration model for each timesheet part and is handed on to the
        /// storage and settlement models.
        /// </summary>
        private readonly IModelCreator _modelCreator;

        public TimesheetForeignAmountsMonthSummaryModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// Returns one MonthAmountsSummary per month from the start month to the end month
        /// inclusive, sorted by month; for example, mid-January to early March yields three
        /// summaries. If endTime falls in an earlier month than startTime, no months are created,
        /// no part passes the range filter, and the list is empty.
        /// </summary>
        public List<MonthAmountsSummary> CreateAmountsSummary(DateTime startTime, DateTime endTime, List<Driver> drivers)
        {
            // Both bounds are cut to the first day of their month at midnight; these values are
            // the dictionary keys that each part's MonthFirstDay must equal exactly, or the lookup
            // below throws KeyNotFoundException.
            DateTime firstMonth = new DateTime(startTime.Year, startTime.Month, 1),
                lastMonth = new DateTime(endTime.Year, endTime.Month, 1);

            var amountsSummaries = new Dictionary<DateTime, MonthAmountsSummary>();
            //First - initialize all months for all drivers
            for (var startOfMonth = firstMonth; startOfMonth <= lastMonth; startOfMonth = startOfMonth.AddMonths(1))
            {
                // Every driver gets a row in every month, even one with no timesheet data, so all
                // months list the same drivers.
                amountsSummaries[startOfMonth] = new MonthAmountsSummary {Month = startOfMonth};
                foreach (var driver in drivers)
                {
                    // Rows are keyed by DriverId cast to int; if two drivers share an id, the
                    // later one overwrites the row and both drivers' amounts are added into it.
                    amountsSummaries[startOfMonth].DriverToAmounts[(int) driver.DriverId] = new DriverAmountsSummary
                    {
                        Driver = driver.FullName,
                        DriverDetails = driver
                    };
                }
            }

            foreach (var driver in drivers)
            {
                // One query per driver; the returned timesheets may hold parts outside the range,
                // which the filter below skips.
                var timesheets = GetAllModelsForReport(driver, firstMonth, lastMonth);
                foreach (var timesheet in timesheets)
                {
                    //We need these timesheet parts which are within our time-range
                    foreach (var currentTimesheetPart in timesheet.TimesheetParts)
                    {
                        // Because both bounds are first-of-month values, this keeps only parts
                        // whose month lies in the inclusive range.
                        if (currentTimesheetPart.MonthFirstDay < firstMonth || currentTimesheetPart.MonthFirstDay > lastMonth)
                        {
                            continue;
                        }

                        // Several timesheets of one driver can have parts in the same month; they
                        // all add into the same cell.
                        FillAmountsModelForDriver(driver, currentTimesheetPart, amountsSummaries[currentTimesheetPart.MonthFirstDay].DriverToAmounts[(int) driver.DriverId]);
                    }
                }
            }

            //Fill empty cells so we got columns
            foreach (var summary in amountsSummaries)
            {
                // Padding is done per month, so different months can end up with different country
                // columns.
                FillEmptyCells(summary.Value.DriverAmounts);
            }

            //Return sorted by month lists of amounts
            return amountsSummaries.Values.ToList().OrderBy(x => x.Month).ToList();
        }

        /// <summary>
        /// Protected and virtual so the loading step can be replaced; the base version opens a
        /// connection for the driver and reads the timesheets for the given period.
        /// </summary>
        protected virtual List<TimesheetModel> GetAllModelsForReport(Driver driver, DateTime startTime, DateTime endTime)
        {
            var tsModels = new List<TimesheetModel>();
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var timesheetStorage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, driver);
                // AddRange enumerates the result inside the using block, so all timesheets are
                // read before the unit of work is disposed.
                tsModels.AddRange(timesheetStorage.GetTimesheetsForPeriod(startTime, endTime, true));
            }
            return tsModels;
        }

        /// <summary>
        /// Settles lump sums on the timesheet part, adds each foreign country's amount in homeland
        /// currency into the driver's cell, then clears the settlement from the part again.
        /// </summary>
        private void FillAmountsModelForDriver(Driver driver, TimesheetPartModel timesheetPart,
            DriverAmountsSummary amountsSummary)
        {
            // A fresh configuration model is created for every part, and its settings drive both
            // the settlement and the clearing below.
            TimesheetDriverConfigurationModel configurationDriverModel = _modelCreator.Create<TimesheetDriverConfigurationModel>();
            var lumpSumSettlementModel = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, null);
            lumpSumSettlementModel.InitModelForTimesheet(driver, timesheetPart, configurationDriverModel.Configuration.ShowAmountsCoveredByLumpsum);
            timesheetPart.SettleLumpSum(driver, lumpSumSettlementModel, configurationDriverModel.Configuration.EuWorkAdditionalPaymentSplitProportionally, configurationDriverModel.Configuration);
            foreach (var foreignAmountComponent in timesheetPart.ForeignCountryAmountsContainer.GetAllComponents())
            {
                // Amounts are matched by Country.Equals; for example, two parts in the same month
                // with 100 and 50 for one country leave a single entry of 150.
                var amount = amountsSummary.ForeignCountryAmounts.FirstOrDefault(x => foreignAmountComponent.Country.Equals(x.Country));
                if (amount == null)
                {
                    amount = new ForeignCountryAmount { Country = foreignAmountComponent.Country };
                    amountsSummary.ForeignCountryAmounts.Add(amount);
                }

                amount.Amount += foreignAmountComponent.AmountInHomelandCurrencyToPay;
            }

            // Clearing must follow the reading loop, because the amounts read above are the ones
            // present while the lump sum is settled.
            timesheetPart.ClearLumpSumSettlement(driver, lumpSumSettlementModel, configurationDriverModel.Configuration);
        }

        /// <summary>
        /// Gives every driver of one month an entry for each country that any driver in that month
        /// has, using -1 as the amount where the driver had none.
        /// </summary>
        private void FillEmptyCells(List<DriverAmountsSummary> allAmounts)
        {
            // The set holds each country once, as judged by Country's equality, even when many
            // drivers have it.
            HashSet<Country> existingCountries = new HashSet<Country>();

            foreach (var driverAmount in allAmounts)
            {
                foreach (var foreignCountryAmount in driverAmount.ForeignCountryAmounts)
                {
                    existingCountries.Add(foreignCountryAmount.Country);
                }
            }

            // For example, if driver A has two countries and driver B has one of them, B gains the
            // other with amount -1 and both rows then have two entries.
            foreach (var driverAmount in allAmounts)
            {
                foreach (var country in existingCountries)
                {
                    if (driverAmount.ForeignCountryAmounts.Any(x => country.Equals(x.Country)))
                    {
                        continue;
                    }

                    // The -1 marks an empty cell; every total in the row and page classes clamps
                    // amounts with Math.Max(amount, 0), so these entries add nothing.
                    driverAmount.ForeignCountryAmounts.Add(new ForeignCountryAmount
                    {
                        Country = country,
                        Amount = -1.0M
                    });
                }
            }
        }

        /// <summary>
        /// One country's total for one driver in one month; the amount may be -1 when it is only a
        /// placeholder.
        /// </summary>
        public class ForeignCountryAmount
        {
            public Country Country { get; set; }
            public decimal Amount { get; set; }
        }

        /// <summary>
        /// One driver's row for one month, read through sixteen fixed country slots whose window is
        /// shifted by Page.
        /// </summary>
        public class DriverAmountsSummary : ICloneable
        {
            public const int VerticalPageSize = 10;
            public const int HorizontalPageSize = 16;
            /// <summary>
            /// Static, so one value controls the slot offset of every row in the process, including
            /// clones.
            /// </summary>
            public static int PageSize;

            public DriverAmountsSummary()
            {
                ForeignCountryAmounts = new List<ForeignCountryAmount>();
            }

            public int Page { get; set; }
            public string Driver { get; set; }
            public Driver DriverDetails { get; set; }

            /// <summary>
            /// Slot 1 shows the first country of the current page with " (PLN)" appended, or an
            /// empty string when the slot is past the end of the list; each call sorts the amounts
            /// again.
            /// </summary>
            public string Country1Code => GetAmountByIndex(0)?.Country != null ? GetAmountByIndex(0).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country1Amount => GetAmountByIndex(0)?.Country != null ? GetAmountByIndex(0).Amount : -1.0M;

            public string Country2Code => GetAmountByIndex(1)?.Country != null ? GetAmountByIndex(1).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country2Amount => GetAmountByIndex(1)?.Country != null ? GetAmountByIndex(1).Amount : -1.0M;

            public string Country3Code => GetAmountByIndex(2)?.Country != null ? GetAmountByIndex(2).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country3Amount => GetAmountByIndex(2)?.Country != null ? GetAmountByIndex(2).Amount : -1.0M;

            public string Country4Code => GetAmountByIndex(3)?.Country != null ? GetAmountByIndex(3).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country4Amount => GetAmountByIndex(3)?.Country != null ? GetAmountByIndex(3).Amount : -1.0M;

            public string Country5Code => GetAmountByIndex(4)?.Country != null ? GetAmountByIndex(4).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country5Amount => GetAmountByIndex(4)?.Country != null ? GetAmountByIndex(4).Amount : -1.0M;

            public string Country6Code => GetAmountByIndex(5)?.Country != null ? GetAmountByIndex(5).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country6Amount => GetAmountByIndex(5)?.Country != null ? GetAmountByIndex(5).Amount : -1.0M;

            public string Country7Code => GetAmountByIndex(6)?.Country != null ? GetAmountByIndex(6).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country7Amount => GetAmountByIndex(6)?.Country != null ? GetAmountByIndex(6).Amount : -1.0M;

            public string Country8Code => GetAmountByIndex(7)?.Country != null ? GetAmountByIndex(7).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country8Amount => GetAmountByIndex(7)?.Country != null ? GetAmountByIndex(7).Amount : -1.0M;

            public string Country9Code => GetAmountByIndex(8)?.Country != null ? GetAmountByIndex(8).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country9Amount => GetAmountByIndex(8)?.Country != null ? GetAmountByIndex(8).Amount : -1.0M;

            public string Country10Code => GetAmountByIndex(9)?.Country != null ? GetAmountByIndex(9).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country10Amount => GetAmountByIndex(9)?.Country != null ? GetAmountByIndex(9).Amount : -1.0M;

            public string Country11Code => GetAmountByIndex(10)?.Country != null ? GetAmountByIndex(10).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country11Amount => GetAmountByIndex(10)?.Country != null ? GetAmountByIndex(10).Amount : -1.0M;

            public string Country12Code => GetAmountByIndex(11)?.Country != null ? GetAmountByIndex(11).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country12Amount => GetAmountByIndex(11)?.Country != null ? GetAmountByIndex(11).Amount : -1.0M;

            public string Country13Code => GetAmountByIndex(12)?.Country != null ? GetAmountByIndex(12).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country13Amount => GetAmountByIndex(12)?.Country != null ? GetAmountByIndex(12).Amount : -1.0M;

            public string Country14Code => GetAmountByIndex(13)?.Country != null ? GetAmountByIndex(13).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country14Amount => GetAmountByIndex(13)?.Country != null ? GetAmountByIndex(13).Amount : -1.0M;

            public string Country15Code => GetAmountByIndex(14)?.Country != null ? GetAmountByIndex(14).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country15Amount => GetAmountByIndex(14)?.Country != null ? GetAmountByIndex(14).Amount : -1.0M;

            public string Country16Code => GetAmountByIndex(15)?.Country != null ? GetAmountByIndex(15).Country.Code + " (PLN)" : "";

            //Hack due to WPF DataGrid binding not refreshing in certain use cases
            public decimal Country16Amount => GetAmountByIndex(15)?.Country != null ? GetAmountByIndex(15).Amount : -1.0M;

            public List<ForeignCountryAmount> ForeignCountryAmounts { get; set; }

            /// <summary>
            /// Maps a slot on the current page to a position in the amounts sorted by country code;
            /// for example, Page 1 with PageSize 16 and index 2 reads position 18.
            /// </summary>
            public ForeignCountryAmount GetAmountByIndex(int index)
            {
                index = (Page * PageSize) + index;
                // Past the end it returns a new empty amount whose Country is null, so the slot
                // properties show an empty code and -1; that object is not added to the list.
                return ForeignCountryAmounts.Count <= index
                    ? new ForeignCountryAmount()
                    : ForeignCountryAmounts.OrderBy(x => x.Country.Code).ToList()[index] ??
                      new ForeignCountryAmount();
            }

            /// <summary>
            /// Total of the sixteen slots on the current page only, with -1 placeholders and empty
            /// slots counted as zero; for example, slots of 100, -1 and 50 give 150.
            /// </summary>
            public decimal Summary => Math.Max(Country1Amount, 0.0M) +
                                      Math.Max(Country2Amount, 0.0M) +
                                      Math.Max(Country3Amount, 0.0M) +
                                      Math.Max(Country4Amount, 0.0M) +
                                      Math.Max(Country5Amount, 0.0M) +
                                      Math.Max(Country6Amount, 0.0M) +
                                      Math.Max(Country7Amount, 0.0M) +
                                      Math.Max(Country8Amount, 0.0M) +
                                      Math.Max(Country9Amount, 0.0M) +
                                      Math.Max(Country10Amount, 0.0M) +
                                      Math.Max(Country11Amount, 0.0M) +
                                      Math.Max(Country12Amount, 0.0M) +
                                      Math.Max(Country13Amount, 0.0M) +
                                      Math.Max(Country14Amount, 0.0M) +
                                      Math.Max(Country15Amount, 0.0M) +
                                      Math.Max(Country16Amount, 0.0M);

            /// <summary>
            /// Unlike Summary, this covers every country of the row regardless of Page, still
            /// clamping negative amounts to zero.
            /// </summary>
            public decimal AllCountriesSummary
            {
                get
                {
                    decimal sum = 0.0M;
                    foreach (var foreignCountryAmount in ForeignCountryAmounts)
                    {
                        sum += Math.Max(foreignCountryAmount.Amount, 0.0M);
                    }

                    return sum;
                }
            }

            /// <summary>
            /// MemberwiseClone is shallow: the clone shares the ForeignCountryAmounts list and
            /// DriverDetails with the original, so only its own Page value can differ.
            /// </summary>
            public object Clone()
            {
                return MemberwiseClone();
            }
        }

        /// <summary>
        /// One page of a month: a copy of all driver rows set to the same Page, plus column
        /// headings and column totals for that page's sixteen slots.
        /// </summary>
        public class MonthAmountsSummaryPage
        {
            private readonly List<DriverAmountsSummary> _driverAmounts;

            /// <summary>
            /// Each row is cloned before Page is set, so the month's own rows and other pages keep
            /// their Page values.
            /// </summary>
            public MonthAmountsSummaryPage(int page, List<DriverAmountsSummary> driverAmounts)
            {
                _driverAmounts = new List<DriverAmountsSummary>();

                foreach (var amountsSummary in driverAmounts)
                {
                    DriverAmountsSummary driverAmountsSummary = (DriverAmountsSummary) amountsSummary.Clone();
                    driverAmountsSummary.Page = page;
                    _driverAmounts.Add(driverAmountsSummary);
                }
            }

            public List<DriverAmountsSummary> DriverAmounts => _driverAmounts;

            /// <summary>
            /// Headings come from the first row; this holds for every row because FillEmptyCells
            /// gives each driver of a month the same countries, and sorting by code puts them in
            /// the same slots; with no rows the heading is empty.
            /// </summary>
            public string Country1Code => DriverAmounts.FirstOrDefault()?.Country1Code ?? string.Empty;
            public string Country2Code => DriverAmounts.FirstOrDefault()?.Country2Code ?? string.Empty;
            public string Country3Code => DriverAmounts.FirstOrDefault()?.Country3Code ?? string.Empty;
            public string Country4Code => DriverAmounts.FirstOrDefault()?.Country4Code ?? string.Empty;
            public string Country5Code => DriverAmounts.FirstOrDefault()?.Country5Code ?? string.Empty;
            public string Country6Code => DriverAmounts.FirstOrDefault()?.Country6Code ?? string.Empty;
            public string Country7Code => DriverAmounts.FirstOrDefault()?.Country7Code ?? string.Empty;
            public string Country8Code => DriverAmounts.FirstOrDefault()?.Country8Code ?? string.Empty;
            public string Country9Code => DriverAmounts.FirstOrDefault()?.Country9Code ?? string.Empty;
            public string Country10Code => DriverAmounts.FirstOrDefault()?.Country10Code ?? string.Empty;
            public string Country11Code => DriverAmounts.FirstOrDefault()?.Country11Code ?? string.Empty;
            public string Country12Code => DriverAmounts.FirstOrDefault()?.Country12Code ?? string.Empty;
            public string Country13Code => DriverAmounts.FirstOrDefault()?.Country13Code ?? string.Empty;
            public string Country14Code => DriverAmounts.FirstOrDefault()?.Country14Code ?? string.Empty;
            public string Country15Code => DriverAmounts.FirstOrDefault()?.Country15Code ?? string.Empty;
            public string Country16Code => DriverAmounts.FirstOrDefault()?.Country16Code ?? string.Empty;

            /// <summary>
            /// Column total over all drivers on this page, where -1 placeholders and empty slots
            /// count as zero.
            /// </summary>
            public decimal SummaryCountry1 => DriverAmounts.Sum(x => Math.Max(x.Country1Amount, 0.0M));
            public decimal SummaryCountry2 => DriverAmounts.Sum(x => Math.Max(x.Country2Amount, 0.0M));
            public decimal SummaryCountry3 => DriverAmounts.Sum(x => Math.Max(x.Country3Amount, 0.0M));
            public decimal SummaryCountry4 => DriverAmounts.Sum(x => Math.Max(x.Country4Amount, 0.0M));
            public decimal SummaryCountry5 => DriverAmounts.Sum(x => Math.Max(x.Country5Amount, 0.0M));
            public decimal SummaryCountry6 => DriverAmounts.Sum(x => Math.Max(x.Country6Amount, 0.0M));
            public decimal SummaryCountry7 => DriverAmounts.Sum(x => Math.Max(x.Country7Amount, 0.0M));
            public decimal SummaryCountry8 => DriverAmounts.Sum(x => Math.Max(x.Country8Amount, 0.0M));
            public decimal SummaryCountry9 => DriverAmounts.Sum(x => Math.Max(x.Country9Amount, 0.0M));
            public decimal SummaryCountry10 => DriverAmounts.Sum(x => Math.Max(x.Country10Amount, 0.0M));
            public decimal SummaryCountry11 => DriverAmounts.Sum(x => Math.Max(x.Country11Amount, 0.0M));
            public decimal SummaryCountry12 => DriverAmounts.Sum(x => Math.Max(x.Country12Amount, 0.0M));
            public decimal SummaryCountry13 => DriverAmounts.Sum(x => Math.Max(x.Country13Amount, 0.0M));
            public decimal SummaryCountry14 => DriverAmounts.Sum(x => Math.Max(x.Country14Amount, 0.0M));
            public decimal SummaryCountry15 => DriverAmounts.Sum(x => Math.Max(x.Country15Amount, 0.0M));
            public decimal SummaryCountry16 => DriverAmounts.Sum(x => Math.Max(x.Country16Amount, 0.0M));

            /// <summary>
            /// Page total across the sixteen column totals; each column total is already zero or
            /// more, so the clamping does not change it.
            /// </summary>
            public decimal Summary => Math.Max(SummaryCountry1, 0.0M) + Math.Max(SummaryCountry2, 0.0M) + Math.Max(SummaryCountry3, 0.0M) + Math.Max(SummaryCountry4, 0.0M) +
                                      Math.Max(SummaryCountry5, 0.0M) + Math.Max(SummaryCountry6, 0.0M) + Math.Max(SummaryCountry7, 0.0M) + Math.Max(SummaryCountry8, 0.0M) +
                                      Math.Max(SummaryCountry9, 0.0M) + Math.Max(SummaryCountry10, 0.0M) + Math.Max(SummaryCountry11, 0.0M) + Math.Max(SummaryCountry12, 0.0M) +
                                      Math.Max(SummaryCountry13, 0.0M) + Math.Max(SummaryCountry14, 0.0M) + Math.Max(SummaryCountry15, 0.0M) + Math.Max(SummaryCountry16, 0.0M);
        }

        /// <summary>
        /// All driver rows for one month, with a month total and the split of its country columns
        /// into pages.
        /// </summary>
        public class MonthAmountsSummary
        {
            public MonthAmountsSummary()
            {
                DriverToAmounts = new Dictionary<int, DriverAmountsSummary>();
            }

            public DateTime Month { get; set; }
            /// <summary>
            /// Keyed by DriverId cast to int, the same key CreateAmountsSummary uses when filling
            /// cells.
            /// </summary>
            public Dictionary<int, DriverAmountsSummary> DriverToAmounts { get; set; }

            /// <summary>
            /// Rebuilt and sorted by driver name on every access, so changes to DriverToAmounts
            /// show up at once.
            /// </summary>
            public List<DriverAmountsSummary> DriverAmounts => DriverToAmounts.Values.ToList().OrderBy(x => x.Driver).ToList();

            /// <summary>
            /// Month total over every country and driver regardless of paging, counting only
            /// amounts above zero so placeholders are ignored.
            /// </summary>
            public decimal Summary => DriverAmounts.Sum(x => x.ForeignCountryAmounts.Where(z => z.Amount > 0.0M).Sum(y => y.Amount));

            /// <summary>
            /// The page count comes from the first row's country count, which FillEmptyCells made
            /// equal for all rows; for example, 20 countries with PageSize 16 give ceil(20 / 16) =
            /// 2 pages, the second showing countries 17 to 20 and leaving the other twelve slots
            /// blank.
            /// </summary>
            public List<MonthAmountsSummaryPage> Pages
            {
                get
                {
                    // No drivers, or drivers with no countries, give zero pages; a PageSize of
                    // zero makes the decimal division throw DivideByZeroException.
                    decimal numberOfPages = DriverAmounts.Any()
                        ? Math.Ceiling((decimal) DriverAmounts.First().ForeignCountryAmounts.Count /
                                       DriverAmountsSummary.PageSize)
                        : 0;
                    var monthAmountsSummaries = new List<MonthAmountsSummaryPage>();
                    for (int i = 0; i < numberOfPages; i++)
                    {
                        // Every page is built from a freshly sorted row list and clones its rows,
                        // so reading Pages twice yields new page objects.
                        monthAmountsSummaries.Add(new MonthAmountsSummaryPage(i, DriverAmounts));
                    }

                    return monthAmountsSummaries;
                }
            }
        }
    }
}
