/*
 * Reads a variable-length structure: a count member followed by that many calibration records.
 * Parse resets the members to the count alone, reads only the count through the base parse, and
 * adds and parses a record list sized count times one record only when the count is positive. The
 * size bounds run from the count alone up to the count plus the list type's maximum. Unlike the
 * activity-data counterpart, parsing catches nothing, so a failure propagates unchanged and leaves
 * the members as far as they had been built.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuCalibrationData : ElementaryDynamicStruct<VuCalibrationData.StructureContent, IElementaryData>
    {
        public enum StructureContent { NoOfVuCalibrationRecords, VuCalibrationRecords }

        public VuCalibrationData()
            : base(0)
        { }

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new VuCalibrationRecordList(0).MaxPossibleDataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize;
            }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();

            Add(StructureContent.NoOfVuCalibrationRecords, new Integer8());
        }

        public Integer8 NoOfVuCalibrationRecords
        {
            get { return (Integer8)this[StructureContent.NoOfVuCalibrationRecords]; }
        }

        public VuCalibrationRecordList VuCalibrationRecords
        {
            // Null when the count read was zero or less, because the list is then never added.
            get { return ContainsKey(StructureContent.VuCalibrationRecords) ? (VuCalibrationRecordList)this[StructureContent.VuCalibrationRecords] : null; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            CreateStructureMembers(0);
            int res = 0;
            res += ParseStaticPartOfStructure(ref data, startPosition);
            if ((int)NoOfVuCalibrationRecords > 0)
            {
                // For example, a count of 2 gives a list length equal to the size of two records,
                // and that list is parsed starting right after the count.
                int collectionLength = (int)NoOfVuCalibrationRecords * new VuCalibrationRecord().DataStructureSize;
                Add(StructureContent.VuCalibrationRecords, new VuCalibrationRecordList(collectionLength));
                res += VuCalibrationRecords.Parse(ref data, startPosition + res);
            }

            return res;
        }

        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get { return NoOfVuCalibrationRecords.DataStructureSize; }
        }
    }
}
