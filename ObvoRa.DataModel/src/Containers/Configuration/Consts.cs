/*
 * Holds string constants grouped into a Driver region and a Vehicle region, plus a ColumnType enum
 * with Driver and Vehicle members. Every constant is declared as nameof itself, so its value is
 * exactly its own identifier: Consts.Pesel is "Pesel" and Consts.NextReadTime is "NextReadTime".
 * Because they are const, the values can be used in switch case labels and attribute arguments.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.DataModel.Configurations;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.Configuration
{
   /// <summary>
   /// The values are explicit and start at 1, so default(ColumnType), which is 0, matches neither
   /// Driver nor Vehicle. Casting any integer other than 1 or 2 also gives an unnamed value.
   /// </summary>
   public enum ColumnType
   {
      Driver = 1,
      Vehicle = 2
   }

   public static class Consts
   {
      #region Driver

      /// <summary>
      /// Renaming a constant here also changes its string, because nameof follows the identifier.
      /// Any text compared against the old value, such as "FullName", would then no longer match.
      /// </summary>
      public const string FullName = nameof(FullName);
      /// <summary>
      /// C# forbids two members of one class from sharing a name, so no two constants here can
      /// share a value. Name and Surname are therefore keys distinct from FullName.
      /// </summary>
      public const string Name = nameof(Name);
      public const string Surname = nameof(Surname);
      public const string Pesel = nameof(Pesel);
      public const string DriverSex = nameof(DriverSex);

      public const string DrivingLicenceNumber = nameof(DrivingLicenceNumber);
      public const string WorkingStartTime = nameof(WorkingStartTime);
      public const string Email = nameof(Email);
      public const string DrivingLicenceValidTo = nameof(DrivingLicenceValidTo);
      public const string Birthday = nameof(Birthday);
      public const string ExternalId = nameof(ExternalId);
      public const string WorkPermitStartDate = nameof(WorkPermitStartDate);
      public const string WorkPermitExpirationDate = nameof(WorkPermitExpirationDate);
      public const string ResidencePermitStartDate = nameof(ResidencePermitStartDate);
      public const string ResidencePermitExpirationDate = nameof(ResidencePermitExpirationDate);
      public const string DriverNationality = nameof(DriverNationality);
      public const string CardDownloadDate = nameof(CardDownloadDate);
      public const string CardNumber = nameof(CardNumber);

      public const string CustomId = nameof(CustomId);
      public const string PhoneNumber = nameof(PhoneNumber);
      public const string Rate = nameof(Rate);
      public const string StartDate = nameof(StartDate);
      public const string EndDate = nameof(EndDate);
      public const string AnnexStartDate = nameof(AnnexStartDate);
      public const string AnnexEndDate = nameof(AnnexEndDate);
      /// <summary>
      /// Type is a bare key distinct from VehicleType, DriverDocumentType and DriverLicenseType.
      /// Under ordinary string equality, each one equals only its own exact text, case included.
      /// </summary>
      public const string Type = nameof(Type);
      public const string WorkTime = nameof(WorkTime);
      public const string Settlement = nameof(Settlement);
      /// <summary>
      /// Rate, Duty50Rate, Duty100Rate, NightHoursRate, BonusRate, TasksOvertimeRate and
      /// DrivingHoursRate are seven separate strings, and a match on one never matches another.
      /// </summary>
      public const string Duty50Rate = nameof(Duty50Rate);
      public const string Duty100Rate = nameof(Duty100Rate);
      public const string NightHoursRate = nameof(NightHoursRate);
      public const string BonusRate = nameof(BonusRate);
      public const string TasksOvertimeRate = nameof(TasksOvertimeRate);
      public const string DrivingHoursRate = nameof(DrivingHoursRate);
      public const string CardValidTo = nameof(CardValidTo);
      public const string LumpSumNightHours = nameof(LumpSumNightHours);
      public const string LumpSumOvertime = nameof(LumpSumOvertime);
      public const string LumpSumDuty = nameof(LumpSumDuty);
      public const string LumpSumEu = nameof(LumpSumEu);
      public const string BonusType = nameof(BonusType);
      public const string BonusValue = nameof(BonusValue);
      public const string IncludeTaxFreeAmount = nameof(IncludeTaxFreeAmount);
      public const string IncludeSocialInsurance = nameof(IncludeSocialInsurance);
      public const string IncludeSickInsurance = nameof(IncludeSickInsurance);
      public const string IsTaxOldVersionDisabled = nameof(IsTaxOldVersionDisabled);
      public const string IsTaxExempt = nameof(IsTaxExempt);
      public const string IsPpkEnabled = nameof(IsPpkEnabled);
      public const string PpkEmployee = nameof(PpkEmployee);
      public const string PpkEmployer = nameof(PpkEmployer);
      public const string IsNewOrderEnabled = nameof(IsNewOrderEnabled);
      public const string IncreasedTaxCosts = nameof(IncreasedTaxCosts);
      public const string DriverDocumentType = nameof(DriverDocumentType);
      public const string DocumentValidFrom = nameof(DocumentValidFrom);
      public const string DocumentValidTo = nameof(DocumentValidTo);
      public const string DriverIdCardNumber = nameof(DriverIdCardNumber);
      public const string DriverIdCardNumberIssuingCountry = nameof(DriverIdCardNumberIssuingCountry);
      public const string DriverLicenseType = nameof(DriverLicenseType);
      public const string DriverNettoAmount = nameof(DriverNettoAmount);

      #endregion

      #region Vehicle

      /// <summary>
      /// The Vehicle region is still the same class, so its names share one set of member names
      /// with the Driver region. For example, no vehicle key could also be named Type.
      /// </summary>
      public const string RegistrationNumber = nameof(RegistrationNumber);
      public const string Make = nameof(Make);
      public const string Model = nameof(Model);

      public const string RegistryNumber = nameof(RegistryNumber);

      public const string State = nameof(State);
      public const string Company = nameof(Company);
      public const string RegistrationCountry = nameof(RegistrationCountry);

      public const string VinNumber = nameof(VinNumber);

      public const string PurchaseDate = nameof(PurchaseDate);

      public const string SaleDate = nameof(SaleDate);

      public const string VehiclePhoneNumber = nameof(VehiclePhoneNumber);

      /// <summary>
      /// CounterState and CounterStateDate are two separate keys, as are LastVehicleLockStartTime
      /// and LastVehicleLockEndTime, so each pair names two values rather than one.
      /// </summary>
      public const string CounterState = nameof(CounterState);
      public const string CounterStateDate = nameof(CounterStateDate);

      public const string VehicleType = nameof(VehicleType);
      public const string EquipmentCurrentDateTime = nameof(EquipmentCurrentDateTime);
      public const string NextReadTime = nameof(NextReadTime);
      public const string CalibrationDate = nameof(CalibrationDate);
      public const string NextCalibrationDate = nameof(NextCalibrationDate);
      public const string InsuranceValidityDate = nameof(InsuranceValidityDate);
      public const string CheckupDate = nameof(CheckupDate);
      public const string LastVehicleLockStartTime = nameof(LastVehicleLockStartTime);
      public const string LastVehicleLockEndTime = nameof(LastVehicleLockEndTime);

      #endregion
   }
}
