/*
 * Describes one imported file: its source, card validity, activity time range, line counts, logs
 * and the outcome of matching its drivers and vehicles. ActualizeStatus derives Status from the
 * six lists in ImportedFileLogs, so it has to run after those lists are filled.
 */
using System;

namespace ObvoRa.DataModel.Containers.Import
{
    public class ImportedFile
    {
        /// <summary>
        /// Starts with empty logs and Status None, so ActualizeStatus can run on a fresh object.
        /// </summary>
        public ImportedFile()
        {
            ImportedFileLogs = new ImportedFileLogs();
            Status = ProcessedStatus.None;
        }

        public int Id { get; set; }
        public string FileName { get; set; }
        public string SpeedInfo { get; set; }
        public Source Source { get; set; }
        public CertificateStatus CertificateStatus { get; set; }
        public ReadStatus ReadStatus { get; set; }
        public DateTime? CardValidFrom { get; set; }
        public DateTime? CardExpirationDate { get; set; }
        public DateTime? FirstActivityTime { get; set; }
        public DateTime? LastActivityTime { get; set; }
        public DateTime? DownloadTime { get; set; }
        public TimeSpan? PreviousDownload { get; set; }
        public ImportedFileLogs ImportedFileLogs { get; set; }
        public ProcessedStatus Status { get; set; }
        public FileType FileType { get; set; }
        public string Format { get; set; }
        public string Driver { get; set; }
        public string Vehicle { get; set; }
        public int ValidLines { get; set; }
        public int InvalidLines { get; set; }
        public string Logs { get; set; }
        public string Error { get; set; }
        public int GroupId { get; set; }

        /// <summary>
        /// All needs at least one existing match and nothing new or ignored, and Some needs an
        /// existing match plus anything new or ignored. With no existing match the result is None.
        /// Example: 2 existing drivers and 1 new vehicle give Some, and 0 existing with 3 new give
        /// None. A null ImportedFileLogs leaves Status unchanged.
        /// </summary>
        public void ActualizeStatus()
        {
            if (ImportedFileLogs == null) return;

            var existingAt = ImportedFileLogs.ExistingDrivers.Count + ImportedFileLogs.ExistingVehicles.Count;
            var newAt = ImportedFileLogs.NewDrivers.Count + ImportedFileLogs.NewVehicles.Count;
            var ignoredAt = ImportedFileLogs.IgnoredDrivers.Count + ImportedFileLogs.IgnoredVehicles.Count;
            Status = existingAt > 0 && newAt == 0 && ignoredAt == 0
                ? ProcessedStatus.All
                : existingAt > 0 && (newAt > 0 || ignoredAt > 0)
                    ? ProcessedStatus.Some
                    : ProcessedStatus.None;
        }
    }
}
