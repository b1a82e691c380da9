using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuEventRecord is used to store events data
  /// </summary>
  public class VuEventRecordSecondGen : ElementaryStaticStruct<VuEventRecordSecondGen.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// The member order follows the byte order added in CreateStructureMembers.
      /// </summary>
      EventType,
      EventRecordPurpose,
      EventBeginTime,
      EventEndTime,
      CardNumberDriverSlotBegin,
      CardNumberCodriverSlotBegin,
      CardNumberDriverSlotEnd,
      CardNumberCodriverSlotEnd,
      SimilarEventsNumber,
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

      // The layout is the same as VuFaultRecordSecondGen, except that SimilarEventsNumber comes
      // after the four card numbers. Both layouts must keep their own order.
      Add(StructureContent.EventType, new EventFaultType());
      // The record purpose is one Integer8.
      Add(StructureContent.EventRecordPurpose, new Integer8());
      // The begin and end times are both TimeReal and are told apart only by their position.
      Add(StructureContent.EventBeginTime, new TimeReal());
      Add(StructureContent.EventEndTime, new TimeReal());
      // There are four card numbers, read in this order: driver at begin, codriver at begin,
      // driver at end, codriver at end. They all share one type, so a swap in this order would
      // parse without error but attribute the cards to the wrong slot or moment.
      Add(StructureContent.CardNumberDriverSlotBegin, new FullCardNumberAndGeneration());
      Add(StructureContent.CardNumberCodriverSlotBegin, new FullCardNumberAndGeneration());
      Add(StructureContent.CardNumberDriverSlotEnd, new FullCardNumberAndGeneration());
      Add(StructureContent.CardNumberCodriverSlotEnd, new FullCardNumberAndGeneration());
      // The similar-events count is one Integer8 between the card numbers and the
      // manufacturer-specific data.
      Add(StructureContent.SimilarEventsNumber, new Integer8());
      // The manufacturer-specific data is the last field of the record.
      Add(StructureContent.ManufacturerSpecificEventFaultData, new ManufacturerSpecificEventFaultData());
    }

    /// <summary>
    /// This field identifies the type of the event.
    /// </summary>
    public EventFaultType EventType
    {
      get
      {
        return (EventFaultType)base[StructureContent.EventType];
      }
    }

    /// <summary>
    /// This field provides an indication of the purpose of the event record 
    /// </summary>
    public Integer8 EventRecordPurpose
    {
      get
      {
        return (Integer8)base[StructureContent.EventRecordPurpose];
      }
    }

    /// <summary>
    /// Begin time of the event
    /// </summary>
    public TimeReal EventBeginTime
    {
      get
      {
        return (TimeReal)base[StructureContent.EventBeginTime];
      }
    }

    /// <summary>
    /// End time of event
    /// </summary>
    public TimeReal EventEndTime
    {
      get
      {
        return (TimeReal)base[StructureContent.EventEndTime];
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
    /// Card Number and Generation of the Codriver at the end of the event (first withdrawal after event / second end of event) 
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
    /// This field provides number of other similar periods (i.e. with same type and with begin time within 23:59 on the same date as the begin time of this period) where the event occurred.
    /// </summary>
    public Integer8 SimilarEventsNumber
    {
      get
      {
        return (Integer8)base[StructureContent.SimilarEventsNumber];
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
