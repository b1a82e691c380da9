/*
 * Converts imported-file records between the ImportedFile business object and ImportedFileEntity.
 * Enum-typed fields are stored as their int values and cast back on read. The optional
 * PreviousDownload interval is stored as a tick count. The log collection travels as a JSON string
 * that Json.NET produces and parses.
 */
using System;
using Newtonsoft.Json;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Import;

namespace ObvoRa.DataModel.Extensions
{
    public static class ImportedFileExtension
    {
        public static ImportedFileEntity ConvertToEntity(this ImportedFile importedFile)
        {
            // A null PreviousDownload is written as 0 ticks, so on reading it comes back as
            // TimeSpan.Zero rather than null. Logs is always built from ImportedFileLogs, and a
            // null collection serializes to the text "null".
            var entity = new ImportedFileEntity()
            {
                ImportedFileEntityId = importedFile.Id,
                FileName = importedFile.FileName,
                Source = (int)importedFile.Source,
                CertificateStatus = (int)importedFile.CertificateStatus,
                ReadStatus = (int)importedFile.ReadStatus,
                CardExpirationDate = importedFile.CardExpirationDate,
                CardValidFrom = importedFile.CardValidFrom,
                DownloadTime = importedFile.DownloadTime,
                FirstActivityTime = importedFile.FirstActivityTime,
                LastActivityTime = importedFile.LastActivityTime,
                PreviousDownload = importedFile.PreviousDownload?.Ticks ?? 0,
                Logs = JsonConvert.SerializeObject(importedFile.ImportedFileLogs),
                Status = (int)importedFile.Status,
                Driver = importedFile.Driver,
                Vehicle = importedFile.Vehicle,
                Format = importedFile.Format,
                ValidLines = importedFile.ValidLines,
                InvalidLines = importedFile.InvalidLines
            };

            return entity;
        }


        public static ImportedFile ConvertToBusinessObject(this ImportedFileEntity entity)
        {
            // Casting the stored ints back to Source, CertificateStatus, ReadStatus and
            // ProcessedStatus depends on the enum numeric values staying as they were when the row
            // was written. Logs is parsed only when it is non-empty, otherwise ImportedFileLogs is
            // null. The raw JSON text is also kept in Logs.
            return new ImportedFile()
            {
                Id = entity.ImportedFileEntityId,
                FileName = entity.FileName,
                Source = (Source)entity.Source,
                CertificateStatus = (CertificateStatus)entity.CertificateStatus,
                ReadStatus = (ReadStatus)entity.ReadStatus,
                CardExpirationDate = entity.CardExpirationDate,
                CardValidFrom = entity.CardValidFrom,
                DownloadTime = entity.DownloadTime,
                FirstActivityTime = entity.FirstActivityTime,
                LastActivityTime = entity.LastActivityTime,
                PreviousDownload = TimeSpan.FromTicks(entity.PreviousDownload),                 
                ImportedFileLogs = !string.IsNullOrEmpty(entity.Logs) ? JsonConvert.DeserializeObject<ImportedFileLogs>(entity.Logs) : null,
                Status = (ProcessedStatus)entity.Status,
                Driver = entity.Driver,
                Vehicle = entity.Vehicle,
                Format = entity.Format,
                ValidLines = entity.ValidLines,
                InvalidLines = entity.InvalidLines,
                Logs = entity.Logs
            };
        }
    }
}
