/*
 * Builds a signed view of a vehicle card. It verifies signatures on a clone, then removes from
 * that clone every elementary file reported with a bad signature and every file the original card
 * reports as corrupted. The untouched card, the filtered clone and the verification report are
 * returned together, so callers can use either the full or the trusted-content card.
 */
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.TALBEZOFileReader.Signature {
  public class VehicleCardSignatureValidator {
    private readonly int _licenseNumber;

    public VehicleCardSignatureValidator(int licenseNumber) {
      _licenseNumber = licenseNumber;
    }

    public VehicleCardSigned CreateVehicleCardSigned(VehicleCard vehicleCard) {
      var vehicleCardValidSignatureContetnOnly = vehicleCard.Clone<VehicleCard>();

      var verifierFactory = new VehicleCardSignatureVerifierFactory();
      var cardVerifier = verifierFactory.CreateVerifier(vehicleCardValidSignatureContetnOnly, _licenseNumber);
      var verifyingResult = cardVerifier.VerifySignature();

      foreach (var file in verifyingResult.InvalidSignatureElementaryFiles) {
        vehicleCardValidSignatureContetnOnly.Remove(file);
      }

      // Corrupted files are listed from the original card, not the clone, and are removed from the
      // clone after the signature failures.
      foreach (var corruptedElementaryFile in vehicleCard.GetAllCorrupted()) {
        vehicleCardValidSignatureContetnOnly.Remove(corruptedElementaryFile);
      }

      return new VehicleCardSigned {
                                     VehicleCardOryginal = vehicleCard,
                                     VehicleCardValidSignatureContetnOnly = vehicleCardValidSignatureContetnOnly,
                                     VerifyReport = verifyingResult
                                   };
    }
  }
}
