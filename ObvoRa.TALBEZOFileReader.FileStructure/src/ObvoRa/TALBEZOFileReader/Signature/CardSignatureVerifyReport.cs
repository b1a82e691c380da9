/*
 * Collects per-file signature outcomes of one verification run: AddToReport appends a status for
 * each checked file and also keeps the failed files in a separate list, which
 * DriverCardSignatureValidator uses to strip them from its cloned card.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.Signature {
  /// <summary>
  /// Signature results of one file, block by block in the order they were checked.
  /// </summary>
  public class CardSignatureVerifyReport {
    public CertificateContent CertificateContent { get; set; }
    public bool IsCertificateValidityDateMismatch { get; set; }
    public List<SignatureBlockStatus> SignatureInfos { get; } = new List<SignatureBlockStatus>();
    public List<IElementaryFile> InvalidSignatureElementaryFiles { get; } = new List<IElementaryFile>();

    public void AddToReport(IElementaryFile file, bool signatureCorrect) {
      // ActivityDateFormatted is set only for DataActivities files; any other file type leaves it
      // null.
      SignatureInfos.Add(new SignatureBlockStatus {
                                                    SignatureBlockType = file.GetType(),
                                                    SignatureCorrect = signatureCorrect,
                                                    ActivityDateFormatted = (file as DataActivities)?.fileStructure.DateOfDayDownloaded.ToString("yyyy-MM-dd")
                                                  });
      if (!signatureCorrect) {
        InvalidSignatureElementaryFiles.Add(file);
      }
    }
  }
}
