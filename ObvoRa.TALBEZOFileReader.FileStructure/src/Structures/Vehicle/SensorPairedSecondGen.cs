/*
 * Describes the second-generation record of the paired motion sensor: its extended serial number,
 * an approval number held as an A5String of length 16, and the first pairing time, added in that
 * order.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class SensorPairedSecondGen : ElementaryStaticStruct<SensorPairedSecondGen.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means repeated calls rebuild exactly these three members.
            Clear();
            Add(StructureContent.SensorSerialNumber, new ExtendedSerialNumber());
            // The 16 fixes the approval number's length, so changing it changes the record's size
            // and moves the pairing time that follows.
            Add(StructureContent.SensorApprovalNumber, new A5String(16));
            Add(StructureContent.SensorPairingDateFirst, new TimeReal());
        }

        public ExtendedSerialNumber SensorSerialNumber
        {
            get { return (ExtendedSerialNumber) this[StructureContent.SensorSerialNumber]; }
        }
        
        public A5String SensorApprovalNumber
        {
            get { return (A5String) this[StructureContent.SensorApprovalNumber]; }
        }

        public TimeReal SensorPairingDateFirst
        {
            // This cast to TimeReal must match the member added in CreateStructureMembers.
            get { return (TimeReal) this[StructureContent.SensorPairingDateFirst]; }
        }

        /// <summary>
        /// Zawartość rekordu sprzężony czujnik ruchu 2 generacji
        /// </summary>
        public enum StructureContent
        {
            SensorSerialNumber, /* ExtendedSerialNumber */
            SensorApprovalNumber, /* 1.A.C.257 A SensorApprovalNumber */
            SensorPairingDateFirst /* 1.A.C.162 A SensorPairingDateFirst */
        }
    }
}
