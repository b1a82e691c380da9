namespace ObvoRa.DataModel.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    using DataAccess.Entities;

    using ObvoRa.DataModel.Containers.CardReading;
    using ObvoRa.DataModel.Containers.Driver;

    /// <summary>
    /// Provides extension on <see cref="CardFile"/> objects.
    /// </summary>
    public static class CardFileExtension
    {
        /// <summary>
        /// Converts a <see cref="CardFile"/> to a database entity.
        /// </summary>
        /// <param name="cardFile">Object to be converted.</param>
        /// <returns>Converted <see cref="CardFileEntity"/> object.</returns>
        public static CardFileEntity ConvertToEntity(this CardFile cardFile)
        {
            // Only plain fields are copied; the related driver or vehicle is not part of the
            // entity.
            int cardFileId = cardFile.CardFileId;
            return new CardFileEntity
                       {
                           CardFileEntityId = cardFileId,
                           Name = cardFile.Name,
                           Directory = cardFile.Directory,
                           ContentCrc32 = cardFile.ContentCrc32,
                           CreationTime = cardFile.CreationTime,
                           LastAccessTime = cardFile.LastAccessTime,
                           LastWriteTime = cardFile.LastWriteTime,
                           Length = cardFile.Length,
                           Source = cardFile.FileSource.ConvertToEntityFileSource(),
                           DownloadTime = cardFile.DownloadTime,
                           PreviousDownloadTime = cardFile.PreviousDownloadTime,
                           FirstActivityTime = cardFile.FirstActivityTime,
                           LastActivityTime = cardFile.LastActivityTime,
                           Days = cardFile.Days
                       };
        }

        /// <summary>
        /// Converts a <see cref="CardFile.Source"/> to a database entity.
        /// </summary>
        /// <param name="source">Object to be converted.</param>
        /// <returns>Converted Database entity object.</returns>
        public static int ConvertToEntityFileSource(this CardFile.Source source)
        {
            // The enum is stored by its number, so changing enum member values would break rows
            // already stored.
            return (int)source;
        }

        /// <summary>
        /// Converts a database entity Source to a <see cref="CardFile.Source" />.
        /// </summary>
        /// <param name="entitySourceType">Database entity source type.</param>
        /// <returns>Converted to <see cref="CardFile.Source" /> type.</returns>
        public static CardFile.Source ConvertToSourceType(int entitySourceType)
        {
            // Any int is cast without a check; a number with no matching enum member still gives a
            // value.
            return ((CardFile.Source)entitySourceType);
        }

        /// <summary>
        /// Converts a database entity <see cref="CardFileEntity"/> to a BusinessObject.
        /// </summary>
        /// <typeparam name="T">Should inherit from <see cref="CardFile"/></typeparam>
        /// <param name="cardFileEntity">Object to be converted.</param>
        /// <returns>Converted <see cref="CardFile"/> object.</returns>
        public static T ConvertToBusinessObject<T>(this CardFileEntity cardFileEntity)
            where T : CardFile, new()
        {
            // The new() constraint lets one mapping fill both driver and vehicle card file types;
            // the related objects are set later by the caller.
            return new T
            {
                CardFileId = cardFileEntity.CardFileEntityId,
                Name = cardFileEntity.Name,
                Directory = cardFileEntity.Directory,
                ContentCrc32 = cardFileEntity.ContentCrc32,
                CreationTime = cardFileEntity.CreationTime,
                LastAccessTime = cardFileEntity.LastAccessTime,
                LastWriteTime = cardFileEntity.LastWriteTime,
                Length = cardFileEntity.Length,
                FileSource = ConvertToSourceType(cardFileEntity.Source),
                DownloadTime = cardFileEntity.DownloadTime,
                PreviousDownloadTime = cardFileEntity.PreviousDownloadTime,
                FirstActivityTime = cardFileEntity.FirstActivityTime,
                LastActivityTime = cardFileEntity.LastActivityTime,
                Days = cardFileEntity.Days
            };
        }

        /// <summary>
        /// Converts a Dto <see cref="CardFileLightDto"/> to a BusinessObject <see cref="DriverCardFile"/>.
        /// </summary>
        /// <param name="cardFileEntity">Object to be converted.</param>
        /// <returns>Converted <see cref="CardFile"/> object.</returns>
        public static DriverCardFile ConvertToBusinessObject(this CardFileLightDto cardFileEntity)
        {
            // The DTO already holds the driver card number and nation code, so no driver card
            // entity has to be loaded.
            var convertedDriverCardFile = new DriverCardFile()
                                              {
                                                  CardFileId = cardFileEntity.CardFileId,
                                                  Name = cardFileEntity.Name,
                                                  Directory = cardFileEntity.Directory,
                                                  ContentCrc32 = cardFileEntity.ContentCrc32,
                                                  CreationTime = cardFileEntity.CreationTime,
                                                  LastAccessTime = cardFileEntity.LastAccessTime,
                                                  LastWriteTime = cardFileEntity.LastWriteTime,
                                                  Length = cardFileEntity.Length,
                                                  FileSource = ConvertToSourceType(cardFileEntity.FileSource),
                                                  DownloadTime = cardFileEntity.DownloadTime,
                                                  PreviousDownloadTime = cardFileEntity.PreviousDownloadTime,
                                                  FirstActivityTime = cardFileEntity.FirstActivityTime,
                                                  LastActivityTime = cardFileEntity.LastActivityTime,
                                                  Days = cardFileEntity.Days
                                              };

            // The related driver is set after the plain fields so the number and id are stored as
            // one pair.
            convertedDriverCardFile.SetRelatedDriver(
                new DriverCardNumber(cardFileEntity.DriverCardNumber, cardFileEntity.CardIssuingNationCode),
                cardFileEntity.DriverCardId);

            return convertedDriverCardFile;
        }

        /// <summary>
        /// Converts a database entity <see cref="CardFileEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="cardFileEntity">Object to be converted.</param>
        /// <returns>Converted <see cref="VehicleCardFile"/> object.</returns>
        public static VehicleCardFile ConvertToBusinessObject(this CardFileToVehicleIdentificationEntity cardFileEntity)
        {
            // The card file fields are copied by the generic mapping and only the vehicle link is
            // added here.
            var convertedDriverCard = cardFileEntity.CardFile.ConvertToBusinessObject<VehicleCardFile>();

            // The registration number and vehicle id come from the link entity, so its
            // VehicleIdentification must be loaded.
            convertedDriverCard.SetRelatedVehicleIdentification(
                cardFileEntity.VehicleIdentification.GetVehicleRegistrationNumber(),
                cardFileEntity.VehicleIdentificationEntityId);

            return convertedDriverCard;
        }

        /// <summary>
        /// Converts a database entity <see cref="CardFileEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="cardFileEntities">Objects to be converted.</param>
        /// <returns>Converted <see cref="CardFile"/> objects.</returns>
        public static List<DriverCardFile> ConvertToBusinessObject(this List<CardFileLightDto> cardFileEntities)
        {
            // The order of the input list is kept.
            return cardFileEntities.Select(i => i.ConvertToBusinessObject()).ToList();
        }

        /// <summary>
        /// Converts a database entity <see cref="CardFileEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="cardFileEntities">Objects to be converted.</param>
        /// <returns>Converted <see cref="VehicleCardFile"/> objects.</returns>
        public static List<VehicleCardFile> ConvertToBusinessObject(this List<CardFileToVehicleIdentificationEntity> cardFileEntities)
        {
            // Each link entity needs both CardFile and VehicleIdentification loaded.
            return cardFileEntities.Select(i => i.ConvertToBusinessObject()).ToList();
        }
    }
}
