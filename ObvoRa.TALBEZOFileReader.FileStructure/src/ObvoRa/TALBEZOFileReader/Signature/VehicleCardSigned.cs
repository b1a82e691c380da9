/*
 * Bundles the card as read, its copy keeping only files that passed checks, and the verification
 * report.
 */
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.TALBEZOFileReader.Signature {
  public class VehicleCardSigned {
    public VehicleCard VehicleCardOryginal { get; set; }
    public VehicleCard VehicleCardValidSignatureContetnOnly { get; set; }
    public CardSignatureVerifyReport VerifyReport { get; set; }
  }
}
