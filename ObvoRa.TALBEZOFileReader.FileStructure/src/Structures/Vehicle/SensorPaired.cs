/*
 * Holds a fixed three-member structure describing a paired sensor: an extended serial number, an
 * approval number string and a first pairing time, which CreateStructureMembers adds in enum order
 * and which typed properties read back by casting the member stored under each key.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class SensorPaired : ElementaryStaticStruct<SensorPaired.StructureContent, IElementaryData>
    {
        public enum StructureContent { SensorSerialNumber, SensorApprovalNumber, SensorPairingDateFirst }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();

            Add(StructureContent.SensorSerialNumber, new ExtendedSerialNumber());
            // Approval number held as a string member whose length is set by the constructor
            // argument.
            Add(StructureContent.SensorApprovalNumber, new A5String(8));
            Add(StructureContent.SensorPairingDateFirst, new TimeReal());
        }

        public ExtendedSerialNumber SensorSerialNumber
        {
            get { return (ExtendedSerialNumber)this[StructureContent.SensorSerialNumber]; }
        }

        public A5String SensorApprovalNumber
        {
            get { return (A5String)this[StructureContent.SensorApprovalNumber]; }
        }

        public TimeReal SensorPairingDateFirst
        {
            get { return (TimeReal)this[StructureContent.SensorPairingDateFirst]; }
        }
    }
}
