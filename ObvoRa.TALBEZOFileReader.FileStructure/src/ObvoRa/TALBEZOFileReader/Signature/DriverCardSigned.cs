/*
 * Holds one verification result: the card as read, its filtered clone and the report.
 */
namespace ObvoRa.TALBEZOFileReader.Signature {
  public class DriverCardSigned {
    public DriverCard DriverCardOryginal { get; set; }
    public DriverCard DriverCardValidSignatureContetnOnly { get; set; }
    public CardSignatureVerifyReport VerifyReport { get; set; }
  }
}
