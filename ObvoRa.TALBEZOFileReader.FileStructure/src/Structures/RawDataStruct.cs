/*
 * Wraps a single RawData member whose length the caller chooses, so any run of bytes can be held
 * as one structure. Its allowed size ranges from 0 to 1073741823. A negative requested size is
 * raised to 0. Parse validation defers to the base checks only when enough bytes remain.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class RawDataStruct : ElementaryStruct<RawDataStruct.StructureContent, RawData>
    {
        public enum StructureContent
        {
            rawData
        } ;

        public override int MaxPossibleDataStructureSize => 1073741823;
        public override int MinPossibleDataStructureSize => 0;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Example: a request of -5 becomes 0, so RawData is built with length 0 instead of a
            // negative length.
            if (targetSizeOfStructure < 0)
            {
                targetSizeOfStructure = 0;
            }

            Clear();
            Add(StructureContent.rawData,
                new RawData(targetSizeOfStructure));
        }

        public RawData rawData => this[StructureContent.rawData];

        protected override void ValidateBasicParseConditions(ref byte[] data, int startPosition)
        {
            var sizeOfStruct = GetDataStructureSizeForParseValidation();
            // When fewer bytes remain after startPosition than the validation size, this returns
            // without running the base validation at all.
            if (data.Length - startPosition < sizeOfStruct)
            {
                return;
            }

            base.ValidateBasicParseConditions(ref data, startPosition);
        }
    }
}
