/*
 * Dynamic structure made of a 16-bit pointer to the newest place record, followed by a list of
 * second-generation place records that fills the remaining bytes. The constructor builds only the
 * pointer. The list appears when CreateStructureMembers is called with a positive target size, and
 * that size is kept as the expected size.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures {
  public class CardPlaceDailyWorkPeriodSecondGen : ElementaryDynamicStruct<CardPlaceDailyWorkPeriodSecondGen.StructureContent,
                                                                           IElementaryData> {
    public CardPlaceDailyWorkPeriodSecondGen() : base(0) {
      CreateStructureMembers(0);
    }

    public enum StructureContent {
      placePointerNewestRecord,
      placeRecords
    }

    /// <summary>
    /// Adds the current static part to the bounds of a zero-size list; the instance's own list
    /// plays no part in either bound.
    /// </summary>
    public override int MaxPossibleDataStructureSize =>
      StaticPartDataStructureSize + new PlaceRecordSecondGenList(0).MaxPossibleDataStructureSize;

    public override int MinPossibleDataStructureSize =>
      StaticPartDataStructureSize + new PlaceRecordSecondGenList(0).MinPossibleDataStructureSize;

    public override void CreateStructureMembers(int targetSizeOfStructure) {
      Clear();
      Add(StructureContent.placePointerNewestRecord, new Integer16());
      if (targetSizeOfStructure > 0) {
        // The pointer is added first, so it is already counted here; if it takes 2 bytes, a target
        // of 100 leaves 98 for the list.
        var collectionSize = targetSizeOfStructure - StaticPartDataStructureSize;
        Add(StructureContent.placeRecords, new PlaceRecordSecondGenList(collectionSize));
      }

      // Stored even when zero, in which case the structure holds no record list.
      _expectedCollectionSizeInByte = targetSizeOfStructure;
    }

    public Integer16 placePointerNewestRecord => (Integer16) this[StructureContent.placePointerNewestRecord];

    public PlaceRecordSecondGenList placeRecords => (PlaceRecordSecondGenList) this[StructureContent.placeRecords];

    /// <summary>
    /// Sums every member except the place record list, so with only the pointer present the result
    /// is the pointer's size alone.
    /// </summary>
    protected int StaticPartDataStructureSize {
      get {
        var staticPartSize = 0;
        foreach (var item in this) {
          if (item.Value.GetType() != typeof(PlaceRecordSecondGenList)) {
            staticPartSize += item.Value.DataStructureSize;
          }
        }
        return staticPartSize;
      }
    }
  }
}
