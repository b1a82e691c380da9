/*
 * Lets a parsed structure expose its attached signature block as a SignatureArray.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
    public interface IElementaryStructWithSignature
    {
        SignatureArray Signature { get; }
    }
}
