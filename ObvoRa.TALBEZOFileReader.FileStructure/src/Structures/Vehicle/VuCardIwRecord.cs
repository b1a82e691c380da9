/*
 * Describes one fixed-layout card record as a keyed set of ten elementary fields. These are the
 * holder name, card number and expiry date, the insertion time and odometer value, the slot, the
 * withdrawal time and odometer value, a previous-vehicle block and a manual-input flag.
 * CreateStructureMembers creates one member per StructureContent key. Each property looks its
 * member up by that key and casts it back to the type created for it. VuCardIwData multiplies a
 * fresh instance's DataStructureSize by its record count to size its record list.
 */
using System;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuCardIwRecord : ElementaryStaticStruct<VuCardIwRecord.StructureContent, IElementaryData>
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

        public override void CreateStructureMembers(Int32 targetSizeOfStructure)
        {
            // Clear runs first, so calling this again rebuilds the set rather than adding to the
            // members already present.
            Clear();
            // Members are added in the same order the enum lists its keys. Keep the two in step
            // when changing the layout, since properties find members only by key.
            Add(StructureContent.CardHolderName, new HolderName());
            Add(StructureContent.FullCardNumber, new FullCardNumber());
            // Expiry, insertion and withdrawal times all use TimeReal, and both odometer readings
            // use OdometerShort, so these members are distinguished only by key.
            Add(StructureContent.CardExpiryDate, new TimeReal());
            Add(StructureContent.CardInsertionTime, new TimeReal());
            Add(StructureContent.VehicleOdometerValueAtInsertion, new OdometerShort());
            Add(StructureContent.CardSlotNumber, new CardSlotNumber());
            Add(StructureContent.CardWithdrawalTime, new TimeReal());
            Add(StructureContent.VehicleOdometerValueAtWithdrawal, new OdometerShort());
            Add(StructureContent.PreviousVehicleInfo, new PreviousVehicleInfo());
            Add(StructureContent.ManualInputFlag, new ManualInputFlag());
        }

        /// <summary>
        /// Each property casts the stored member to the type created for it above. A mismatch
        /// between key and type would throw InvalidCastException here.
        /// </summary>
        public HolderName CardHolderName
        {
            get
            {
                return (HolderName) this[StructureContent.CardHolderName];
            }
        }

        /// <summary>
        /// Several properties share their name with their type: FullCardNumber, CardSlotNumber,
        /// PreviousVehicleInfo and ManualInputFlag. Inside the cast the name is looked up as a
        /// type.
        /// </summary>
        public FullCardNumber FullCardNumber
        {
            get
            {
                return (FullCardNumber) this[StructureContent.FullCardNumber];
            }
            
        }

        public TimeReal CardExpiryDate
        {
            get
            {
                return (TimeReal) this[StructureContent.CardExpiryDate];
            }
        }

        public TimeReal CardInsertionTime
        {
            get
            {
                return (TimeReal) this[StructureContent.CardInsertionTime];
            }
        }

        public OdometerShort VehicleOdometerValueAtInsertion
        {
            get
            {
                return (OdometerShort) this[StructureContent.VehicleOdometerValueAtInsertion];
            }
        }

        public CardSlotNumber CardSlotNumber
        {
            get
            {
                return (CardSlotNumber) this[StructureContent.CardSlotNumber];
            }
        }

        public TimeReal CardWithdrawalTime
        {
            get
            {
                return (TimeReal) this[StructureContent.CardWithdrawalTime];
            }
        }

        public OdometerShort VehicleOdometerValueAtWithdrawal
        {
            get
            {
                return (OdometerShort) this[StructureContent.VehicleOdometerValueAtWithdrawal];
            }
        }

        public PreviousVehicleInfo PreviousVehicleInfo
        {
            get
            {
                return (PreviousVehicleInfo) this[StructureContent.PreviousVehicleInfo];
            }
        }

        public ManualInputFlag ManualInputFlag
        {
            get
            {
                return (ManualInputFlag) this[StructureContent.ManualInputFlag];
            }
        }
    }
}
