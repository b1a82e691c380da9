/*
 * Builds a DriverCardSigned by verifying a clone of the driver card, then removing from that clone
 * each file whose signature failed and each file the original reports as corrupted, and returning
 * the clone together with the original card and the report.
 */
namespace ObvoRa.TALBEZOFileReader.Signature {
  public class DriverCardSignatureValidator {
    private readonly int _licenseNumber;

    public DriverCardSignatureValidator(int licenseNumber) {
      _licenseNumber = licenseNumber;
    }

    public DriverCardSigned CreateDriverCardSigned(DriverCard driverCard) {
      // Verification runs on the clone, so the files listed as invalid are the clone's own
      // elements and can be removed from it.
      var driverCardValidSignatureContetnOnly = driverCard.Clone<DriverCard>();

      var cardVerifier = new DriverCardSignatureVerifier(driverCardValidSignatureContetnOnly, _licenseNumber);
      var verifyingResult = cardVerifier.VerifySignature();

      foreach (var file in verifyingResult.InvalidSignatureElementaryFiles) {
        driverCardValidSignatureContetnOnly.Remove(file);
      }

      foreach (var corruptedElementaryFile in driverCard.GetAllCorrupted()) {
        driverCardValidSignatureContetnOnly.Remove(corruptedElementaryFile);
      }

      return new DriverCardSigned {
                                    DriverCardOryginal = driverCard,
                                    DriverCardValidSignatureContetnOnly = driverCardValidSignatureContetnOnly,
                                    VerifyReport = verifyingResult
                                  };
    }
  }
}
