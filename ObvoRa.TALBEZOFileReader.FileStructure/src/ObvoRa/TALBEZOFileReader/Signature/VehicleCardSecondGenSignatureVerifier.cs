/*
 * Verifies the signed data blocks of a second-generation (first-version) vehicle card with the VU
 * public key decoded from its overview file. Initialize caches the certificate once it decodes to
 * a non-null value. VerifySignature then checks the overview, activities, technical data, events
 * and faults, and detailed speed files in that order, collecting one result per file in a single
 * report.
 */
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;

namespace ObvoRa.TALBEZOFileReader.Signature {
  public class VehicleCardSecondGenSignatureVerifier : CardSignatureVerifierBase {
    private readonly VehicleCard _vehicleCard;
    /// <summary>
    /// Null means no usable certificate. VerifySignature then returns a report with null
    /// CertificateContent and no file entries.
    /// </summary>
    private CertificateContent _certificate;
    private readonly int _licenseNumber;

    public VehicleCardSecondGenSignatureVerifier(VehicleCard vehicleCard, int licenseNumber) {
      _vehicleCard = vehicleCard;
      _licenseNumber = licenseNumber;
    }

    public override void Initialize() {
      if(_certificate == null) {
        _certificate = ExtractCardCertificate();
      }
    }

    public override CardSignatureVerifyReport VerifySignature() {
      Initialize();
      // The validity-date mismatch flag is always set to false here and is never computed.
      var result = new CardSignatureVerifyReport {
                                                   CertificateContent = _certificate,
                                                   IsCertificateValidityDateMismatch = false
                                                 };

      VerifySignature<FileStructure.Files.Vehicle.DataOverviewSecondGen, 
                      FileStructure.Structures.Vehicle.DataOverviewStructSecondGen>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataActivitiesSecondGen, 
                      FileStructure.Structures.Vehicle.DataActivitiesStructSecondGen>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataTechnicalDataSecondGen, 
                      FileStructure.Structures.Vehicle.DataTechnicalDataStructSecondGen>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataEventsAndFaultsSecondGen, 
                      FileStructure.Structures.Vehicle.DataEventsAndFaultsStructSecondGen>(result);
      VerifySignature<FileStructure.Files.Vehicle.DataDetailedSpeedSecondGen, 
                      FileStructure.Structures.Vehicle.DataDetailedSpeedStructSecondGen>(result);
      return result;
    }

    /// <summary>
    /// Lists every file on the card of type TFile. For example, two activities files give two
    /// entries, each true only if its first signature record validates against
    /// _certificate.PublicKey. A missing signature block or zero records yields false.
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
    /// Decodes the certificate from the first VuCertificate record of the DataOverviewSecondGen
    /// file. If that file is absent, the result is null. A decoding failure is swallowed only for
    /// licence number 1; otherwise it is rethrown.
    /// </summary>
    private CertificateContent ExtractCardCertificate() {
      try {
        var fileOverview = (FileStructure.Files.Vehicle.DataOverviewSecondGen) _vehicleCard[typeof(FileStructure.Files.Vehicle.DataOverviewSecondGen)];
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
