using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuGNSSCDRecord is used to store a GNSS position of the vehicle together with the cards inserted at that time.
  /// </summary>
  public class VuGNSSCDRecord : ElementaryStruct<VuGNSSCDRecord.StructureContent, IElementaryData>
  {
    #region implemented abstract members of MultipleStructure

    /// <summary>
    /// The maximum possible data structure size
    /// </summary>
    public override int MaxPossibleDataStructureSize
    {
      // Maximum and minimum both return the current DataStructureSize, so this record is accepted
      // only at its own size.
      get
      {
        return DataStructureSize;
      }
    }

    /// <summary>
    /// The minimum possible data structure size
    /// </summary>
    public override int MinPossibleDataStructureSize
    {
      get
      {
        return DataStructureSize;
      }
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list
      // rather than adding to earlier ones.
      Clear();

      // The time stamp comes first, then the driver card and the codriver card, each with its
      // generation, then the place with odometer.
      Add(StructureContent.timeStamp, new TimeReal());
      // The driver and codriver slot cards share one type, so swapping these two lines would still
      // parse but exchange the two slots.
      Add(StructureContent.cardNumberAndGenDriverSlot, new FullCardNumberAndGeneration());
      Add(StructureContent.cardNumberAndGenCodriverSlot, new FullCardNumberAndGeneration());
      Add(StructureContent.gnssPlaceRecord, new GNSSPlaceRecordWithOdometer());
    }
    #endregion

    /// <summary>
    /// The StructureContent enum is used to define the members of this structure.
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// These lowercase names are used as they are by the accessors below.
      /// </summary>
      timeStamp,
      cardNumberAndGenDriverSlot,
      cardNumberAndGenCodriverSlot,
      gnssPlaceRecord
    }

    /// <summary>
    /// The time stamp is the most accurate time record currently available in order to offer the most trustable interpolation.
    /// </summary>
    public TimeReal timeStamp
    {
      get
      {
        return (TimeReal)base[StructureContent.timeStamp];
      }
    }

    /// <summary>
    /// Card Number and card generation current driver
    /// </summary>
    public FullCardNumberAndGeneration cardNumberAndGenDriverSlot
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.cardNumberAndGenDriverSlot];
      }
    }

    /// <summary>
    /// Card Number and card generation current codriver
    /// </summary>
    public FullCardNumberAndGeneration cardNumberAndGenCodriverSlot
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.cardNumberAndGenCodriverSlot];
      }
    }

    /// <summary>
    /// The place record of the GNSS information
    /// </summary>
    public GNSSPlaceRecordWithOdometer gnssPlaceRecord
    {
      get
      {
        return (GNSSPlaceRecordWithOdometer)base[StructureContent.gnssPlaceRecord];
      }
    }
  }
}
