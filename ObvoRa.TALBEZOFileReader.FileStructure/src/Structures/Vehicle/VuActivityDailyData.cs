/*
 * Reads a variable-length structure: a count member followed by that many activity change entries.
 * Parse resets the members to the count alone and reads just the count through the base parse.
 * Only for a positive count does it add a list sized count times one entry and parse it right
 * after the count. On failure the members are rebuilt with a fresh count and an empty list, and
 * the error is rethrown wrapped in a list-parse exception.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuActivityDailyData : ElementaryDynamicStruct<VuActivityDailyData.StructureContent, IElementaryData>
    {
        public enum StructureContent { NoOfActivityChanges, ActivityChangeInfos }

        public VuActivityDailyData()
            : base(0)
        { }

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new VuActivityChangeInfoList(0).MaxPossibleDataStructureSize;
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

            Add(StructureContent.NoOfActivityChanges, new Integer16());
        }

        public Integer16 NoOfActivityChanges
        {
            get { return (Integer16)this[StructureContent.NoOfActivityChanges]; }
        }

        public VuActivityChangeInfoList ActivityChangeInfos
        {
            // Null when the last parse read a count of zero or less, because the list is added
            // only for a positive count.
            get { return ContainsKey(StructureContent.ActivityChangeInfos) ? (VuActivityChangeInfoList)this[StructureContent.ActivityChangeInfos] : null; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            CreateStructureMembers(0);
            int res = 0;

            try
            {
                res += ParseStaticPartOfStructure(ref data, startPosition);

                if ((int)NoOfActivityChanges > 0)
                {
                    // Entry count times the size of one entry; for example, a count of 3 reserves
                    // three entries' worth of bytes.
                    int collectionLength = (int)NoOfActivityChanges * new ActivityChangeInfo().DataStructureSize;

                    Add(StructureContent.ActivityChangeInfos, new VuActivityChangeInfoList(collectionLength));
                    res += ActivityChangeInfos.Parse(ref data, startPosition + res);
                }
            }
            catch (System.Exception ex)
            {
                Clear();

                Add(StructureContent.NoOfActivityChanges, new Integer16());
                Add(StructureContent.ActivityChangeInfos, new VuActivityChangeInfoList(0));

                throw new Exceptions.ListParseException(ex);
            }

            return res;
        }

        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // Limits the size expected by the base parse to the count member's size, because the
            // list length is unknown until the count has been read.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get { return NoOfActivityChanges.DataStructureSize; }
        }
    }
}
