/*
 * Fixed vehicle usage record with odometer readings at start and end, first and last use times, a
 * registration, a 2-digit-pair BCD data block counter and a 17-character identification number.
 * IsValid treats a record as unused when the end odometer is invalid or when every checked field
 * still equals its default.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures {
  public class CardVehicleRecordSecondGen : ElementaryStaticStruct<CardVehicleRecordSecondGen.StructureContent,
                                                                   IElementaryData> {
    public enum StructureContent {
      vehicleOdometerBegin,
      vehicleOdometerEnd,
      vehicleFirstUse,
      vehicleLastUse,
      vehicleRegistration,
      vuDataBlockCounter,
      vehicleIdentificationNumber
    }

    /// <summary>
    /// Shared by the counter member and the zero value IsValid compares it with, so both always
    /// have the same length.
    /// </summary>
    private const int _dataBlockCounterLength = 2;

    /// <summary>
    /// targetSizeOfStructure is ignored, because every member has a fixed size.
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure) {
      Clear();
      Add(StructureContent.vehicleOdometerBegin, new OdometerShort());
      Add(StructureContent.vehicleOdometerEnd, new OdometerShort());
      Add(StructureContent.vehicleFirstUse, new TimeReal());
      Add(StructureContent.vehicleLastUse, new TimeReal());
      Add(StructureContent.vehicleRegistration, new VehicleRegistrationIdentification());
      Add(StructureContent.vuDataBlockCounter, new BCDString(_dataBlockCounterLength));
      Add(StructureContent.vehicleIdentificationNumber, new A5String(17));
    }

    public OdometerShort vehicleOdometerBegin =>
      (OdometerShort) this[StructureContent.vehicleOdometerBegin];

    public OdometerShort vehicleOdometerEnd =>
      (OdometerShort) this[StructureContent.vehicleOdometerEnd];

    public TimeReal vehicleFirstUse =>
      (TimeReal) this[StructureContent.vehicleFirstUse];

    public TimeReal vehicleLastUse =>
      (TimeReal) this[StructureContent.vehicleLastUse];

    public VehicleRegistrationIdentification vehicleRegistration =>
      (VehicleRegistrationIdentification) this[StructureContent.vehicleRegistration];

    public BCDString vuDataBlockCounter =>
      (BCDString) this[StructureContent.vuDataBlockCounter];

    public A5String vehicleIdentificationNumber =>
      (A5String) this[StructureContent.vehicleIdentificationNumber];

    public bool IsValid {
      get {
        // Freshly built values act as the unused reference: a BCD counter of the same length and a
        // default time.
        var dataBlockCounterZero = new BCDString(_dataBlockCounterLength);
        var pureDate = new TimeReal();

        // An invalid end odometer rejects the record before any other field is looked at.
        if (!vehicleOdometerEnd.IsValid) {
          return false;
        }

        // Any field that differs from its empty value makes the record valid. For example, both
        // odometers at 0, default times and an invalid registration still give true when the
        // counter is nonzero. The identification number is never checked.
        return (vehicleOdometerBegin.Value != 0) || (vehicleOdometerEnd.Value != 0) ||
               !vehicleFirstUse.Equals(pureDate) || !vehicleLastUse.Equals(pureDate) ||
               vehicleRegistration.IsValid || !vuDataBlockCounter.Equals(dataBlockCounterZero);
      }
    }
  }
}
