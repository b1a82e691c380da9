using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuDownloadActivityData is used to store company lock-in, download and lock-out events.
  /// </summary>
  public class VuDownloadActivityDataSecondGen : ElementaryStaticStruct<VuDownloadActivityData.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      DownloadingTime,
      FullCardNumber,
      CompanyOrWorkshopName
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      Clear();
        
      // These members are keyed by VuDownloadActivityData.StructureContent, the same enum named in
      // the base type. The accessors below must use that enum too, or their lookups will not match
      // the added members.
      Add(VuDownloadActivityData.StructureContent.DownloadingTime, new TimeReal());
      // The field order is download time, then the card with its generation, then the company or
      // workshop name.
      Add(VuDownloadActivityData.StructureContent.FullCardNumber, new FullCardNumberAndGeneration());
      Add(VuDownloadActivityData.StructureContent.CompanyOrWorkshopName, new Name());
    }

    /// <summary>
    /// This field identifies the time of downloading.
    /// </summary>
    public TimeReal DownloadingTime
    {
      get
      {
        return (TimeReal)base[VuDownloadActivityData.StructureContent.DownloadingTime];
      }
    }

    /// <summary>
    /// This field defines the full card and card generation number n and the card replacement and renewal index of the company card.
    /// </summary>
    public FullCardNumberAndGeneration FullCardNumber
    {
      get
      {
        return (FullCardNumberAndGeneration)base[VuDownloadActivityData.StructureContent.FullCardNumber];
      }
    }

    /// <summary>
    /// This field is defined as of the Name datatype
    /// </summary>
    public Name CompanyOrWorkshopName
    {
      get
      {
        return (Name)base[VuDownloadActivityData.StructureContent.CompanyOrWorkshopName];
      }
    }
  }
}
