using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.Alerts
{
   /// <summary>
   /// Types that can already occur
    /// !IMPORTANT!: The position, number, string values can not be modified because they are saved to database
   /// </summary>
   public enum AlertType
   {
      ///<summary>
      /// User alert
      /// </summary>
      [LocalizedDescription(nameof(Resources.UserAlert), typeof(Resources))]
      UserAlert,

      ///<summary>
      /// Driver alert
      /// </summary>
      [LocalizedDescription(nameof(Resources.DriverCardReadingAlert), typeof(Resources))]
      DriverCardReadingAlert,

      ///<summary>
      /// Driver card expire
      /// </summary>
      [LocalizedDescription(nameof(Resources.DriverCardExpireAlert), typeof(Resources))]
      DriverCardExpireAlert,

      ///<summary>
      /// Vehicle card reading alert
      /// </summary>
      [LocalizedDescription(nameof(Resources.VehicleCardReadingAlert), typeof(Resources))]
      VehicleCardReadingAlert,

      ///<summary>
      /// Vehicle calibration alert
      /// </summary>
      [LocalizedDescription(nameof(Resources.VehicleCalibrationAlert), typeof(Resources))]
      VehicleCalibrationAlert,

      /// <summary>
      /// The following values have no summary. They keep the same rule that their order and names
      /// must not change, so any new type goes at the end.
      /// </summary>
      [LocalizedDescription(nameof(Resources.VehicleInsuranceValidityDateAlert), typeof(Resources))]
      VehicleInsuranceValidityDateAlert,

      [LocalizedDescription(nameof(Resources.VehicleCheckupDateAlert), typeof(Resources))]
      VehicleCheckupDateAlert,

      [LocalizedDescription(nameof(Resources.FranceDeclarationAlert), typeof(Resources))]
      FranceDeclarationAlert,

      [LocalizedDescription(nameof(Resources.GermanyDeclarationAlert), typeof(Resources))]
      GermanyDeclarationAlert,

      [LocalizedDescription(nameof(Resources.AustriaDeclarationAlert), typeof(Resources))]
      AustriaDeclarationAlert,

      [LocalizedDescription(nameof(Resources.DrivingLicenceValidToAlert), typeof(Resources))]
      DrivingLicenceValidToAlert,

      [LocalizedDescription(nameof(Resources.HollandDeclarationAlert), typeof(Resources))]
      HollandDeclarationAlert,

      [LocalizedDescription(nameof(Resources.ImiDeclarationAlert), typeof(Resources))]
      ImiDeclarationAlert
   }

   /// <summary>
   /// The kind of object an alert applies to. None is the default value.
   /// </summary>
   public enum AlertObjectType
   {
      None,
      Driver,
      Vehicle
   }
}
