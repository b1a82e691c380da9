/*
 * Models a variable-length block of vehicles used: an Integer16 pointer member followed by a list
 * of card vehicle records sized to fill the rest of the target size. Constructed with size 0 it
 * holds only the pointer, and a positive size passed to CreateStructureMembers adds the list. Size
 * bounds are the static part, every member except the list, plus the empty list's own bounds.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardVehiclesUsed : ElementaryDynamicStruct<CardVehiclesUsed.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            vehiclePointerNewestRecord,
            cardVehicleRecords,
        }

        public CardVehiclesUsed() : base(0)
        {
            // Size 0 leaves the list out, so the pointer is the only member until a positive size
            // is given.
            CreateStructureMembers(0);
        }

        public override int MaxPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize + new CardVehicleRecordList(0).MaxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize + new CardVehicleRecordList(0).MinPossibleDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.vehiclePointerNewestRecord, new Integer16());
            if (targetSizeOfStructure > 0)
            {
                // Only the pointer exists here, so the list receives the target minus the
                // pointer's size; if the pointer reported 2 bytes, a target of 100 would give the
                // list 98.
                var collectionSize = targetSizeOfStructure - StaticPartDataStructureSize;
                Add(StructureContent.cardVehicleRecords, new CardVehicleRecordList(collectionSize));
            }
            // The full target is stored, pointer included.
            _expectedCollectionSizeInByte = targetSizeOfStructure;
        }

        #region Properties

        public Integer16 vehiclePointerNewestRecord
        {
            get { return (Integer16) this[StructureContent.vehiclePointerNewestRecord]; }
        }

        public CardVehicleRecordList cardVehicleRecords
        {
            get { return (CardVehicleRecordList) this[StructureContent.cardVehicleRecords]; }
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
                    if (structureMember.Value.GetType() != typeof (CardVehicleRecordList))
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
