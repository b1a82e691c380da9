/*
 * Describes one fixed-layout calibration record as a keyed set of elementary fields.
 * CreateStructureMembers fills the set with one entry per StructureContent value, each paired with
 * the data type that holds that field. Each typed property then fetches its entry by key and casts
 * it back to that type. The properties therefore only work after CreateStructureMembers has run,
 * and only while every key stays paired with the type its property casts to.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuCalibrationRecord : ElementaryStaticStruct<VuCalibrationRecord.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Keys of the member set. There are 17 values, and CreateStructureMembers adds exactly one
        /// member for each, in the order listed here.
        /// </summary>
        public enum StructureContent
        {
            CalibrationPurpose,
            WorkshopName,
            WorkshopAddress,
            WorkshopCardNumber,
            WorkshopCardExpiryDate,
            VehicleIdentificationNumber,
            VehicleRegistrationIdentification,
            VehicleCharacteristicConstant,
            ConstantOfRecordingEquipment,
            TyreCircumference,
            TyreSize,
            AuthorisedSpeed,
            OldOdometerValue,
            NewOdometerValue,
            OldTimeValue,
            NewTimeValue,
            NextCalibrationDate
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clear runs first, so a repeated call starts again from an empty set instead of
            // adding to the members already there.
            Clear();
            // The Add calls follow the enum order one to one. Keep the two in step when adding or
            // reordering fields, because every property below finds its member only by key.
            Add(StructureContent.CalibrationPurpose, new Integer8());
            Add(StructureContent.WorkshopName, new Name());
            Add(StructureContent.WorkshopAddress, new Address());
            Add(StructureContent.WorkshopCardNumber, new FullCardNumber());
            Add(StructureContent.WorkshopCardExpiryDate, new TimeReal());
            // VehicleIdentificationNumber and TyreSize share the A5String type. They differ only
            // in the constructor argument: 17 here and 15 for TyreSize.
            Add(StructureContent.VehicleIdentificationNumber, new A5String(17));
            Add(StructureContent.VehicleRegistrationIdentification, new VehicleRegistrationIdentification());
            Add(StructureContent.VehicleCharacteristicConstant, new Integer16());
            Add(StructureContent.ConstantOfRecordingEquipment, new Integer16());
            Add(StructureContent.TyreCircumference, new Integer16());
            Add(StructureContent.TyreSize, new A5String(15));
            Add(StructureContent.AuthorisedSpeed, new Speed(1));
            // Old and new odometer values share OdometerShort, and old and new time values share
            // TimeReal, so each pair can be told apart only by its key.
            Add(StructureContent.OldOdometerValue, new OdometerShort());
            Add(StructureContent.NewOdometerValue, new OdometerShort());
            Add(StructureContent.OldTimeValue, new TimeReal());
            Add(StructureContent.NewTimeValue, new TimeReal());
            Add(StructureContent.NextCalibrationDate, new TimeReal());
        }

        /// <summary>
        /// Each property returns the member stored under its key, cast to the type created for it
        /// in CreateStructureMembers. If a different type were stored under that key, the cast
        /// would throw InvalidCastException.
        /// </summary>
        public Integer8 CalibrationPurpose
        {
            get
            {
                return (Integer8) this[StructureContent.CalibrationPurpose];
            }
        }

        public Name WorkshopName
        {
            get
            {
                return (Name) this[StructureContent.WorkshopName];
            }
        }

        public Address WorkshopAddress
        {
            get
            {
                return (Address) this[StructureContent.WorkshopAddress];
            }
        }

        public FullCardNumber WorkshopCardNumber
        {
            get
            {
                return (FullCardNumber) this[StructureContent.WorkshopCardNumber];
            }
        }

        public TimeReal WorkshopCardExpiryDate
        {
            get
            {
                return (TimeReal) this[StructureContent.WorkshopCardExpiryDate];
            }
        }

        public A5String VehicleIdentificationNumber
        {
            get
            {
                return (A5String) this[StructureContent.VehicleIdentificationNumber];
            }
        }

        /// <summary>
        /// The property and its type share one name. In a cast, a name in type position is looked
        /// up as a type, so the cast names the type, not this property.
        /// </summary>
        public VehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get
            {
                return (VehicleRegistrationIdentification) this[StructureContent.VehicleRegistrationIdentification];
            }
        }

        public Integer16 VehicleCharacteristicConstant
        {
            get
            {
                return (Integer16) this[StructureContent.VehicleCharacteristicConstant];
            }
        }

        public Integer16 ConstantOfRecordingEquipment
        {
            get
            {
                return (Integer16) this[StructureContent.ConstantOfRecordingEquipment];
            }
        }

        public Integer16 TyreCircumference
        {
            get
            {
                return (Integer16) this[StructureContent.TyreCircumference];
            }
        }

        public A5String TyreSize
        {
            get
            {
                return (A5String) this[StructureContent.TyreSize];
            }
        }

        public Speed AuthorisedSpeed
        {
            get
            {
                return (Speed) this[StructureContent.AuthorisedSpeed];
            }
        }

        public OdometerShort OldOdometerValue
        {
            get
            {
                return (OdometerShort) this[StructureContent.OldOdometerValue];
            }
        }

        public OdometerShort NewOdometerValue
        {
            get
            {
                return (OdometerShort) this[StructureContent.NewOdometerValue];
            }
        }

        public TimeReal OldTimeValue
        {
            get
            {
                return (TimeReal) this[StructureContent.OldTimeValue];
            }
        }

        public TimeReal NewTimeValue
        {
            get
            {
                return (TimeReal) this[StructureContent.NewTimeValue];
            }
        }

        /// <summary>
        /// NextCalibrationDate is the fourth TimeReal member, alongside the workshop card expiry
        /// date and the old and new time values.
        /// </summary>
        public TimeReal NextCalibrationDate
        {
            get
            {
                return (TimeReal) this[StructureContent.NextCalibrationDate];
            }
        }


    }
}
