/*
 * Turns one configured column into text for a single driver and that driver's active contract, in
 * one form for on-screen display and another for CSV export. Each Column pairs a label with a key,
 * and both text methods switch on that key to read a driver property, read a contract property or
 * call a value converter; keys with no case give an empty string. The display method prints dates
 * day-first. The CSV method prints them year-first, adds a currency suffix to the rate amounts it
 * formats itself, and writes "-" for several contract fields when there is no contract.
 * IsRestrictedDataColumn classifies the same keys, and AddCurrencyCode is a helper for the CSV
 * method.
 */
using System;
using System.Text;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ValueConverters;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.Configuration
{
    /// <summary>
    /// Both properties stay mutable after construction, and every method below switches on the
    /// current Name at call time, so reassigning Name changes what the column produces.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Label text for the column; none of the methods below read it, so changing it alters no
        /// produced value.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Key that selects the case in both text methods and in IsRestrictedDataColumn; matching
        /// is exact and case-sensitive, so "fullName" falls to the default branch and yields an
        /// empty string.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stores both values without checks; a null name is allowed and makes every switch take
        /// its default branch, giving empty text and a restricted column.
        /// </summary>
        public Column(string displayName, string name)
        {
            DisplayName = displayName;
            Name = name;
        }

        /// <summary>
        /// Gets text value of column for specific data
        /// </summary>
        public string GetTextForColumn(Driver.Driver driver, DriverContract activeContract)
        {
            // These four converters are built on every call, whichever case runs, and are shared
            // by several cases below; the remaining converters are created only inside the case
            // that needs them.
            var amountConverter = new NullableAmountConverter();
            var booleanConverter = new BooleanToTextConverter();
            var contractPpkConverter = new ContractPpkToTextConverter();
            var contractInsuranceConverter = new ContractInsuranceToTextConverter();

            // The keys Surname and Name have no case here, although the CSV method handles them,
            // so in display output they come out empty.
            switch (Name)
            {
                case "FullName":
                    // Plain driver properties are returned as stored, so a null value passes
                    // through as null rather than an empty string; callers must handle both.
                    return driver.FullName;

                case "CustomId":
                    return driver.CustomId;

                case "PhoneNumber":
                    return driver.PhoneNumber;

                case "CardNumber":
                    // The null-conditional access returns null when the driver has no card number
                    // object.
                    return driver.CardNumber?.Value;

                case "Pesel":
                    return driver.Pesel;

                case "DriverNationality":
                    return driver.Nationality?.Name ?? string.Empty;

                case "DriverSex":
                    // NotSet is shown as blank; any other value that is not Male is written as the
                    // female resource text.
                    if (driver.DriverSex == Sex.NotSet)
                    {
                        return string.Empty;
                    }

                    return driver.DriverSex == Sex.Male ? Resources.Male : Resources.Female;

                case "DrivingLicenceNumber":
                    return driver.DrivingLicenceNumber;

                case "WorkingStartTime":
                    // The custom format pads day and month to two digits and prints a four-digit
                    // year with literal hyphens; a missing date yields an empty string.
                    return driver.WorkingStartTime?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "Email":
                    return driver.Email;

                case "DrivingLicenceValidTo":
                    return driver.DrivingLicenceValidTo?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "Birthday":
                    return driver.Birthday?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "ExternalId":
                    return driver.ExternalId;

                case "CardDownloadDate":
                    // A download whose date source is Unknown is blanked even if a date is stored.
                    // When the card or its download record is missing, the comparison is false,
                    // and the chain on the return line short-circuits to an empty string instead.
                    if (driver.LastValidDriverCard?.CardDownloadDate?.DateSource 
                        == DriverCardDownload.DownloadDateSource.Unknown)
                    {
                        return string.Empty;
                    }

                    // DownloadDate passes through ConvertToLocalTime before formatting, so the
                    // printed day comes from the converted value, not the stored one.
                    return driver.LastValidDriverCard?.CardDownloadDate?.DownloadDate.ConvertToLocalTime().ToString("dd-MM-yyyy") ?? string.Empty;

                case "WorkPermitStartDate":
                    return driver.WorkPermitStartDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "WorkPermitExpirationDate":
                    return driver.WorkPermitExpirationDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "ResidencePermitStartDate":
                    return driver.ResidencePermitStartDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "ResidencePermitExpirationDate":
                    return driver.ResidencePermitExpirationDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "StartDate":
                    // MainContractStartDate is not nullable, because a format argument is passed
                    // straight to its ToString, so with a contract this always prints a date; only
                    // a null contract gives an empty string.
                    return activeContract?.MainContractStartDate.ToString("dd-MM-yyyy") ?? string.Empty;

                case "EndDate":
                    return activeContract?.MainContractEndDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "AnnexStartDate":
                    return activeContract?.AnnexStartDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "AnnexEndDate":
                    return activeContract?.AnnexEndDate?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "Type":
                    var contractTypeConverter = new ContractTypeToStringConverter();
                    // Converters take the value, target type, parameter, culture call shape; with
                    // no contract they receive null, and the result is cast with as, so any
                    // non-string result becomes null.
                    return contractTypeConverter.Convert(activeContract?.Type, null, null, null) as string;

                case "WorkTime":
                    var workTimeConverter = new WorkTimeToStringConverter();
                    return workTimeConverter.Convert(activeContract?.WorkTime, null, null, null) as string;

                case "Settlement":
                    var settlementConverter =new SettlementTypeToStringConverter();
                    return settlementConverter.Convert(activeContract?.Settlement, null, null, null) as string;

                case "Rate":
                    var amountAndUnitConverter =new DriverContractToContractAmountConverter();
                    // This converter receives the whole contract rather than one of its fields.
                    return amountAndUnitConverter.Convert(activeContract, null, null, null) as string;

                case "BonusRate":
                    // The null-conditional chain hands null to the shared amount converter when
                    // the contract, its AdditionalRates or the BonusRate entry is missing; the
                    // next rate cases follow the same pattern.
                    return amountConverter.Convert(activeContract?.AdditionalRates?.BonusRate?.Value, null, null, null) as string;

                case "Duty50Rate":
                    return amountConverter.Convert(activeContract?.AdditionalRates?.Duty50Rate?.Value, null, null, null) as string;
               
                case "Duty100Rate":
                    return amountConverter.Convert(activeContract?.AdditionalRates?.Duty100Rate?.Value, null, null, null) as string;

                case "NightHoursRate":
                    return amountConverter.Convert(activeContract?.AdditionalRates?.NightHoursRate?.Value, null, null, null) as string;

                case "CardValidTo":
                    // Unlike the other dates, this one includes the time in 24-hour HH:mm:ss form.
                    return driver.CardValidTo?.ToString("dd-MM-yyyy HH:mm:ss") ?? string.Empty;

                //ADR's Lump sums
                case "LumpSumNightHours":
                    return amountConverter.Convert(activeContract?.LumpSumRates?.NightRate?.Value, null, null, null) as string;

                case "LumpSumOvertime":
                    return amountConverter.Convert(activeContract?.LumpSumRates?.OvertimeRate?.Value, null, null, null) as string;

                case "LumpSumDuty":
                    return amountConverter.Convert(activeContract?.LumpSumRates?.DutyRate?.Value, null, null, null) as string;

                case "LumpSumEu":
                    // This lump-sum key reads AdditionalRates.EuWorkRate rather than the
                    // LumpSumRates group used by the three cases above; the CSV method reads the
                    // same field.
                    return amountConverter.Convert(activeContract?.AdditionalRates?.EuWorkRate?.Value, null, null, null) as string;

                //Optional values

                
                case "IsPpkEnabled":
                    // The flag goes to the boolean text converter, or null when there is no
                    // contract.
                    return booleanConverter.Convert(activeContract?.IsPpkEnabled, null, null, null) as string;

                case "IsTaxOldVersionDisabled":
                    return booleanConverter.Convert(activeContract?.IsTaxOldVersionDisabled, null, null, null) as string;

                case "PpkEmployee":
                    // The third argument selects the side: true for the employee text here, false
                    // for the employer text in the next case, with one converter instance.
                    var amountModePpkEmployee = contractPpkConverter.Convert(activeContract, null, true, null) as string;
                    return amountModePpkEmployee;

                case "PpkEmployer":
                    var amountModePpkEmployer = contractPpkConverter.Convert(activeContract, null, false, null) as string;
                    return amountModePpkEmployer;

                    case "BonusType":
                        var enumToStringConverter = new EnumToStringConverter();
                        return enumToStringConverter.Convert(activeContract?.NettoType, null, null, null) as string;
                    case "BonusValue":
                        var contractBonusValueToTextConverter = new ContractBonusValueToTextConverter();
                        return contractBonusValueToTextConverter.Convert(activeContract, null, null, null) as string;

                    case "IsNewOrderEnabled":
                        var contractNewOrderEnabledToTextConverter = new ContractNewOrderEnabledToTextConverter();
                        return contractNewOrderEnabledToTextConverter.Convert(activeContract, null, null, null) as string;
                        
                case "IncludeSocialInsurance":
                    // The parameter is true for the social insurance key and false for the sick
                    // insurance key in the next case; both use one converter instance.
                    var amountModeSocial = contractInsuranceConverter.Convert(activeContract, null, true, null) as string;
                    return amountModeSocial;

                case "IncludeSickInsurance":
                    var amountModeSickness = contractInsuranceConverter.Convert(activeContract, null, false, null) as string;
                    return amountModeSickness;

                case "IncreasedTaxCosts":
                    var increasedTaxConverter = new IncreasedTaskCostToTextConverter();
                    return increasedTaxConverter.Convert(activeContract, null, null, null) as string;

                case "IncludeTaxFreeAmount":
                    var taxFreeConverter = new ContractTaxFreeAmountTextConverter();
                    return taxFreeConverter.Convert(activeContract, null, null, null) as string;


                // driver document

                case "DriverDocumentType":
                    // The text comes from the GetDescription extension on the document type value.
                    return driver.DriverDocumentType.GetDescription();

                case "DocumentValidFrom":
                    return driver.DocumentValidFrom?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "DocumentValidTo":
                    return driver.DocumentValidTo?.ToString("dd-MM-yyyy") ?? string.Empty;

                case "DriverIdCardNumber":
                    return driver.DriverIdCardNumber;

                case "DriverIdCardNumberIssuingCountry":
                    // The issuing country is shown by Name, while the CSV nationality column uses
                    // Code.
                    return driver.DriverIdCardNumberIssuingCountry?.Name ?? String.Empty;

                case "DriverLicenseType":
                    return (driver.LicenseType);

                // Unknown keys, and a null Name, end here with an empty string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// CSV counterpart of GetTextForColumn, with the same keys plus Surname and Name. Dates are
        /// year-first. Rate amounts go through ToCsvAmountString and AddCurrencyCode. Several
        /// contract fields return "-" when there is no contract instead of passing null on.
        /// </summary>
        public string GetTextForCsvColumn(Driver.Driver driver, DriverContract activeContract)
        {
            // Same variable name as in the display method but a different converter type; here
            // only the Rate case uses it, while the other amounts call ToCsvAmountString directly.
            var amountConverter = new DriverContractToContractAmountConverter();
            var booleanConverter = new BooleanToTextConverter();
            var contractInsuranceConverter = new ContractInsuranceToTextConverter();

            switch (Name)
            {
                case "FullName":
                    return driver.FullName;

                case "Surname":
                    return driver.Surname;

                case "Name":
                    return driver.Name;

                case "DriverNationality":
                    // CSV output uses the nationality Code, where the display method uses Name.
                    return driver.Nationality?.Code ?? string.Empty;

                case "CustomId":
                    return driver.CustomId;

                case "Pesel":
                    return driver.Pesel;

                case "DriverSex":
                    if (driver.DriverSex == Sex.NotSet)
                    {
                        return string.Empty;
                    }

                    return driver.DriverSex == Sex.Male ? Resources.Male : Resources.Female;

                case "DrivingLicenceNumber":
                    return driver.DrivingLicenceNumber;

                case "WorkingStartTime":
                    // Year-first: a four-digit year, then a zero-padded month and day, separated
                    // by hyphens, with the same empty fallback for a missing date.
                    return driver.WorkingStartTime?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "Email":
                    return driver.Email;

                case "DrivingLicenceValidTo":
                    return driver.DrivingLicenceValidTo?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "Birthday":
                    return driver.Birthday?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "ExternalId":
                    return driver.ExternalId;

                case "CardDownloadDate":
                    if (driver.LastValidDriverCard?.CardDownloadDate?.DateSource
                        == DriverCardDownload.DownloadDateSource.Unknown)
                    {
                        return string.Empty;
                    }

                    return driver.LastValidDriverCard?.CardDownloadDate?.DownloadDate.ConvertToLocalTime().ToString("yyyy-MM-dd") ?? string.Empty;

                case "WorkPermitStartDate":
                    return driver.WorkPermitStartDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "WorkPermitExpirationDate":
                    return driver.WorkPermitExpirationDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "ResidencePermitStartDate":
                    return driver.ResidencePermitStartDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "ResidencePermitExpirationDate":
                    return driver.ResidencePermitExpirationDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "PhoneNumber":
                    return driver.PhoneNumber;

                case "CardNumber":
                    return driver.CardNumber?.Value;

                case "StartDate":
                    return activeContract?.MainContractStartDate.ToString("yyyy-MM-dd") ?? string.Empty;

                case "EndDate":
                    return activeContract?.MainContractEndDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "AnnexStartDate":
                    return activeContract?.AnnexStartDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "AnnexEndDate":
                    return activeContract?.AnnexEndDate?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "Type":
                    var contractTypeConverter = new ContractTypeToStringConverter();
                    return contractTypeConverter.Convert(activeContract?.Type, null, null, null) as string;

                case "WorkTime":
                    var workTimeConverter = new WorkTimeToStringConverter();
                    return workTimeConverter.Convert(activeContract?.WorkTime, null, null, null) as string;


                case "Settlement":
                    var settlementConverter = new SettlementTypeToStringConverter();
                    return settlementConverter.Convert(activeContract?.Settlement, null, null, null) as string;

                case "Rate":
                    // The converter gets "invariant" as its parameter, and its text, if not null
                    // or empty, gets the currency suffix.
                    return AddCurrencyCode(amountConverter.Convert(activeContract, null, "invariant", null) as string);

                case "BonusRate":
                    // If the contract, the rate group or the entry is null, the chain yields null
                    // and AddCurrencyCode turns it into an empty string; otherwise the CSV amount
                    // text gains " PLN".
                    return AddCurrencyCode(activeContract?.AdditionalRates?.BonusRate?.Value.ToCsvAmountString());

                case "Duty50Rate":
                    return AddCurrencyCode(activeContract?.AdditionalRates?.Duty50Rate?.Value.ToCsvAmountString());

                case "Duty100Rate":
                    return AddCurrencyCode(activeContract?.AdditionalRates?.Duty100Rate?.Value.ToCsvAmountString());

                case "NightHoursRate":
                    return AddCurrencyCode(activeContract?.AdditionalRates?.NightHoursRate?.Value.ToCsvAmountString());

                case "CardValidTo":
                    // Same time-bearing format as the display method, but year-first.
                    return driver.CardValidTo?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;


                #region ADR's Lump sums
                case "LumpSumNightHours":
                    return AddCurrencyCode(activeContract?.LumpSumRates?.NightRate?.Value.ToCsvAmountString());

                case "LumpSumOvertime":
                    return AddCurrencyCode(activeContract?.LumpSumRates?.OvertimeRate?.Value.ToCsvAmountString());

                case "LumpSumDuty":
                    return AddCurrencyCode(activeContract?.LumpSumRates?.DutyRate?.Value.ToCsvAmountString());

                case "LumpSumEu":
                    return AddCurrencyCode(activeContract?.AdditionalRates?.EuWorkRate?.Value.ToCsvAmountString());

                #endregion

                //Optional values

                
                case "IsPpkEnabled":
                    // Without a contract the column shows "-" instead of whatever the converter
                    // would make of null; the next case does the same.
                    if (activeContract != null)
                    {
                        return booleanConverter.Convert(activeContract?.IsPpkEnabled,
                            null,
                            null,
                            null) as string;
                    }

                    return "-";

                case "IsTaxOldVersionDisabled":
                    if (activeContract != null)
                    {
                        return booleanConverter.Convert(activeContract?.IsTaxOldVersionDisabled,
                            null,
                            null,
                            null) as string;
                    }

                    return "-";

                case "PpkEmployee":
                    // PPK amounts are written only when a contract exists and PPK is enabled; with
                    // PPK disabled the column shows "-" even if amounts are stored.
                    if (activeContract != null && activeContract.IsPpkEnabled)
                    {
                        return AddCurrencyCode(activeContract?.PpkEmployee.ToCsvAmountString());
                    }

                    return "-";

                case "PpkEmployer":
                    if (activeContract != null && activeContract.IsPpkEnabled)
                    {
                        return AddCurrencyCode(activeContract?.PpkEmployer.ToCsvAmountString());
                    }

                    return "-";
                    
                case "BonusType":
                    if (activeContract != null)
                    {
                        var enumToStringConverter = new EnumToStringConverter();
                        return enumToStringConverter.Convert(activeContract?.NettoType, null, null, null) as string;
                    }

                    return "-";
                    
                case "BonusValue":
                    if (activeContract != null)
                    {
                        // For any type but MixedRate, only ContractNettoRate is written. For
                        // MixedRate both rates are joined, so amount texts "100" and "20" give
                        // "100 PLN / 20 PLN".
                        if (activeContract.NettoType != NettoRateType.MixedRate)
                        {
                           return AddCurrencyCode(activeContract?.ContractNettoRate.ToCsvAmountString());
                        }

                        return String.Format($"{AddCurrencyCode(activeContract?.ContractNettoRate.ToCsvAmountString())} / {AddCurrencyCode(activeContract?.AdditionalNettoRate.ToCsvAmountString())}");
                    }

                    return "-";

                // There is no contract check here, so a null contract goes straight to the
                // converter, unlike the "-" cases above.
                case "IsNewOrderEnabled":
                    var contractNewOrderEnabledToTextConverter = new ContractNewOrderEnabledToTextConverter();
                    return contractNewOrderEnabledToTextConverter.Convert(activeContract, null, null, null) as string;

                case "IncludeSocialInsurance":
                    // The insurance and tax cases pass the contract, even when null, to the same
                    // converters with the same arguments as the display method, so their text is
                    // produced the same way as on screen.
                    var amountModeSocial = contractInsuranceConverter.Convert(activeContract, null, true, null) as string;
                    return amountModeSocial;
                    
                case "IncludeSickInsurance":
                    var amountModeSickness = contractInsuranceConverter.Convert(activeContract, null, false, null) as string;
                    return amountModeSickness;

                case "IncreasedTaxCosts":
                    var increasedTaxConverter = new IncreasedTaskCostToTextConverter();
                    return increasedTaxConverter.Convert(activeContract, null, null, null) as string;

                case "IncludeTaxFreeAmount":
                    var taxFreeConverter = new ContractTaxFreeAmountTextConverter();
                    return taxFreeConverter.Convert(activeContract, null, null, null) as string;


                // driver document

                case "DriverDocumentType":
                    // The document fields match the display method, except that dates are
                    // year-first.
                    return driver.DriverDocumentType.GetDescription();

                case "DocumentValidFrom":
                    return driver.DocumentValidFrom?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "DocumentValidTo":
                    return driver.DocumentValidTo?.ToString("yyyy-MM-dd") ?? string.Empty;

                case "DriverIdCardNumber":
                    return driver.DriverIdCardNumber;

                case "DriverIdCardNumberIssuingCountry":
                    return driver.DriverIdCardNumberIssuingCountry?.Name ?? String.Empty;

                case "DriverLicenseType":
                    return (driver.LicenseType);

                // Unknown keys and a null Name yield an empty string here as well.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Is restricted data column
        /// </summary>
        /// <returns>bool if the columns is restricted</returns>
        public bool IsRestrictedDataColumn()
        {
            // Only the seven keys listed return false. Every other key, including unknown ones and
            // a null Name, counts as restricted, so a newly added column stays restricted until
            // its key is added here.
            switch (Name)
            {
                case "FullName":
                case "Name":
                case "Surname":
                case "StartDate":
                case "EndDate":
                case "AnnexStartDate":
                case "AnnexEndDate":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Null or empty input yields an empty string, so a missing amount never becomes a bare "
        /// PLN"; any other text gets the suffix, for example "12.50" becomes "12.50 PLN".
        /// </summary>
        private string AddCurrencyCode(string amount)
        {
            if (string.IsNullOrEmpty(amount))
            {
                return string.Empty;
            }

            return amount + " PLN";
        }

    }
}
