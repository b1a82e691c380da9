using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuCompanyLocksRecd is used for company activity downloading and for Company Locks retrieval.
  /// </summary>
  public class VuCompanyLocksRecordSecondGen : ElementaryStaticStruct<VuCompanyLocksRecordSecondGen.StructureContent, IElementaryData>
  {
    /// <summary>
    /// All members of the structure
    /// </summary>
    public enum StructureContent
    {
      /// <summary>
      /// The member order follows the field order added in CreateStructureMembers.
      /// </summary>
      LockInTime,
      LockOutTime,
      CompanyName,
      CompanyAddress,
      CompanyCardNumber
    }

    /// <summary>
    /// Create the structure members and set their sizes
    /// </summary>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list
      // rather than adding to earlier ones.
      Clear();
        

      // The fields are read in this order: lock-in time, lock-out time, company name, company
      // address, then card number. Reordering them misreads every field that follows.
      Add(StructureContent.LockInTime, new TimeReal());
      Add(StructureContent.LockOutTime, new TimeReal());
      Add(StructureContent.CompanyName, new Name());
      Add(StructureContent.CompanyAddress, new Address());
      // The company card is stored with its generation, as a FullCardNumberAndGeneration rather
      // than a plain CardNumber.
      Add(StructureContent.CompanyCardNumber, new FullCardNumberAndGeneration());
    }

    /// <summary>
    /// Start of Company actions
    /// </summary>
    public TimeReal LockInTime
    {
      get
      {
        return (TimeReal)base[StructureContent.LockInTime];
      }
    }

    /// <summary>
    /// End of Company activity
    /// </summary>
    public TimeReal LockOutTime
    {
      get
      {
        return (TimeReal)base[StructureContent.LockOutTime];
      }
    }

    /// <summary>
    /// Name of company performing the activity
    /// </summary>
    public Name CompanyName
    {
      get
      {
        return (Name)base[StructureContent.CompanyName];
      }
    }

    /// <summary>
    /// Company Address
    /// </summary>
    public Address CompanyAddress
    {
      get
      {
        return (Address)base[StructureContent.CompanyAddress];
      }
    }

    /// <summary>
    /// Company card number
    /// </summary>
    public FullCardNumberAndGeneration CompanyCardNumber
    {
      get
      {
        return (FullCardNumberAndGeneration)base[StructureContent.CompanyCardNumber];
      }
    }
  }
}
