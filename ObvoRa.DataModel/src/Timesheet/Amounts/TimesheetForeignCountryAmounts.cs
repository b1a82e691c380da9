/*
 * Holds one set of foreign-country pay components for a driver over a date range and turns them
 * into a payable total, both in the settlement country's currency and, through an exchange rate,
 * in the homeland currency. The constructor creates fourteen component containers and eight typed
 * component lists, all empty, and callers fill them in place through the read-only getters. Two
 * optional single components, the allowance and the accommodation, are set through properties
 * instead. GetAllComponents flattens the collections into one list, and CalculateAmountToPay sums
 * that list plus the two single components to feed AmountToPay and the display strings. Copy
 * builds a copy whose collections hold clones of the original components.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Instances are mutable: the collection getters have no setters, so callers add components to
    /// the returned container or list. Every read of AmountToPay, AmountInHomelandCurrencyToPay or
    /// either display string recomputes the total from the current contents, with nothing cached
    /// between reads.
    /// </summary>
    public class TimesheetForeignCountryAmounts
    {
        public static readonly DateTime MobilityPackageFirstChanges = new DateTime(2022, 02, 02);

        /// <summary>
        /// Containers for the per-hour rate components. They are not readonly because Copy replaces
        /// each of them on the clone. Any container added here must also be created in the
        /// constructor, flattened in GetAllComponents and cloned in Copy; otherwise the total would
        /// skip it or the copy would share it with the original.
        /// </summary>
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryMinimalPayment;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryOverhoursMinimalPayment;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryPaymentFromContract;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryMinimalPaymentFromContract;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryAdditionForOverhours50;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryAdditionForOverhours100;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryWorOnHoliday;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryDuty50;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryDuty100;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryNightWork;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryExtraAddition;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryWeekOverhours;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForForeignCountryNightWorkMinimalPayment;
        private TimesheetAmountsForeignCountryComponentContainer _amountsForeignCountryAdditionForWorkOnHoliday;

        /// <summary>
        /// Typed lists for EU work, lump sums, settlements, bonuses and rewards. The same rule as
        /// for the containers applies: each list is created in the constructor, added in
        /// GetAllComponents and re-created with cloned items in Copy.
        /// </summary>
        private List<TimesheetAmountsForeignCountryEuWorkComponent> _additionalAmountsForEuWork;
        private List<TimesheetAmountsForeignCountryDutyLumpSumComponent> _lumpSumForDuty;
        private List<TimesheetAmountsForeignCountryNightWorkLumpSumComponent> _lumpSumForNightWork;
        private List<TimesheetAmountsForeignCountryOvertimeLumpSumComponent> _lumpSumForOvertime;
        private List<TimesheetAmountsForeignCountryLumpSumComponent> _lumpSumAllRates;
        private List<TimesheetAmountsForeignCountryLumpSumSettlementComponent> _lumpSumSettlements;
        private List<TimesheetAmountsForeignCountryBonusComponent> _additionalAmountsForBonus;
        private List<TimesheetAmountsForeignCountryRewardComponent> _additionalAmountsForReward;

        /// <summary>
        /// Set only in the constructor. Copy does not reassign these four, so the clone gets the
        /// same values through MemberwiseClone.
        /// </summary>
        private readonly Country _country;
        /// <summary>
        /// May be null, in which case CountryCurrency falls back to the country's own currency.
        /// AmountToDisplay appends that code after the number formatted with pl-PL rules: 1234.5
        /// gives "1 234,50" with a non-breaking space as group separator, and 0 gives "0,00"
        /// because of the zero before the decimal point.
        /// </summary>
        private readonly CurrencyCode _countryCurrency;
        private readonly Country _homeland;
        /// <summary>
        /// Used in both directions: AmountInHomelandCurrencyToPay multiplies the total by it, while
        /// GetRateInCountryCurrencyForComponentFromContrat divides a contract rate by it. For
        /// example, a total of 0.50 at a rate of 4.25 gives 2.125, which
        /// MidpointRounding.AwayFromZero turns into 2.13 rather than the 2.12 that banker's
        /// rounding would give.
        /// </summary>
        private readonly decimal _countryCurrencyExchangeRate;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="country">Kraj do którego rozliczamy diety oraz stawki uzupełniające.</param>
        /// <param name="countryCurrency">Waluta opcjonalna.</param>
        /// <param name="homeland">Kraj do którego rozliczamy diety oraz stawki uzupełniające gdy wybierzemy opcję przewalutowania na walutę kraju macierzystego.</param>
        /// <param name="countryCurrencyExchangeRate">Kurs PLN dla waluty opcjonalnej, lub kurs waluty Kraju Macierzystego dla waluty kraju do którego rozliczamy dietę.</param>
        public TimesheetForeignCountryAmounts(Country country, CurrencyCode countryCurrency, Country homeland, decimal countryCurrencyExchangeRate)
        {
            // No argument is checked here. A rate of zero is accepted; it makes the homeland
            // amount 0.00 and makes the contract rate lookup return 0.
            _country = country;
            _countryCurrency = countryCurrency;
            _homeland = homeland;
            _countryCurrencyExchangeRate = countryCurrencyExchangeRate;

            // Every collection starts empty rather than null, so GetAllComponents,
            // CalculateAmountToPay and Copy can enumerate all of them without null checks. A fresh
            // instance therefore totals 0 until a component, an allowance or an accommodation is
            // supplied.
            _amountsForForeignCountryMinimalPayment = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryOverhoursMinimalPayment = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryPaymentFromContract = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryMinimalPaymentFromContract = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryAdditionForOverhours50 = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryAdditionForOverhours100 = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryWorOnHoliday = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryDuty50 = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryDuty100 = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryNightWork = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryWeekOverhours = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryExtraAddition = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForForeignCountryNightWorkMinimalPayment = new TimesheetAmountsForeignCountryComponentContainer();
            _amountsForeignCountryAdditionForWorkOnHoliday = new TimesheetAmountsForeignCountryComponentContainer();

            // Each getter returns the list itself, so components a caller adds to it appear in the
            // next computed total.
            _additionalAmountsForEuWork = new List<TimesheetAmountsForeignCountryEuWorkComponent>();
            _lumpSumForDuty = new List<TimesheetAmountsForeignCountryDutyLumpSumComponent>();
            _lumpSumForNightWork = new List<TimesheetAmountsForeignCountryNightWorkLumpSumComponent>();
            _lumpSumForOvertime = new List<TimesheetAmountsForeignCountryOvertimeLumpSumComponent>();
            _lumpSumAllRates = new List<TimesheetAmountsForeignCountryLumpSumComponent>();
            _lumpSumSettlements = new List<TimesheetAmountsForeignCountryLumpSumSettlementComponent>();
            _additionalAmountsForBonus = new List<TimesheetAmountsForeignCountryBonusComponent>();
            _additionalAmountsForReward = new List<TimesheetAmountsForeignCountryRewardComponent>();
        }

        /// <summary>
        /// Data od kiedy obowiązuje ten zestaw diet.
        /// </summary>
        public DateTime PeriodStartDate { get; set; }

        /// <summary>
        /// Data do kiedy obowiązuje ten zestaw diet.
        /// </summary>
        public DateTime PeriodEndDate { get; set; }

        /// <summary>
        /// Lata pracy kierowcy w przewoźniku.
        /// </summary>
        public int DriverWorkYears { get; set; }

        /// <summary>
        /// Kraj w którym pracował kierowca.
        /// </summary>
        public Country Country => _country;

        /// <summary>
        /// Waluta rozliczenia diet.
        /// </summary>
        public CurrencyCode CountryCurrency => _countryCurrency ?? _country.Currency;

        /// <summary>
        /// Kraj do którego przewalutowujemy diety.
        /// </summary>
        public Country Homeland => _homeland;

        /// <summary>
        /// Kurs waluty.
        /// </summary>
        public decimal CountryCurrencyExchangeRate => _countryCurrencyExchangeRate;

        /// <summary>
        /// Kwota diety podstawowej.
        /// </summary>
        public TimesheetAmountsForeignCountryAllowanceComponent AmountsForForeignCountryAllowance { get; set; }

        /// <summary>
        /// Koszty za nocleg na podstawowej diecie.
        /// </summary>
        public TimesheetAmountsForeignCountryAccomodationComponent AmountsForForeignCountryAccomodation { get; set; }

        /// <summary>
        /// Minimalne wynagrodzenie za godzinę.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryMinimalPayment => _amountsForForeignCountryMinimalPayment;

        /// <summary>
        /// Minimalne wynagrodzenie za godzinę nadliczbową.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryOverhoursMinimalPayment => _amountsForForeignCountryOverhoursMinimalPayment;

        /// <summary>
        /// Należność minimalna z tytułu pracy w dni powszednie za godzinę.
        /// wg umowy ryczałt
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryPaymentFromContract => _amountsForForeignCountryPaymentFromContract;

        /// <summary>
        /// Należność minimalna z tytułu pracy w dni powszednie za godzinę.
        /// wg MP
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryMinimalPaymentFromContract => _amountsForForeignCountryMinimalPaymentFromContract;

        /// <summary>
        /// Stawka dodatku za nadgodziny 50%.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryAdditionForOverhours50 => _amountsForForeignCountryAdditionForOverhours50;

        /// <summary>
        /// Stawka dodatku za nadgodziny 100%.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryAdditionForOverhours100 => _amountsForForeignCountryAdditionForOverhours100;

        /// <summary>
        /// Należność minimalna z tytułu pracy w dni wolne od pracy za godzinę.
        /// wg umowy ryczałt
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryWorkOnHoliday => _amountsForForeignCountryWorOnHoliday;

        /// <summary>
        /// Dodatek za pracę w dni wolne od pracy za godzinę (ponad minimalną).
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryExtraAddtion => _amountsForForeignCountryExtraAddition;

        /// <summary>
        /// Należnosć minimalna za godziny nocne (nie mniejsza niż 20% (od 2018r.+5%) € za każdą godzinę przypadającą w tym przedziale czasu. (50% od MP))
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryNightWorkMinimalPayment => _amountsForForeignCountryNightWorkMinimalPayment;

        /// <summary>
        /// Dieta za nadgodziny w ciągu tygodnia powyżej godziny 48 w tygodniu roboczym.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryWeekOverhours => _amountsForForeignCountryWeekOverhours;

        /// <summary>
        /// Stawki za pracę transportową w UE.
        /// </summary>
        public List<TimesheetAmountsForeignCountryEuWorkComponent> AdditionalAmountsForEuWork => _additionalAmountsForEuWork;

        /// <summary>
        /// Kwoty ryczałtowe za dyżury.
        /// </summary>
        public List<TimesheetAmountsForeignCountryDutyLumpSumComponent> AdditionalAmountsForDutyLumpSum => _lumpSumForDuty;

        /// <summary>
        /// Kwoty ryczałtowe za pracę w porze nocnej.
        /// </summary>
        public List<TimesheetAmountsForeignCountryNightWorkLumpSumComponent> AdditionalAmountsForNightWorkLumpSum => _lumpSumForNightWork;

        /// <summary>
        /// Kwoty ryczałtowe za pracę w godzinach nadliczbowych.
        /// </summary>
        public List<TimesheetAmountsForeignCountryOvertimeLumpSumComponent> AdditionalAmountsForOvertimeLumpSum => _lumpSumForOvertime;

        /// <summary>
        /// RYCZAŁT: za pracę w godzinach nadliczbowych, w porze nocnej i dniach ustawowo wolnych od pracy.
        /// </summary>
        public List<TimesheetAmountsForeignCountryLumpSumComponent> AdditionalAmountsForAllRatesLumpSum => _lumpSumAllRates;

        /// <summary>
        /// RYCZAŁTY: za pracę w poszczególnych dniach w danym miesiącu (od 2023).
        /// </summary>
        public List<TimesheetAmountsForeignCountryLumpSumSettlementComponent> AdditionalAmountsForLumpSumSettlements => _lumpSumSettlements;

        /// <summary>
        /// Dodatkowe kwoty premii.
        /// </summary>
        public List<TimesheetAmountsForeignCountryBonusComponent> AdditionalAmountsForBonus => _additionalAmountsForBonus;

        /// <summary>
        /// Dodatkowe kwoty nagrody.
        /// </summary>
        public List<TimesheetAmountsForeignCountryRewardComponent> AdditionalAmountsForReward => _additionalAmountsForReward;

        /// <summary>
        /// Dieta za godziny rozliczania dyżuru.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryDuty50 => _amountsForForeignCountryDuty50;

        /// <summary>
        /// Dieta za godziny oczekiwania na dyżur.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryDuty100 => _amountsForForeignCountryDuty100;

        /// <summary>
        /// Dieta za pracę w porze nocnej.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForForeignCountryNightWork => _amountsForForeignCountryNightWork;

        /// <summary>
        /// Dodatek za pracę w dniu ustawowo wolnym od pracy.
        /// </summary>
        public TimesheetAmountsForeignCountryComponentContainer AmountsForeignCountryAdditionForWorkOnHoliday => _amountsForeignCountryAdditionForWorkOnHoliday;

        /// <summary>
        /// Kwota do wypłaty.
        /// </summary>
        public decimal AmountToPay => CalculateAmountToPay();

        /// <summary>
        /// Kwota do wypłaty w walucie Kraju macierzystego.
        /// </summary>
        public decimal AmountInHomelandCurrencyToPay => Math.Round(AmountToPay * CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Sformatowany string przedstawiający okwotę do wypłaty.
        /// </summary>
        public string AmountToDisplay => AmountToPay.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL")) + " " + CountryCurrency.Code;

        /// <summary>
        /// Sformatowany string przedstawiający okwotę do wypłaty w walucie Kraju macierzystego.
        /// </summary>
        public string AmountInHomelandCurrencyToDisplay => AmountInHomelandCurrencyToPay.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL")) + " " + Homeland.Currency.Code;

        /// <summary>
        /// Wylicza kurs w walucie kraju obliczeniowego dla wybranej składowej z kontraktu kierowcy
        /// </summary>
        /// <typeparam name="T">Typ komponentu</typeparam>
        /// <param name="dayDate">Data dnia dla którego obliczamy kurs</param>
        /// <param name="timesheetPart">Czesc karty drogowej z bieżącymi składowymi kontraktu.</param>
        /// <param name="componentCreator">Metoda zwracająca składową kontraktu</param>
        /// <returns>Kurs w walucie kraju.</returns>
        public decimal GetRateInCountryCurrencyForComponentFromContrat<T>(DateTime dayDate, TimesheetPartModel timesheetPart, Func<TimesheetAmounts, T> componentCreator)
            where T : TimesheetAmountComponentBase
        {
            // Checked before any division: a zero or negative exchange rate returns 0 instead of
            // dividing. Callers cannot tell this case apart from a missing rate, since both yield
            // 0.
            if (CountryCurrencyExchangeRate <= 0.0m)
            {
                return 0.0m;
            }

            // Walks the part's amount sets in their stored order and stops at the first whose
            // period contains dayDate, with both ends inclusive. If periods overlap, later sets
            // are never consulted.
            foreach (var timesheetAmount in timesheetPart.PartAmounts)
            {
                // The comparison uses full DateTime values, so a dayDate carrying a time of day
                // falls inside a period ending that day only if PeriodEndDate is at or after that
                // time.
                if (timesheetAmount.PeriodStartDate <= dayDate && timesheetAmount.PeriodEndDate >= dayDate)
                {
                    // componentCreator picks which component of the matching set to read, and only
                    // its first rate is used; a missing rate counts as 0. The value is converted
                    // into the settlement country's currency by division and rounded to two
                    // places: a rate of 60.00 with an exchange rate of 4.50 gives 13.333…, then
                    // 13.33.
                    return Math.Round((componentCreator(timesheetAmount).Rates.FirstOrDefault()?.RateValue ?? 0.0m) / CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero);
                }
            }

            // Reached when PartAmounts is empty or no set covers dayDate. The result is the same 0
            // as the other fallbacks.
            return 0.0m;
        }

        /// <summary>
        /// Zwraca listę elementów kalkulacji diet.
        /// </summary>
        /// <returns>Lista elementów kalkulacji diet.</returns>
        public List<TimesheetAmountsForeignCountryBaseComponent> GetAllComponents()
        {
            // A new list is built on each call, so adding to or removing from it leaves this
            // object's collections unchanged. The allowance and accommodation are not in it, which
            // is why CalculateAmountToPay adds them separately.
            List<TimesheetAmountsForeignCountryBaseComponent> result = new List<TimesheetAmountsForeignCountryBaseComponent>();

            // Containers come first and lists after, in a fixed order that callers see.
            // ExtraAddition comes before MinimalPaymentFromContract, and WeekOverhours before
            // WorOnHoliday, unlike the order of the field declarations.
            result.AddRange(_amountsForForeignCountryMinimalPayment);
            result.AddRange(_amountsForForeignCountryOverhoursMinimalPayment);
            result.AddRange(_amountsForForeignCountryPaymentFromContract);
            result.AddRange(_amountsForForeignCountryExtraAddition);
            result.AddRange(_amountsForForeignCountryMinimalPaymentFromContract);
            result.AddRange(_amountsForForeignCountryAdditionForOverhours50);
            result.AddRange(_amountsForForeignCountryAdditionForOverhours100);
            result.AddRange(_amountsForForeignCountryWeekOverhours);
            result.AddRange(_amountsForForeignCountryWorOnHoliday);
            result.AddRange(_amountsForForeignCountryDuty50);
            result.AddRange(_amountsForForeignCountryDuty100);
            result.AddRange(_amountsForForeignCountryNightWork);
            result.AddRange(_amountsForForeignCountryNightWorkMinimalPayment);
            result.AddRange(_amountsForeignCountryAdditionForWorkOnHoliday);
            // The eight typed lists follow. AddRange accepts them because each element type
            // derives from TimesheetAmountsForeignCountryBaseComponent.
            result.AddRange(_additionalAmountsForEuWork);
            result.AddRange(_lumpSumForDuty);
            result.AddRange(_lumpSumForNightWork);
            result.AddRange(_lumpSumForOvertime);
            result.AddRange(_lumpSumAllRates);
            result.AddRange(_lumpSumSettlements);
            result.AddRange(_additionalAmountsForBonus);
            result.AddRange(_additionalAmountsForReward);

            return result;
        }

        /// <summary>
        /// Wylicza kwotę dla dnia.
        /// </summary>
        /// <returns>Suma kosztów dnia.</returns>
        private decimal CalculateAmountToPay()
        {
            // Each call sums from scratch over a fresh list from GetAllComponents.
            decimal result = 0.0m;

            foreach (var item in GetAllComponents())
            {
                // Each component's Amount is added as it is, so a negative Amount lowers the
                // total.
                result += item.Amount;
            }

            // The two single components are optional. When set, their final amount in the country
            // currency is added; when null, they add nothing.
            if (AmountsForForeignCountryAllowance != null)
            {
                // RateValue of FinalAmountInCountryCurrency is added without any conversion by
                // this class, and the same holds for the accommodation below.
                result += AmountsForForeignCountryAllowance.FinalAmountInCountryCurrency.RateValue;
            }

            if (AmountsForForeignCountryAccomodation != null)
            {
                result += AmountsForForeignCountryAccomodation.FinalAmountInCountryCurrency.RateValue;
            }

            // A total below zero is clamped to 0: components of 45.50 and -60.00 with an allowance
            // of 10.00 sum to -4.50, and AmountToPay reports 0. No rounding is applied here,
            // unlike the homeland amount.
            return result >= 0 ? result : 0.0m;
        }

        /// <summary>
        /// Klonowanie obiektu.
        /// </summary>
        /// <returns>zwraca kopie obiektu.</returns>
        public TimesheetForeignCountryAmounts Copy()
        {
            // MemberwiseClone copies every field and auto-property as it is, so the period dates,
            // DriverWorkYears and the four readonly values carry over. The allowance and
            // accommodation objects stay shared between original and copy, because they are not
            // cloned below.
            var result = (TimesheetForeignCountryAmounts)MemberwiseClone();

            #region Wyrównanie komponentów

            // Each collection reference copied by MemberwiseClone is replaced with a new empty one
            // before filling. Without this, adding to the copy would also change the original.
            result._amountsForForeignCountryMinimalPayment = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryOverhoursMinimalPayment = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryPaymentFromContract = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryMinimalPaymentFromContract = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryAdditionForOverhours50 = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryAdditionForOverhours100 = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryWorOnHoliday = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryDuty50 = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryDuty100 = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryNightWork = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryWeekOverhours = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryExtraAddition = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForForeignCountryNightWorkMinimalPayment = new TimesheetAmountsForeignCountryComponentContainer();
            result._amountsForeignCountryAdditionForWorkOnHoliday = new TimesheetAmountsForeignCountryComponentContainer();

            result._additionalAmountsForEuWork = new List<TimesheetAmountsForeignCountryEuWorkComponent>();
            result._lumpSumForDuty = new List<TimesheetAmountsForeignCountryDutyLumpSumComponent>();
            result._lumpSumForNightWork = new List<TimesheetAmountsForeignCountryNightWorkLumpSumComponent>();
            result._lumpSumForOvertime = new List<TimesheetAmountsForeignCountryOvertimeLumpSumComponent>();
            result._lumpSumAllRates = new List<TimesheetAmountsForeignCountryLumpSumComponent>();
            result._lumpSumSettlements = new List<TimesheetAmountsForeignCountryLumpSumSettlementComponent>();
            result._additionalAmountsForBonus = new List<TimesheetAmountsForeignCountryBonusComponent>();
            result._additionalAmountsForReward = new List<TimesheetAmountsForeignCountryRewardComponent>();

            // Components are cloned one by one in their enumeration order and cast back. Clone
            // must return an object of the expected type, or the cast throws InvalidCastException.
            foreach (var item in _amountsForForeignCountryMinimalPayment)
            {
                result._amountsForForeignCountryMinimalPayment.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryOverhoursMinimalPayment)
            {
                result._amountsForForeignCountryOverhoursMinimalPayment.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryPaymentFromContract)
            {
                result._amountsForForeignCountryPaymentFromContract.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryMinimalPaymentFromContract)
            {
                result._amountsForForeignCountryMinimalPaymentFromContract.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryAdditionForOverhours50)
            {
                result._amountsForForeignCountryAdditionForOverhours50.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryAdditionForOverhours100)
            {
                result._amountsForForeignCountryAdditionForOverhours100.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryWorOnHoliday)
            {
                result._amountsForForeignCountryWorOnHoliday.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryDuty50)
            {
                result._amountsForForeignCountryDuty50.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryDuty100)
            {
                result._amountsForForeignCountryDuty100.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryNightWork)
            {
                result._amountsForForeignCountryNightWork.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryWeekOverhours)
            {
                result._amountsForForeignCountryWeekOverhours.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryExtraAddition)
            {
                result._amountsForForeignCountryExtraAddition.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForForeignCountryNightWorkMinimalPayment)
            {
                result._amountsForForeignCountryNightWorkMinimalPayment.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            foreach (var item in _amountsForeignCountryAdditionForWorkOnHoliday)
            {
                result._amountsForeignCountryAdditionForWorkOnHoliday.AddComponent((TimesheetAmountsForeignCountryBaseComponent)item.Clone());
            }

            // The lists use List.Add instead of AddComponent, with the same per-item clone and
            // cast.
            foreach (var item in _additionalAmountsForEuWork)
            {
                result._additionalAmountsForEuWork.Add((TimesheetAmountsForeignCountryEuWorkComponent)item.Clone());
            }

            foreach (var item in _lumpSumForDuty)
            {
                result._lumpSumForDuty.Add((TimesheetAmountsForeignCountryDutyLumpSumComponent)item.Clone());
            }

            foreach (var item in _lumpSumForNightWork)
            {
                result._lumpSumForNightWork.Add((TimesheetAmountsForeignCountryNightWorkLumpSumComponent)item.Clone());
            }

            foreach (var item in _lumpSumForOvertime)
            {
                result._lumpSumForOvertime.Add((TimesheetAmountsForeignCountryOvertimeLumpSumComponent)item.Clone());
            }

            foreach (var item in _lumpSumAllRates)
            {
                result._lumpSumAllRates.Add((TimesheetAmountsForeignCountryLumpSumComponent)item.Clone());
            }

            foreach (var item in _lumpSumSettlements)
            {
                result._lumpSumSettlements.Add((TimesheetAmountsForeignCountryLumpSumSettlementComponent)item.Clone());
            }

            foreach (var item in _additionalAmountsForBonus)
            {
                result._additionalAmountsForBonus.Add((TimesheetAmountsForeignCountryBonusComponent)item.Clone());
            }

            foreach (var item in _additionalAmountsForReward)
            {
                result._additionalAmountsForReward.Add((TimesheetAmountsForeignCountryRewardComponent)item.Clone());
            }

            #endregion

            // At this point the copy's total matches the original's. Adding or removing components
            // in either side's collections afterwards changes only that side.
            return result;
        }
    }
}
