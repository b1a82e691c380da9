/*
 * Maps a driver card and its download history between the business object and the stored entity.
 * Download history is carried as plain DateTime values on the business side and as child entities
 * on the stored side. Two private overloads of GetCardDownloadDate translate the download date:
 * the business side wraps it with a source flag, and the entity side stores only a nullable date.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using System.Collections.ObjectModel;
using System;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverCardDetailsExtension
    {
        /// <summary>
        /// The driver entity id comes from the caller. CardNumber.Value is read without a check, so
        /// a null CardNumber throws.
        /// </summary>
        public static DriverCardEntity ConvertToEntity(this DriverCardDetails driverCard, int driverEntityId)
        {
            var cardId = driverCard.DriverCardId;

            var cardEntity = new DriverCardEntity
            {
                DriverCardEntityId = cardId,
                DriverEntityId = driverEntityId,
                CardNumber = driverCard.CardNumber.Value,
                CardIssuingNationCode = driverCard.CardIssuingNationCode,
                CardValidFrom = driverCard.CardValidFrom,
                CardValidTo = driverCard.CardValidTo,
                CardIssueDate = driverCard.CardIssueDate,
                CardHolderBirthDate = driverCard.CardHolderBirthDate,
                CardHolderFirstNames = driverCard.CardHolderFirstNames,
                CardHolderSurname = driverCard.CardHolderSurname,
                CardDownloadDate = GetCardDownloadDate(driverCard),
                LastCardActivity = driverCard.LastCardActivity,
                IsAttachedByUser = driverCard.IsAttachedByUser
            };

            // A null history is left as the new entity has it rather than turned into an empty
            // list. An empty collection gives an empty list.
            if (driverCard.CardDownloadHistory != null)
            {
                cardEntity.CardDownloadHistory = new List<DriverCardDownloadHistoryEntity>();

                foreach (var downloadHistoryItem in driverCard.CardDownloadHistory)
                {
                    cardEntity.CardDownloadHistory.Add(
                        ConvertToDriverCardDownloadHistoryEntity(downloadHistoryItem,
                                                                cardEntity.DriverCardEntityId));
                }
            }

            return cardEntity;
        }

        /// <summary>
        /// Sets only the time and the owning card id. The history row's own id is not set here.
        /// </summary>
        private static DriverCardDownloadHistoryEntity ConvertToDriverCardDownloadHistoryEntity(DateTime downloadHistoryItem,
                                                                                                int driverCardEntityId)
        {
            return new DriverCardDownloadHistoryEntity
            {
                DownloadTime = downloadHistoryItem,
                DriverCardEntityId = driverCardEntityId
            };
        }

        /// <summary>
        /// The card number object is rebuilt from the stored number and nation code. The download
        /// date is re-derived by the entity overload of GetCardDownloadDate.
        /// </summary>
        public static DriverCardDetails ConvertToBusinessObject(this DriverCardEntity entity)
        {
            var driverCard = new DriverCardDetails
            {
                DriverCardId = entity.DriverCardEntityId,
                CardNumber =
                    new DriverCardNumber(entity.CardNumber, entity.CardIssuingNationCode),
                CardIssuingNationCode = entity.CardIssuingNationCode,
                CardValidTo = entity.CardValidTo,
                CardValidFrom = entity.CardValidFrom,
                CardIssueDate = entity.CardIssueDate,
                CardHolderBirthDate = entity.CardHolderBirthDate,
                CardHolderFirstNames = entity.CardHolderFirstNames,
                CardHolderSurname = entity.CardHolderSurname,
                CardDownloadDate = GetCardDownloadDate(entity),
                LastCardActivity = entity.LastCardActivity,
                IsAttachedByUser = entity.IsAttachedByUser
            };

            // A null history on the entity stays unset on the business object. Otherwise each row
            // is reduced to its DownloadTime, and the row ids are dropped.
            if (entity.CardDownloadHistory != null)
            {
                driverCard.CardDownloadHistory = new ObservableCollection<DateTime>();

                foreach (var cardDownloadHistoryItem in entity.CardDownloadHistory)
                {
                    driverCard.CardDownloadHistory.Add(ConvertToCardDownloadHistoryBusinessObject(cardDownloadHistoryItem));
                }
            }

            return driverCard;
        }

        private static DateTime ConvertToCardDownloadHistoryBusinessObject(DriverCardDownloadHistoryEntity cardDownloadHistoryItem)
        {
            return cardDownloadHistoryItem.DownloadTime;
        }

        /// <summary>
        /// Returns a lazy Select, so conversion runs each time the result is enumerated, and each
        /// pass creates new DriverCardDetails objects.
        /// </summary>
        public static IEnumerable<DriverCardDetails> ConvertToBusinessObject(this List<DriverCardEntity> enties)
        {
            return enties.Select((driverCardEntity) => driverCardEntity.ConvertToBusinessObject());
        }

        /// <summary>
        /// Stores no date when the download object is missing or its source is Unknown. For any
        /// other source it stores the raw DownloadDate. For example, a known source with date D
        /// saves D, while Unknown saves null even if a date is set.
        /// </summary>
        private static System.DateTime? GetCardDownloadDate(DriverCardDetails businessObject)
        {
            if (businessObject.CardDownloadDate == null)
            {
                return null;
            }

            if (businessObject.CardDownloadDate.DateSource == DriverCardDownload.DownloadDateSource.Unknown)
            {
                return null;
            }

            return businessObject.CardDownloadDate.DownloadDate;
        }

        /// <summary>
        /// Inverse mapping. A missing date becomes an object with source Unknown and no date set.
        /// Any stored date is marked DriverCardFileName, so a date that came from another known
        /// source comes back flagged as DriverCardFileName.
        /// </summary>
        private static DriverCardDownload GetCardDownloadDate(DriverCardEntity entity)
        {
            if (!entity.CardDownloadDate.HasValue)
            {
                return new DriverCardDownload()
                {
                    DateSource = DriverCardDownload.DownloadDateSource.Unknown
                };
            }

            return new DriverCardDownload()
            {
                DateSource = DriverCardDownload.DownloadDateSource.DriverCardFileName,
                DownloadDate = entity.CardDownloadDate.Value
            };
        }
    }
}
