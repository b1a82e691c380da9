using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Gps;

namespace ObvoRa.DataModel.Containers.Driver
{
    /// <summary>
    /// Records which contract fields an import actually supplied. Each Is...Set flag marks one
    /// field, so fields the source left out can be told apart from fields set to their default
    /// value.
    /// </summary>
    public class DriverImportData : BaseData
	{
		/// <summary>
		/// Driver as read from the import source. It is kept separate from the inherited Driver
		/// that the second constructor sets.
		/// </summary>
		public Driver ParsedDriver { get; set; }

		/// <summary>
		/// Contract as read from the import source. It sits next to DriverContract below, so the
		/// parsed values and the contract in use can be held at the same time.
		/// </summary>
		public DriverContract ParsedDriverContract { get; set; }

		/// <summary>
		/// Umowa --or-- Umowa o pracę
		/// </summary>
		public DriverContract DriverContract { get; set; }

		/// <summary>
		/// Na podstawie zaświadczenia --or-- Na podstawie zaświadczenia A1
		/// </summary>
		public bool IsA1CertificateIssuedSet { get; set; }

		/// <summary>
		/// Rodzaj podstawy --or-- Rodzaj podstawy umowy
		/// </summary>
		public bool IsDriverDocumentTypeSet { get; set; }

		/// <summary>
		/// Rodzaj zlecenia --or-- Rodzaj umowy
		/// </summary>
		public bool IsContractTypeSet { get; set; }

		/// <summary>
		/// Wymiar etatu --or-- Wymiar czasu pracy
		/// </summary>
		public bool IsContractWorkTimeSet { get; set; }

		/// <summary>
		/// Rozliczenie w ujęciu miesięcznym
		/// </summary>
		public bool IsContractSettlementSet { get; set; }

		/// <summary>
		/// Pracownik objęty PPK
		/// </summary>
		public bool IsContractIsPpkEnabledSet { get; set; }

		/// <summary>
		/// Wyliczaj podatek w wersji starej
		/// </summary>
		public bool IsContractIsTaxOldVersionDisabledSet { get; set; }

		/// <summary>
		/// Finansowana przez pracownika
		/// </summary>
		public bool IsContractPpkEmployeeSet { get; set; }

		/// <summary>
		/// Finansowana przez pracodawcę
		/// </summary>
		public bool IsContractPpkEmployerSet { get; set; }

		/// <summary>
		/// Stawka kierowcy
		/// </summary>
		public bool IsContractRateSet { get; set; }

		/// <summary>
		/// Dodatek za pracę
		/// </summary>
		public bool IsBonusRateSet { get; set; }

		/// <summary>
		/// Wyrównanie 50%
		/// </summary>
		public bool IsDuty50RateSet { get; set; }

		/// <summary>
		/// Wyrównanie 100%
		/// </summary>
		public bool IsDuty100RateSet { get; set; }

		/// <summary>
		/// Dodatek za godziny nocne
		/// </summary>
		public bool IsNightHoursRateSet { get; set; }

		/// <summary>
		/// Nagroda za polecenie służbowe
		/// </summary>
		public bool IsTaskOvertimeRateSet { get; set; }

		/// <summary>
		/// Kilometrówka
		/// </summary>
		public bool IsDrivingHoursRateSet { get; set; }

		/// <summary>
		/// Pracodawca będzie wypłacał świadczenia w formie ryczałtu (godziny nocne)
		/// </summary>
		public bool IsLumpSumNightHoursSet { get; set; }

		/// <summary>
		/// Pracodawca będzie wypłacał świadczenia w formie ryczałtu (nadgodziny)
		/// </summary>
		public bool IsLumpSumOvertimeSet { get; set; }

		/// <summary>
		/// Pracodawca będzie wypłacał świadczenia w formie ryczałtu (dyżury)
		/// </summary>
		public bool IsLumpSumDutySet { get; set; }

		/// <summary>
		/// Pracodawca będzie wypłacał świadczenia w formie ryczałtu (UE)
		/// </summary>
		public bool IsLumpSumEuSet { get; set; }

		/// <summary>
		/// Typ dodatkowego oskładnikowania
		/// </summary>
		public bool IsBonusTypeSet { get; set; }

		/// <summary>
		/// Wysokość dodatkowego oskładnikownia
		/// </summary>
		public bool IsBonusValueSet { get; set; }

		/// <summary>
		/// Nie pobieraj podatku za ten okres
		/// </summary>
		public bool IsTaxExemptSet { get; set; }

		/// <summary>
		/// Pracodawca nie będzie wypłacał dodatków w zwiększonej kwocie
		/// </summary>
		public bool IsNewOrderEnabledSet { get; set; }

		/// <summary>
		/// Składki na ubezpieczenia społeczne		
		/// </summary>
		public bool IsIncludeSocialInsuranceEnabled { get; set; }

		/// <summary>
		/// Składki na ubezpieczenia społeczne	(zus)
		/// </summary>
		public bool IsIncludeSickInsuranceSet { get; set; }

		/// <summary>
		/// Podwyższone koszty podatkowe
		/// </summary>
		public bool IsIncreasedTaxCostsSet { get; set; }

		/// <summary>
		/// Pomniejszenie zaliczki za pierwszy miesiąc o kwotę wolną
		/// </summary>
		public bool IsIncludeTaxFreeAmountSet { get; set; }

		/// <summary>
		/// Marks whether a netto amount was supplied by the import.
		/// </summary>
		public bool IsNettoAmountSet { get; set; }

		#region Ctor

		/// <summary>
		/// Leaves Driver unset, so callers must assign it before use.
		/// </summary>
		public DriverImportData() : base()
		{ }

		/// <summary>
		/// Sets the inherited Driver. ParsedDriver and every flag keep their defaults: null and
		/// false.
		/// </summary>
		public DriverImportData(Driver driver) : base() => Driver = driver;

		#endregion
	}//endOfClass
}//endOfNamespace
