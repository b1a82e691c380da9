using Org.BouncyCastle.Crypto;

namespace ObvoRa.TALBEZOFileReader.Signature {
  /// <summary>
  /// What a decoded certificate gives the verifier: the public key of its holder.
  /// </summary>
  public class CertificateContent {
    public AsymmetricKeyParameter PublicKey { get; set; }
  }
}
