using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
  /// <summary>
  /// The VuCertificateRecord is used to retrieve the vehicle unit certificate
  /// </summary>
  public class VuCertificateRecord : ElementaryStruct<VuCertificateRecord.StructureContent, IElementaryData>
  {
    #region implemented abstract members of MultipleStructure

    /// <summary>
    /// The maximum possible data structure size
    /// </summary>
    public override int MaxPossibleDataStructureSize
    {
      // Maximum and minimum both return the current DataStructureSize. The certificate length
      // therefore comes from the size set for this record, not from a fixed layout.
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
    /// <param name="targetSizeOfStructure">The target size of structure.</param>
    public override void CreateStructureMembers(int targetSizeOfStructure)
    {
      // Members are cleared first, so calling this method again starts from an empty member list.
      Clear();
      // The whole record is one raw block whose length is the target size passed in. A target size
      // of zero gives an empty certificate.
      Add(StructureContent.Certificate, new RawData(targetSizeOfStructure));
    }

    #endregion

    /// <summary>
    /// Defining the individual members in the data structure.
    /// </summary>
    public enum StructureContent
    {
      Certificate
    }

    /// <summary>
    /// This member contains the vehicle certificate.
    /// </summary>
    public RawData Certificate
    {
      get
      {
        return (RawData)base[StructureContent.Certificate];
      }
    }
  }
}
