/*
 * Static structure whose only member is a collection of second-generation event records, sized by
 * the requested structure size. Its size bounds are read once per type from a collection built
 * with size zero, so they never depend on an instance's contents.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures {
  public class CardEventDataSecondGen : ElementaryStaticStruct<CardEventDataSecondGen.StructureContent,
                                                               CardEventRecordsSecondGen> {
    public enum StructureContent {
      cardEventRecords
    }

    public override int MaxPossibleDataStructureSize => _maxPossibleDataStructureSize;

    public override int MinPossibleDataStructureSize => _minPossibleDataStructureSize;

    public override void CreateStructureMembers(int targetSizeOfStructure) {
      Clear();
      // The whole target size goes to the record collection because it is the structure's only
      // member.
      Add(StructureContent.cardEventRecords, new CardEventRecordsSecondGen(targetSizeOfStructure));
    }

    public CardEventRecordsSecondGen cardEventRecords => this[StructureContent.cardEventRecords];

    /// <summary>
    /// These static initialisers run before any instance exists and so cannot use the instance's
    /// own collection.
    /// </summary>
    private static readonly int _maxPossibleDataStructureSize =
      new CardEventRecordsSecondGen(0).MaxPossibleDataStructureSize;

    private static readonly int _minPossibleDataStructureSize =
      new CardEventRecordsSecondGen(0).MinPossibleDataStructureSize;
  }
}
