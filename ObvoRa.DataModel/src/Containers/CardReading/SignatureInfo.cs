/*
 * Pairs a signature block's name with whether its signature checked out.
 */
namespace ObvoRa.DataModel.Containers.CardReading
{
    public class SignatureInfo
    {
        public string SignatureBlockName { get; set; }

        public bool SignatureCorrect { get; set; }
    }
}
