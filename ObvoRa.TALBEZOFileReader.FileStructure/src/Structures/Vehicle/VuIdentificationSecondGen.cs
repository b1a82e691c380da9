using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuIdentification is used to download VU identification data.
  /// </summary>
  public class VuIdentificationSecondGen : ElementaryStaticStruct<VuIdentificationSecondGen.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// The member order follows the byte order added in CreateStructureMembers.
      /// </summary>
      VuManufacturerName,
      VuManufacturerAddress,
      VuPartNumber,
      VuSerialNumber,
      VuSoftwareIdentification,
      VuManufacturingDate,
      VuApprovalNumber,
      VuGeneration,
      VuAbility
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list
      // rather than adding to earlier ones.
      Clear();

      // The fields are read in this order. The part number and the approval number are both
      // 16-character A5String values, so they can only be told apart by position.
      Add(StructureContent.VuManufacturerName, new Name());
      Add(StructureContent.VuManufacturerAddress, new Address());
      Add(StructureContent.VuPartNumber, new A5String(16));
      Add(StructureContent.VuSerialNumber, new ExtendedSerialNumber());
      Add(StructureContent.VuSoftwareIdentification, new VuSoftwareIdentification());
      // The manufacturing date is a TimeReal placed between the software identification and the
      // approval number.
      Add(StructureContent.VuManufacturingDate, new TimeReal());
      Add(StructureContent.VuApprovalNumber, new A5String(16));
      // The generation is one Integer8 and the ability is one byte, and these two close the
      // record.
      Add(StructureContent.VuGeneration, new Integer8());
      Add(StructureContent.VuAbility, new OctetString(1));
    }

    /// <summary>
    /// Full name of the VU manufacturer
    /// </summary>
    public Name VuManufacturerName
    {
      get
      {
        return (Name)base[StructureContent.VuManufacturerName];
      }
    }

    /// <summary>
    /// Address of the VU manufacturer
    /// </summary>
    public Address VuManufacturerAddress
    {
      get
      {
        return (Address)base[StructureContent.VuManufacturerAddress];
      }
    }

    /// <summary>
    /// VU part number
    /// </summary>
    public A5String VuPartNumber
    {
      get
      {
        return (A5String)base[StructureContent.VuPartNumber];
      }
    }

    /// <summary>
    /// VU serial number
    /// </summary>
    public ExtendedSerialNumber VuSerialNumber
    {
      get
      {
        return (ExtendedSerialNumber)base[StructureContent.VuSerialNumber];
      }
    }

    /// <summary>
    /// Software version installed in the VU
    /// </summary>
    public VuSoftwareIdentification VuSoftwareIdentification
    {
      get
      {
        return (VuSoftwareIdentification)base[StructureContent.VuSoftwareIdentification];
      }
    }

    /// <summary>
    /// VU manufacturing date
    /// </summary>
    public TimeReal VuManufacturingDate
    {
      get
      {
        return (TimeReal)base[StructureContent.VuManufacturingDate];
      }
    }

    /// <summary>
    /// European Commission approval number
    /// </summary>
    public A5String VuApprovalNumber
    {
      get
      {
        return (A5String)base[StructureContent.VuApprovalNumber];
      }
    }

    /// <summary>
    /// Generation of the VU: For this version of the specification it is generation 2. This allows to distinguish the data transfer messages to be used with both generations
    /// </summary>
    public Integer8 VuGeneration
    {
      get
      {
        return (Integer8)base[StructureContent.VuGeneration];
      }
    }

    /// <summary>
    /// VU ability according to table A.7.h of Appendix 1
    /// </summary>
    public OctetString VuAbility
    {
      get
      {
        return (OctetString)base[StructureContent.VuAbility];
      }
    }
  }
}
