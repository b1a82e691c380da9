/*
 * Extension methods on IUnitOfWork that find drivers and driver cards from card numbers. Card
 * matching reads every card row as number, nation code and driver id. It then keeps the ids of
 * drivers whose cards match any of the given cards. A card counts as a match in either its
 * ValueUnique form or its bare number. GetDriverEntityByCardNumber runs this match and then loads
 * the first matching driver together with its cards.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage.UnityExtensions
{
    public static class DriverUnityExtension
    {
        public static List<CardNumberAndDriverId> GetAllCardAndDriverIds(this IUnitOfWork unitOfWork)
        {
            
            return unitOfWork.DriverCards.GetAll().Select(i=>new CardNumberAndDriverId{CardNumber = i.CardNumber,DriverEntityId = i.DriverEntityId, CardIssuingNationCode = i.CardIssuingNationCode}).ToList();
        }

        public static DriverEntity GetDriverEntityByCardNumber(this IUnitOfWork unitOfWork,
            IEnumerable<DriverCardNumber> driverCards)
        {
            var driverEntityIds = GetDriverEntityIdByCardNumber(unitOfWork, driverCards);

            if (driverEntityIds.Any())
            {
                // When several drivers match, only the first in card-row order is loaded; no match
                // gives null.
                return GetDriverEntityById(unitOfWork, driverEntityIds.First());
            }

            return null;
        }

        public static List<int> GetDriverEntityIdByCardNumber(this IUnitOfWork unitOfWork,
            IEnumerable<DriverCardNumber> driverCards)
        {
            var allCardsList = GetAllCardAndDriverIds(unitOfWork);
            return GetDriverEntityIdByCardNumber(unitOfWork, allCardsList, driverCards);
        }

        /// <summary>
        /// Lets a caller pass a list already read by GetAllCardAndDriverIds instead of reading the
        /// cards again.
        /// </summary>
        public static List<int> GetDriverEntityIdByCardNumber(this IUnitOfWork unitOfWork,
            List<DriverUnityExtension.CardNumberAndDriverId> allCardsList, IEnumerable<DriverCardNumber> driverCards)
        {
            var allCardListUnique = allCardsList.Select(i => new DriverCardNumber(i.CardNumber, i.CardIssuingNationCode).ValueUnique).ToList();
            
            // Bare stored numbers are added next to the ValueUnique forms, so a given card whose
            // ValueUnique equals a stored bare number also matches.
            allCardListUnique.AddRange(allCardsList.Select(i => i.CardNumber));

            var driverCardsUnique = driverCards.Select(card => card.ValueUnique);

            var matchingCards = allCardListUnique.Intersect(driverCardsUnique).ToList();

            var driverEntityId = new List<int>();

            foreach (var card in allCardsList)
            {
                var driverCardUniqueValue =
                    new DriverCardNumber(card.CardNumber, card.CardIssuingNationCode).ValueUnique;

                // A row matches if either of its two forms is in the intersection, and the inner
                // check keeps each driver id once; matching rows for drivers 7, 7 and 3 give [7,
                // 3].
                if (matchingCards.Any(i => i == driverCardUniqueValue) || matchingCards.Any(i=>i == card.CardNumber))
                    if(!driverEntityId.Any(i=>i == card.DriverEntityId))
                        driverEntityId.Add(card.DriverEntityId);
            }
            
            return driverEntityId;
        }

        public static DriverEntity GetDriverEntityById(this IUnitOfWork unitOfWork, int driverId)
        {
            return unitOfWork.Drivers.IncludeRelation(i => i.DriverCards).GetByExpression( driver => driver.DriverEntityId == driverId);
        }

        public static int GetDriverCardEntityId(this IUnitOfWork unitOfWork, DriverCardNumber driverCardNumber)
        {
            // Compares the stored number with Value, not ValueUnique, and ignores the nation code,
            // so the first row with that number wins; 0 means no card matched.
            var driverCard = unitOfWork.DriverCards.GetAll().FirstOrDefault(i => i.CardNumber == driverCardNumber.Value);
            if (driverCard != null) return driverCard.DriverCardEntityId;
            return 0;
        }

        public class CardNumberAndDriverId
        {
            public string CardNumber { get; set; }
            public int CardIssuingNationCode { get; set; }
            public int DriverEntityId { get; set; }
        }
    }
}
