/*
 * Chooses a signature verifier by which overview file type a vehicle card holds.
 */
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.TALBEZOFileReader.Signature {
  public class VehicleCardSignatureVerifierFactory {
    public CardSignatureVerifierBase CreateVerifier(VehicleCard vehicleCard, int licenseNumber) {
      // The second-version overview is tested first, so a card holding both overview types gets
      // the second-version verifier. A card with neither falls back to
      // VehicleCardSignatureVerifier.
      if (((DataOverviewSecondGenSecondVer)(vehicleCard[typeof(DataOverviewSecondGenSecondVer)])) != null) {
        return new VehicleCardSecondGenSecondVerSignatureVerifier(vehicleCard, licenseNumber);
      }
      if(((DataOverviewSecondGen) (vehicleCard[typeof(DataOverviewSecondGen)])) != null) {
        return new VehicleCardSecondGenSignatureVerifier(vehicleCard, licenseNumber);
      }

      return new VehicleCardSignatureVerifier(vehicleCard, licenseNumber);
    }
  }
}
