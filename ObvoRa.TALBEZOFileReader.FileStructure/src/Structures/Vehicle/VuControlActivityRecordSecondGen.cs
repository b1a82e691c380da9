using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuControlActivityRecord is used to store Control activity data
  /// </summary>
  public class VuControlActivityRecordSecondGen : ElementaryStaticStruct<VuControlActivityRecordSecondGen.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// The member order follows the byte order added in CreateStructureMembers.
      /// </summary>
      ControlType,
      ControlTime,
      ControlCardNumber,
      DownloadPeriodBeginTime,
      DownloadPeriodEndTime
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list
      // rather than adding to earlier ones.
      Clear();

      // The control type comes first, then the control time. After the control card come the begin
      // and end of the downloaded period. The three TimeReal fields share a type and differ only
      // by position, so swapping any two of them would still parse but give the wrong times.
      Add(StructureContent.ControlType, new ControlType());
      Add(StructureContent.ControlTime, new TimeReal());
      // The control card is stored with its generation.
      Add(StructureContent.ControlCardNumber, new FullCardNumberAndGeneration());
      Add(StructureContent.DownloadPeriodBeginTime, new TimeReal());
      Add(StructureContent.DownloadPeriodEndTime, new TimeReal());
    }

    /// <summary>
    /// This field identifies the type of the Control 
    /// </summary>
    public ControlType ControlType
    {
      get
      {
        return (ControlType)base[StructureContent.ControlType];
      }
    }

    /// <summary>
    /// Control date and time
    /// </summary>
    public TimeReal ControlTime
    {
      get
      {
        return (TimeReal)base[StructureContent.ControlTime];
      }
    }

    /// <summary>
    /// This field defines the card and card generation number of the control person or entity.
    /// </summary>
    public FullCardNumberAndGeneration ControlCardNumber
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.ControlCardNumber];
      }
    }

    /// <summary>
    /// This field defines the data download period beginning time.
    /// </summary>
    public TimeReal DownloadPeriodBeginTime
    {
      get
      {
        return (TimeReal)base[StructureContent.DownloadPeriodBeginTime];
      }
    }

    /// <summary>
    /// This field defines the data download period end time.
    /// </summary>
    public TimeReal DownloadPeriodEndTime
    {
      get
      {
        return (TimeReal)base[StructureContent.DownloadPeriodEndTime];
      }
    }
  }
}
