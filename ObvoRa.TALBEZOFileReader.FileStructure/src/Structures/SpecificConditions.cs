/*
 * Models a condition store made of a 16-bit pointer to the newest record followed by a list of
 * condition records. The list's size comes from the total size the structure is asked to fill. The
 * default constructor builds only the pointer. A later CreateStructureMembers call with a positive
 * size adds the list, sized to what remains after the fixed part.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using System;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// KBCONDITIONS
    /// </summary>
    public class SpecificConditions : ElementaryDynamicStruct<SpecificConditions.StructureContent, IElementaryData>
    {
        public SpecificConditions() : base(0) // 0 for default construction
        {
            CreateStructureMembers(0);
        }

        /// <summary>
        /// A fresh empty list is created only to query its size bounds, so these bounds do not
        /// depend on the list currently held.
        /// </summary>
        public override int MaxPossibleDataStructureSize => StaticPartDataStructureSize + new SpecificConditionRecordSecondGenList(0).MaxPossibleDataStructureSize;
        public override int MinPossibleDataStructureSize => StaticPartDataStructureSize + new SpecificConditionRecordSecondGenList(0).MinPossibleDataStructureSize;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.conditionPointerNewestRecord, new Integer16());
            // A size of zero or less, as passed by the constructor, leaves the list out entirely.
            if (targetSizeOfStructure > 0)
            {
                // The list is not yet added at this point, so the static part covers only the
                // pointer. With a target of 50 and a 2-byte static part, the list is built for 48
                // bytes.
                int wantedSize = targetSizeOfStructure - StaticPartDataStructureSize;
                Add(StructureContent.specificConditionRecords, new SpecificConditionRecordSecondGenList(wantedSize));
            }
            _expectedCollectionSizeInByte = targetSizeOfStructure;
        }

        public enum StructureContent
        {
            conditionPointerNewestRecord,
            specificConditionRecords
        }

        public Integer16 conditionPointerNewestRecord => (Integer16)this[StructureContent.conditionPointerNewestRecord];
        public SpecificConditionRecordSecondGenList specificConditionRecords => (SpecificConditionRecordSecondGenList)this[StructureContent.specificConditionRecords];

        protected int StaticPartDataStructureSize
        {
            get
            {
                int dataStructureSize = 0;
                foreach (var item in this)
                {
                    Type tItem = item.Value.GetType();
                    // Only exact list instances are skipped; every other member adds its size.
                    if (tItem != typeof(SpecificConditionRecordSecondGenList))
                        dataStructureSize += item.Value.DataStructureSize;
                }
                return dataStructureSize;
            }
        }
    }
}
