/*
 * Verifies the signatures of a vehicle card's data files against a certificate chain read from its
 * overview file. VerifySignature first runs Initialize, which extracts the certificate when none
 * is held yet. It then checks every activities file and, when present, the detailed speed, events
 * and faults, overview and technical data files, adding each outcome to a report that carries the
 * certificate. Each check compares a file's signature bytes with its original raw bytes using the
 * certificate's public key, through the base class's ValidateSignature. With no certificate, every
 * check reports true, so nothing is marked invalid.
 */
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.TALBEZOFileReader.Signature {
  public class VehicleCardSignatureVerifier : CardSignatureVerifierBase {
    private readonly VehicleCard _vehicleCard;
    /// <summary>
    /// Set lazily by Initialize; it stays null for second-generation cards, for cards without an
    /// overview file, and for a rejected certificate under license number 1.
    /// </summary>
    private CertificateContent _certificate;
    private readonly int _licenseNumber;

    public VehicleCardSignatureVerifier(VehicleCard vehicleCard, int licenseNumber) {
      _vehicleCard = vehicleCard;
      _licenseNumber = licenseNumber;
    }

    /// <summary>
    /// Extraction runs only while no certificate is held, so a null result means it is attempted
    /// again on the next call.
    /// </summary>
    public override void Initialize() {
      if(_certificate == null) {
        _certificate = ExtractCardCertificate();
      }
    }

    public override CardSignatureVerifyReport VerifySignature() {
      Initialize();
      var result = new CardSignatureVerifyReport {
                                                   CertificateContent = _certificate,
                                                   IsCertificateValidityDateMismatch = false
                                                 };

      foreach (var file in _vehicleCard.GetAllByType(typeof(DataActivities))) {
        var validSignature = VerifySignature((DataActivities) file);
        result.AddToReport(file, validSignature);
      }

      // The indexer is expected to yield null when the card has no file of that type; such files
      // are then left out of the report.
      var dataDetailedSpeed = (DataDetailedSpeed) _vehicleCard[typeof(DataDetailedSpeed)];
      if (dataDetailedSpeed != null) {
        var validSignature = VerifySignature(dataDetailedSpeed);
        result.AddToReport(dataDetailedSpeed, validSignature);
      }

      var dataEventsAndFaults = (DataEventsAndFaults) _vehicleCard[typeof(DataEventsAndFaults)];
      if (dataEventsAndFaults != null) {
        var validSignature = VerifySignature(dataEventsAndFaults);
        result.AddToReport(dataEventsAndFaults, validSignature);
      }

      var dataOverview = (DataOverview) _vehicleCard[typeof(DataOverview)];
      if (dataOverview != null) {
        var validSignature = VerifySignature(dataOverview);
        result.AddToReport(dataOverview, validSignature);
      }

      var dataTechnicalData = (DataTechnicalData) _vehicleCard[typeof(DataTechnicalData)];
      if (dataTechnicalData != null) {
        var validSignature = VerifySignature(dataTechnicalData);
        result.AddToReport(dataTechnicalData, validSignature);
      }

      return result;
    }

    /// <summary>
    /// Public overload: a missing certificate counts as valid, but a null file with a certificate
    /// present counts as invalid.
    /// </summary>
    public bool VerifySignature(DataActivities dataActivities) {
      if (_certificate == null) {
        return true;
      }

      if (dataActivities != null) {
        var signature = dataActivities.fileStructure.Signature;
        return ValidateSignature(signature.SignatureRawData, signature.OriginalRawData, _certificate.PublicKey);
      }

      return false;
    }

    /// <summary>
    /// Unlike the public overload, these private checks assume a non-null file; the callers above
    /// test for null first.
    /// </summary>
    private bool VerifySignature(DataDetailedSpeed dataDetailedSpeed) {
      if (_certificate == null) {
        return true;
      }

      var signature = dataDetailedSpeed.fileStructure.Signature;
      return ValidateSignature(signature.SignatureRawData, signature.OriginalRawData, _certificate.PublicKey);
    }

    private bool VerifySignature(DataEventsAndFaults dataEventsAndFaults) {
      if (_certificate == null) {
        return true;
      }

      var signature = dataEventsAndFaults.fileStructure.Signature;
      return ValidateSignature(signature.SignatureRawData, signature.OriginalRawData, _certificate.PublicKey);
    }

    private bool VerifySignature(DataOverview dataOverview) {
      if (_certificate == null) {
        return true;
      }

      var signature = dataOverview.fileStructure.Signature;
      return ValidateSignature(signature.SignatureRawData, signature.OriginalRawData, _certificate.PublicKey);
    }

    private bool VerifySignature(DataTechnicalData dataTechnicalData) {
      if (_certificate == null) {
        return true;
      }

      var signature = dataTechnicalData.fileStructure.Signature;
      return ValidateSignature(signature.SignatureRawData, signature.OriginalRawData, _certificate.PublicKey);
    }

    /// <summary>
    /// Returns null for second-generation cards and for cards without an overview. Otherwise the
    /// member state certificate is decoded with the European root key, and its public key then
    /// decodes the unit certificate, whose content is returned.
    /// </summary>
    private CertificateContent ExtractCardCertificate() {
      try {
        if((DataOverviewSecondGen)(_vehicleCard[typeof(DataOverviewSecondGen)]) != null) {
          return null;
        }

        var fileOverview = (DataOverview) _vehicleCard[typeof(DataOverview)];
        if (fileOverview == null) {
          return null;
        }

        var vuMasterCertSignature = fileOverview.fileStructure.MemberStateCertificate;
        var vuMasterCert = DecodeCertificate(vuMasterCertSignature.ToByteArray(), ConvertToRsaKey(_europeanPublicKey));

        var vuCertSignature = fileOverview.fileStructure.VuCertificate;
        return DecodeCertificate(vuCertSignature.ToByteArray(), vuMasterCert.PublicKey);
      } catch (Exceptions.IncorrectCertificateException) {
        if (_licenseNumber == 1) {
          return null;
        }

        throw;
      }
    }
  }
}
