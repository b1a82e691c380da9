/*
 * Internal contract for checking card signatures: an Initialize step and a VerifySignature call
 * whose outcome comes back as a CardSignatureVerifyReport.
 */
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.X509;
using ObvoRa.TALBEZOFileReader.Cards;
using Org.BouncyCastle.Crypto;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.Signature
{
    internal interface ICardSignatureVerifier
    {
        void Initialize();
        CardSignatureVerifyReport VerifySignature();
    }
}
