/*
 * Models a variable-length block made of an Integer8 pointer member followed by a list of place
 * records whose byte size is whatever remains of the target size. The constructor builds only the
 * pointer, and a later CreateStructureMembers call with a positive size adds the list. Size bounds
 * and the list's size both derive from the static part, the sum of every member except the list.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardPlaceDailyWorkPeriod :
        ElementaryDynamicStruct<CardPlaceDailyWorkPeriod.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            placePointerNewestRecord,
            placeRecords,
        }

        public CardPlaceDailyWorkPeriod() : base(0)
        {
            // Starting at size 0 creates the pointer but no list.
            CreateStructureMembers(0);
        }

        public override int MaxPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize + new PlaceRecordList(0).MaxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize + new PlaceRecordList(0).MinPossibleDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.placePointerNewestRecord, new Integer8());
            if (targetSizeOfStructure > 0)
            {
                // Only the pointer is present here, so the static part is its size alone; if it
                // reported 1 byte, a target of 101 would leave 100 bytes for the list.
                var collectionSize = targetSizeOfStructure - StaticPartDataStructureSize;
                Add(StructureContent.placeRecords, new PlaceRecordList(collectionSize));
            }
            // Stores the full target, pointer included, not only the list's share.
            _expectedCollectionSizeInByte = targetSizeOfStructure;
        }

        #region Properties

        public Integer8 placePointerNewestRecord
        {
            get { return (Integer8) this[StructureContent.placePointerNewestRecord]; }
        }

        public PlaceRecordList placeRecords
        {
            get { return (PlaceRecordList) this[StructureContent.placeRecords]; }
        }

        #endregion

        #region Internal Methods

        protected int StaticPartDataStructureSize
        {
            get
            {
                var dataStructureSize = 0;

                foreach (var structureMember in this)
                {
                    // An exact type comparison: only members whose runtime type is PlaceRecordList
                    // are skipped.
                    if (structureMember.Value.GetType() != typeof (PlaceRecordList))
                    {
                        dataStructureSize += structureMember.Value.DataStructureSize;
                    }
                }

                return dataStructureSize;
            }
        }

        #endregion
    }
}
