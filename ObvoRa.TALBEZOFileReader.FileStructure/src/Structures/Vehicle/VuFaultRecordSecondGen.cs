using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuFaultRecord is used to store faults data
  /// </summary>
  public class VuFaultRecordSecondGen : ElementaryStaticStruct<VuFaultRecordSecondGen.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// The member order follows the byte order added in CreateStructureMembers.
      /// </summary>
      FaultType,
      FaultRecordPurpose,
      FaultBeginTime,
      FaultEndTime,
      CardNumberDriverSlotBegin,
      CardNumberCodriverSlotBegin,
      CardNumberDriverSlotEnd,
      CardNumberCodriverSlotEnd,
      ManufacturerSpecificEventFaultData
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list
      // rather than adding to earlier ones.
      Clear();

      // This is the event record layout without a similar-events count. The manufacturer-specific
      // data follows directly after the fourth card number.
      Add(StructureContent.FaultType, new EventFaultType());
      // The fault purpose is one Integer8, followed by the begin and end times, which are told
      // apart only by their position.
      Add(StructureContent.FaultRecordPurpose, new Integer8());
      Add(StructureContent.FaultBeginTime, new TimeReal());
      Add(StructureContent.FaultEndTime, new TimeReal());
      // There are four card numbers, read in this order: driver at begin, codriver at begin,
      // driver at end, codriver at end. They all share one type, so a swap would still parse but
      // attribute the cards to the wrong slot or moment.
      Add(StructureContent.CardNumberDriverSlotBegin, new FullCardNumberAndGeneration());
      Add(StructureContent.CardNumberCodriverSlotBegin, new FullCardNumberAndGeneration());
      Add(StructureContent.CardNumberDriverSlotEnd, new FullCardNumberAndGeneration());
      Add(StructureContent.CardNumberCodriverSlotEnd, new FullCardNumberAndGeneration());
      Add(StructureContent.ManufacturerSpecificEventFaultData, new ManufacturerSpecificEventFaultData());
    }

    /// <summary>
    /// This field identifies the type of the fault.
    /// </summary>
    public EventFaultType FaultType
    {
      get
      {
        return (EventFaultType)base[StructureContent.FaultType];
      }
    }

    /// <summary>
    /// This field provides an indication of the purpose of the event record
    /// </summary>
    public Integer8 FaultRecordPurpose
    {
      get
      {
        return (Integer8)base[StructureContent.FaultRecordPurpose];
      }
    }

    /// <summary>
    /// Begin time of the fault
    /// </summary>
    public TimeReal FaultBeginTime
    {
      get
      {
        return (TimeReal)base[StructureContent.FaultBeginTime];
      }
    }

    /// <summary>
    /// End time of the fault
    /// </summary>
    public TimeReal FaultEndTime
    {
      get
      {
        return (TimeReal)base[StructureContent.FaultEndTime];
      }
    }

    /// <summary>
    /// Card Number and Generation of the Driver. During an event, this information is set irrespective of whether a detection of insertion was possible.
    /// </summary>
    public FullCardNumberAndGeneration CardNumberDriverSlotBegin
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.CardNumberDriverSlotBegin];
      }
    }

    /// <summary>
    /// Card Number and Generation of the Codriver. During an event, this information is set irrespective of whether a detection of insertion was possible.
    /// </summary>
    public FullCardNumberAndGeneration CardNumberCodriverSlotBegin
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.CardNumberCodriverSlotBegin];
      }
    }

    /// <summary>
    /// Card Number and Generation of the Driver at the end of the event (first withdrawal after event/second end of event)
    /// This only applies on accurately detected events, not for unfinished events (at the end of the download interval).
    /// </summary>
    public FullCardNumberAndGeneration CardNumberDriverSlotEnd
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.CardNumberDriverSlotEnd];
      }
    }

    /// <summary>
    /// Card Number and Generation of the Codriver at the end of the event (first withdrawal after event / second end of event).
    /// This only applies on accurately detected events, not for unfinished events (at the end of the download interval). 
    /// </summary>
    public FullCardNumberAndGeneration CardNumberCodriverSlotEnd
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.CardNumberCodriverSlotEnd];
      }
    }

    /// <summary>
    /// This field identifies the manufacturer specific data supplementing event code
    /// </summary>
    public ManufacturerSpecificEventFaultData ManufacturerSpecificEventFaultData
    {
      get
      {
        return (ManufacturerSpecificEventFaultData)base[StructureContent.ManufacturerSpecificEventFaultData];
      }
    }
  }
}
