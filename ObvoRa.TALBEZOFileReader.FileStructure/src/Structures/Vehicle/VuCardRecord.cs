using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuCardRecord is used to download security data from all cards definitively inserted in the VU.
  /// </summary>
  public class VuCardRecord : ElementaryStaticStruct<VuCardRecord.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// The order of these members matches the order in which CreateStructureMembers adds them,
      /// and each accessor looks its field up by this name.
      /// </summary>
      CardExtendedSerialNumber,
      CardPersonalizerId,
      TypeOfTachographCardId,
      CardStructureVersion,
      CardNumber,
      Garbage
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list
      // rather than adding to earlier ones.
      Clear();
        
      // Fields are added in the order their bytes appear in the record. Moving an Add shifts every
      // later field onto the wrong bytes.
      Add(StructureContent.CardExtendedSerialNumber, new ExtendedSerialNumber());
      // The personalizer id is a single byte and the structure version is two bytes.
      Add(StructureContent.CardPersonalizerId, new OctetString(1));
      Add(StructureContent.TypeOfTachographCardId, new EquipmentType());
      Add(StructureContent.CardStructureVersion, new OctetString(2));
      Add(StructureContent.CardNumber, new CardNumber());
      // The last 17 bytes are kept as raw data with no typed meaning, so the record's total size
      // still covers them.
      Add(StructureContent.Garbage, new RawData(17));
    }

    /// <summary>
    /// Extended serial number of the card
    /// </summary>
    public ExtendedSerialNumber CardExtendedSerialNumber
    {
      get
      {
        return (ExtendedSerialNumber)base[StructureContent.CardExtendedSerialNumber];
      }
    }

    /// <summary>
    /// This field provides identification of the card issuer via the code of the Member State.
    /// </summary>
    public OctetString CardPersonalizerId
    {
      get
      {
        return (OctetString)base[StructureContent.CardPersonalizerId];
      }
    }

    /// <summary>
    /// Provides the Tachograph card equipment type identifier.
    /// </summary>
    public EquipmentType TypeOfTachographCardId
    {
      get
      {
        return (EquipmentType)base[StructureContent.TypeOfTachographCardId];
      }
    }

    /// <summary>
    /// Provides the information of versions of card data structures.
    /// </summary>
    public OctetString CardStructureVersion
    {
      get
      {
        return (OctetString)base[StructureContent.CardStructureVersion];
      }
    }

    /// <summary>
    /// Card number of the card
    /// </summary>
    public CardNumber CardNumber
    {
      get
      {
        return (CardNumber)base[StructureContent.CardNumber];
      }
    }
  }
}
