/*
 * Builds the member layout of a second-generation card insertion and withdrawal record and exposes
 * each of its ten elements as a typed property. CreateStructureMembers clears the structure and
 * adds a card holder name, a card number with generation, three times, two odometer readings, a
 * slot number, previous vehicle information and a manual input flag. Every element is stored and
 * read under a VuCardIwRecord.StructureContent key, so the properties depend on those keys
 * matching the ones used by the Add calls.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// The generic key type is VuCardIwRecord.StructureContent rather than this class's nested
    /// enum, so every Add call and indexer lookup below has to use that outer enum.
    /// </summary>
    public class VuCardIwRecordSecondGen : ElementaryStaticStruct<VuCardIwRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
          CardHolderName,
          FullCardNumber,
          CardExpiryDate,
          CardInsertionTime,
          VehicleOdometerValueAtInsertion,
          CardSlotNumber,
          CardWithdrawalTime,
          VehicleOdometerValueAtWithdrawal,
          PreviousVehicleInfo,
          ManualInputFlag
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clear empties the structure first so that the ten Add calls that follow do not
            // duplicate keys from an earlier call.
            Clear();
            Add(VuCardIwRecord.StructureContent.CardHolderName, new HolderName());
            // The card number uses FullCardNumberAndGeneration, and the previous vehicle
            // information further down uses PreviousVehicleInfoSecondGen.
            Add(VuCardIwRecord.StructureContent.FullCardNumber, new FullCardNumberAndGeneration());
            Add(VuCardIwRecord.StructureContent.CardExpiryDate, new TimeReal());
            // Insertion time and insertion odometer come before the slot number, and withdrawal
            // time and withdrawal odometer come after it.
            Add(VuCardIwRecord.StructureContent.CardInsertionTime, new TimeReal());
            Add(VuCardIwRecord.StructureContent.VehicleOdometerValueAtInsertion, new OdometerShort());
            Add(VuCardIwRecord.StructureContent.CardSlotNumber, new CardSlotNumber());
            Add(VuCardIwRecord.StructureContent.CardWithdrawalTime, new TimeReal());
            Add(VuCardIwRecord.StructureContent.VehicleOdometerValueAtWithdrawal, new OdometerShort());
            Add(VuCardIwRecord.StructureContent.PreviousVehicleInfo, new PreviousVehicleInfoSecondGen());
            Add(VuCardIwRecord.StructureContent.ManualInputFlag, new ManualInputFlag());
        }

        /// <summary>
        /// Each property indexes with the same VuCardIwRecord.StructureContent key used when the
        /// element was added and casts it back explicitly, so a type mismatch throws
        /// InvalidCastException on access.
        /// </summary>
        public HolderName CardHolderName { get { return (HolderName)this[VuCardIwRecord.StructureContent.CardHolderName]; } }
        public FullCardNumberAndGeneration FullCardNumber { get { return (FullCardNumberAndGeneration)this[VuCardIwRecord.StructureContent.FullCardNumber]; } }
        public TimeReal CardExpiryDate { get { return (TimeReal)this[VuCardIwRecord.StructureContent.CardExpiryDate]; } }
        public TimeReal CardInsertionTime { get { return (TimeReal)this[VuCardIwRecord.StructureContent.CardInsertionTime]; } }
        public OdometerShort VehicleOdometerValueAtInsertion { get { return (OdometerShort)this[VuCardIwRecord.StructureContent.VehicleOdometerValueAtInsertion]; } }
        public CardSlotNumber CardSlotNumber { get { return (CardSlotNumber)this[VuCardIwRecord.StructureContent.CardSlotNumber]; } }
        public TimeReal CardWithdrawalTime { get { return (TimeReal)this[VuCardIwRecord.StructureContent.CardWithdrawalTime]; } }
        public OdometerShort VehicleOdometerValueAtWithdrawal { get { return (OdometerShort)this[VuCardIwRecord.StructureContent.VehicleOdometerValueAtWithdrawal]; } }
        public PreviousVehicleInfoSecondGen PreviousVehicleInfo { get { return (PreviousVehicleInfoSecondGen)this[VuCardIwRecord.StructureContent.PreviousVehicleInfo]; } }
        public ManualInputFlag ManualInputFlag { get { return (ManualInputFlag)this[VuCardIwRecord.StructureContent.ManualInputFlag]; } }        
    }
}
