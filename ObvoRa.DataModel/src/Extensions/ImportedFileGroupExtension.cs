/*
 * Converts import batch groups between ImportedFileGroup and ImportedFileGroupEntity, storing
 * Status, Source and FileType as int enum values.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Import;

namespace ObvoRa.DataModel.Extensions
{
    public static class ImportedFileGroupExtension
    {
        public static ImportedFileGroupEntity ConvertToEntity(this ImportedFileGroup importedFileGroup)
        {
            // Created is not copied into the entity, so this method never writes a Created value
            // from the business object.
            var entity = new ImportedFileGroupEntity()
            {
                ImportedFileGroupEntityId = importedFileGroup.Id,
                FilesCount = importedFileGroup.FilesCount,
                IsProcessing = importedFileGroup.IsProcessing,
                UserId = importedFileGroup.UserId,
                Status = (int)importedFileGroup.Status,
                Source = (int)importedFileGroup.Source,
                FileType = (int)importedFileGroup.FileType,
                Options = importedFileGroup.Options,
                Step = importedFileGroup.Step,
            }; 

            return entity;
        }

        public static ImportedFileGroup ConvertToBusinessObject(this ImportedFileGroupEntity entity)
        {
            // A null Created becomes DateTime.MinValue, so callers always get a value and must
            // read MinValue as unknown. The int columns are cast back to the enums without range
            // checks, so a stored number with no matching member yields an unnamed enum value.
            var business = new ImportedFileGroup()
            {
                Id = entity.ImportedFileGroupEntityId,
                FilesCount = entity.FilesCount,
                IsProcessing = entity.IsProcessing,
                UserId = entity.UserId,
                Created = entity.Created == null ? System.DateTime.MinValue : entity.Created.Value,
                Status = (ProcessedStatus) entity.Status,
                Source = (ImportedFileGroupSource) entity.Source,
                FileType = (FileType) entity.FileType,
                Options = entity.Options,
                Step = entity.Step,
            };
            return business;
        }
    }

}
