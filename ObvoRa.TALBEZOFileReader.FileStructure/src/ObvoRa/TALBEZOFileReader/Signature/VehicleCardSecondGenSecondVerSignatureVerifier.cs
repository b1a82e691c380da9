/*
 * Checks the signatures of a vehicle card's second-generation, second-version data blocks against
 * a single VU certificate. VerifySignature first loads the certificate through Initialize. It then
 * walks five file types in a fixed order, adding a pass or fail for each file to one shared
 * report. If no certificate can be obtained, no file entries are added at all.
 */
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;

namespace ObvoRa.TALBEZOFileReader.Signature {
  public class VehicleCardSecondGenSecondVerSignatureVerifier : CardSignatureVerifierBase {
    private readonly VehicleCard _vehicleCard;
    /// <summary>
    /// Stays null while the overview file is missing, or when a bad certificate is suppressed for
    /// licence number 1; in that case every later Initialize call tries the extraction again.
    /// </summary>
    private CertificateContent _certificate;
    private readonly int _licenseNumber;

    public VehicleCardSecondGenSecondVerSignatureVerifier(VehicleCard vehicleCard, int licenseNumber) {
      _vehicleCard = vehicleCard;
      _licenseNumber = licenseNumber;
    }

    public override void Initialize() {
      if(_certificate == null) {
        _certificate = ExtractCardCertificate();
      }
    }

    public override CardSignatureVerifyReport VerifySignature() {
      // Runs first so the report and the per-file checks below use the same certificate.
      Initialize();
      var result = new CardSignatureVerifyReport {
                                                   CertificateContent = _certificate,
                                                   IsCertificateValidityDateMismatch = false
                                                 };

      VerifySignature<FileStructure.Files.Vehicle.DataOverviewSecondGenSecondVer,
                      FileStructure.Structures.Vehicle.DataOverviewStructSecondGenSecondVer>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataActivitiesSecondGenSecondVer,
                      FileStructure.Structures.Vehicle.DataActivitiesStructSecondGenSecondVer>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataTechnicalDataSecondGenSecondVer,
                      FileStructure.Structures.Vehicle.DataTechnicalDataStructSecondGenSecondVer>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataEventsAndFaultsSecondGenSecondVer,
                      FileStructure.Structures.Vehicle.DataEventsAndFaultsStructSecondGen>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataDetailedSpeedSecondGen,
                      FileStructure.Structures.Vehicle.DataDetailedSpeedStructSecondGen>(result);
      return result;
    }

    /// <summary>
    /// Each file of type TFile gets one report entry. A file that fails the cast, has no signature
    /// block, or has zero signature records is reported as false rather than skipped. Only
    /// Records[0] is verified, against the certificate's public key.
    /// </summary>
    public void VerifySignature<TFile, TStruct>(CardSignatureVerifyReport verifyReport) where TFile : VuElementaryFile<TStruct> where TStruct : class, FileStructure.Interfaces.IElementaryStructWithSignature, FileStructure.Interfaces.IElementaryStruct, new() {
      if (_certificate == null) {
        return;
      }

      foreach (var file in _vehicleCard.GetAllByType(typeof(TFile))) {
        var result = false;
        var vuFile = file as TFile;
        if ((vuFile?.fileStructure?.Signature != null) && (vuFile?.fileStructure?.Signature.NoOfRecords > 0)) {
          var signature = vuFile.fileStructure.Signature.Records[0];
          result = ValidateSignatureSecondGen(signature.SignatureRawData, signature.OriginalRawData, _certificate.PublicKey);
        }
        verifyReport.AddToReport(file, result);
      }
    }

    /// <summary>
    /// Only Records[0] of the overview's certificate block is decoded, and a missing overview
    /// returns null. An IncorrectCertificateException turns into null only when _licenseNumber is
    /// 1. For any other value it reaches the caller of Initialize or VerifySignature.
    /// </summary>
    private CertificateContent ExtractCardCertificate() {
      try {
        var fileOverview = (FileStructure.Files.Vehicle.DataOverviewSecondGenSecondVer) _vehicleCard[typeof(FileStructure.Files.Vehicle.DataOverviewSecondGenSecondVer)];
        if (fileOverview == null) {
          return null;
        }

        var certificateContent = fileOverview.fileStructure.VuCertificate.Records[0].Certificate;
        return DecodeSecondGenCertificate(certificateContent.ToByteArray());
      } catch (Exceptions.IncorrectCertificateException) {
        if (_licenseNumber == 1) {
          return null;
        }

        throw;
      }
    }
  }
}
