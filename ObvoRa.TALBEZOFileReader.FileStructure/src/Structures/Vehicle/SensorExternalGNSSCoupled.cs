/*
 * Describes the record of a coupled external GNSS receiver: its extended serial number, an
 * approval number held as an A5String of length 16, and the coupling time, added in that order. It
 * has the same member types as SensorPairedSecondGen and differs only in the name of the time
 * member.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class SensorExternalGNSSCoupled : ElementaryStaticStruct<SensorExternalGNSSCoupled.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.SensorSerialNumber, new ExtendedSerialNumber());
            // The 16 fixes the approval number's length, so changing it changes this record's
            // size.
            Add(StructureContent.SensorApprovalNumber, new A5String(16));
            Add(StructureContent.SensorCouplingDate, new TimeReal());
        }

        public ExtendedSerialNumber SensorSerialNumber
        {
            get { return (ExtendedSerialNumber)this[StructureContent.SensorSerialNumber]; }
        }

        public A5String SensorApprovalNumber
        {
            get { return (A5String)this[StructureContent.SensorApprovalNumber]; }
        }

        public TimeReal SensorCouplingDate
        {
            // The coupling date is held as a TimeReal, the same type used for the pairing time in
            // SensorPairedSecondGen.
            get { return (TimeReal)this[StructureContent.SensorCouplingDate]; }
        }

        /// <summary>
        /// Zawartość rekordu sprzężony zewnętrzny odbiornik GNSS
        /// </summary>
        public enum StructureContent
        {
            SensorSerialNumber, /* 1.A.C.248 F */
            SensorApprovalNumber, /* 1.A.C.257 C name[16] */
            SensorCouplingDate /* 1.A.C.249 D */
        }
    }
}
