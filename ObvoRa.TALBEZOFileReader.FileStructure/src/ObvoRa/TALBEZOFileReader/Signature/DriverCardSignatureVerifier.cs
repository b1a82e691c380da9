/*
 * Verifies a driver card's signed files against certificates carried by the card itself.
 * Initialize extracts the first and second generation card keys; VerifySignature then checks each
 * ElementSignature with the RSA key and each ElementSignatureSecondGen with the ECDSA key,
 * skipping a generation whose key is null. When a certificate fails to decode, license number 1
 * turns the failure into a null key, while any other number lets IncorrectCertificateException
 * escape.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Enums;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;

namespace ObvoRa.TALBEZOFileReader.Signature {
  /// <summary>
  /// Checks the signed files of a driver card download: first generation ones with the card
  /// certificate (C100) recovered through the CA certificate (C108) and the European key, second
  /// generation ones with the card sign certificate (C101) checked against the CA certificate of
  /// the same section.
  /// </summary>
  public class DriverCardSignatureVerifier : CardSignatureVerifierBase {
    private readonly DriverCard _driverCard;
    private CertificateContent _certificate;
    private CertificateContent _certificateSecondGen;
    private readonly int _licenseNumber;

    public DriverCardSignatureVerifier(DriverCard driverCard, int licenseNumber) {
      _driverCard = driverCard;
      _licenseNumber = licenseNumber;
    }

    public override void Initialize() {
      // Extraction runs only while both keys are null, so if both came back null a later call
      // extracts again.
      if (_certificate == null && _certificateSecondGen == null) {
        _certificate = ExtractCardCertificate();
        _certificateSecondGen = ExtractCardCertificateSecondGen();
      }
    }

    public override CardSignatureVerifyReport VerifySignature() {
      Initialize();
      var result = new CardSignatureVerifyReport {
                                                   CertificateContent = _certificate ?? _certificateSecondGen,
                                                   IsCertificateValidityDateMismatch = false
                                                 };

      if (_certificate != null) {
        foreach (ElementSignature signature in _driverCard.GetAllByType(typeof(ElementSignature))) {
          result.AddToReport(signature.FileSigned, ValidateSignature(signature.SignatureRawData, signature.SignedFileRawData, _certificate.PublicKey));
        }
      }

      if (_certificateSecondGen != null) {
        foreach (ElementSignatureSecondGen signature in _driverCard.GetAllByType(typeof(ElementSignatureSecondGen))) {
          result.AddToReport(signature.FileSigned, ValidateSignatureSecondGen(signature.SignatureRawData, signature.SignedFileRawData, _certificateSecondGen.PublicKey));
        }
      }

      return result;
    }

    private CertificateContent ExtractCardCertificate() {
      try {
        var caCertificate = (EncodedCACertificate) _driverCard[typeof(EncodedCACertificate)];
        var cardCertificate = (EncodedCardCertificate) _driverCard[typeof(EncodedCardCertificate)];
        // A missing certificate means no first generation check rather than an error.
        if (caCertificate == null || cardCertificate == null) {
          return null;
        }

        // The European root key recovers the member state key from C108, which in turn recovers
        // the card key from C100; a missing root key file makes ConvertToRsaKey throw
        // IncorrectCertificateException here.
        var memberStateCertificate = DecodeCertificate(caCertificate.fileStructure.rawData.ToByteArray(), ConvertToRsaKey(_europeanPublicKey));
        return DecodeCertificate(cardCertificate.fileStructure.rawData.ToByteArray(), memberStateCertificate.PublicKey);
      } catch (Exceptions.IncorrectCertificateException) {
        if (_licenseNumber == 1) {
          return null;
        }

        throw;
      }
    }

    private CertificateContent ExtractCardCertificateSecondGen() {
      try {
        var cardCertificate = (CardSignCertificate_SecondGen) _driverCard[typeof(CardSignCertificate_SecondGen)];
        if (cardCertificate == null) {
          return null;
        }

        // No second generation class reads C108, so the CA certificate comes as raw data.
        RawDataFile caCertificate = null;
        foreach (RawDataFile file in _driverCard.GetAllByType(typeof(RawDataFile))) {
          // Matches file ID 0xC108 with type 2; if several match, the last one in card order wins.
          if (file.fileStructureOverhead.FileID == unchecked((short) 0xC108) && file.fileStructureOverhead.FileType == (int) GenType.SecondGeneration) {
            caCertificate = file;
          }
        }
        if (caCertificate == null) {
          // Unlike a missing card certificate, a missing CA certificate counts as a certificate
          // error.
          throw new Exceptions.IncorrectCertificateException();
        }

        // The CA certificate is decoded without an authority key, so its own signature is not
        // checked; only the card certificate is checked against it.
        var memberStateCertificate = DecodeSecondGenCertificate(caCertificate.fileStructure.rawData.ToByteArray());
        return DecodeSecondGenCertificate(cardCertificate.fileStructure.rawData.ToByteArray(), memberStateCertificate.PublicKey);
      } catch (Exceptions.IncorrectCertificateException) {
        if (_licenseNumber == 1) {
          return null;
        }

        throw;
      }
    }
  }
}
