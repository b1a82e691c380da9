/*
 * Carries the state and outcome of reading one file: its status, signature check, structure
 * warnings, extracted details, file record, error texts and progress counters.
 */
using ObvoRa.TALBEZOFileReader.Signature;
using System.Linq;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class ReadFilesInfo
    {
        public string File { get; set; }

        public ReadFileStatus Status { get; set; }

        /// <summary>
        /// Summary display is on unless a caller turns it off.
        /// </summary>
        public bool DisplaySummary { get; set; } = true;

        public CardSignatureVerifyReport VerifyReport { get; set; }

        public FileStructureWarnings FileWarnings { get; set; }

        public CardReportDetails CardDetails { get; set; }

        public CardFile FileInformation { get; set; }

        public string Error { get; set; }

        public string ErrorDetails { get; set; }

        public int FilesToReadCount { get; set; }

        public int FilesAlreadyReadCount { get; set; }

        /// <summary>
        /// Returns true on the first warning found. That can be invalid signed files or a
        /// certificate date mismatch, any structure warning, or card details with no active company
        /// lock, including a null lock list. Any part left null is skipped, so an instance with
        /// none of them set gives false.
        /// </summary>
        public bool IsWarning()
        {
            if (VerifyReport != null)
            {
                if (VerifyReport.InvalidSignatureElementaryFiles.Any() || VerifyReport.IsCertificateValidityDateMismatch)
                {
                    return true;
                }
            }

            if (FileWarnings != null && FileWarnings.Warnings.Any())
            {
                return true;
            }

            if (CardDetails != null)
            {
                if (CardDetails.CompanyLocks == null || !CardDetails.CompanyLocks.Any(x => x.IsActive))
                {
                    return true;
                }
            }

            return false;
        }

        public enum ReadFileStatus
        {
            Begin,
            InProgress,
            End,
            FileStructureError,
            CardStructureError,
            CertificateError,
            FileError,
            Terminated
        }
    }
}
