/*
 * Turns card files or raw byte arrays into parsed card objects of type T. A skeleton card is
 * chosen first, either a forced VehicleCard or whatever CardFactory picks from the bytes, and it
 * is parsed only when that skeleton is a T.
 */
using System.Collections.Generic;
using System.IO;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class CardReader<T> : ICardReader<T>
        where T : ICardData
    {
        /// <summary>
        /// Every file is read with forceVehicle false. Files that yield default(T) are left out, so
        /// the list can be shorter than the input, and a null list gives an empty result.
        /// </summary>
        public IEnumerable<T> GetData(IList<string> filenames)
        {
            List<T> cards = new List<T>();
            if (filenames == null)
            {
                return cards;
            }

            foreach (string filename in filenames)
            {
                var result = this.GetData(filename, false);
                if (!Equals(result, default(T)))
                {
                    cards.Add(result);
                }
            }

            return cards;
        }

        public T GetData(string filename, bool forceVehicle)
        {
            // File.ReadAllBytes throws for unreadable paths and nothing here catches it, so in the
            // batch overload one such file ends the whole call.
            byte[] bytes = File.ReadAllBytes(filename);
            return this.GetData(bytes, forceVehicle);
        }

        public T GetData(byte[] cardContents, bool forceVehicle)
        {
            ICardData cardData = this.GetCardSkeleton(cardContents, forceVehicle);
            if (cardData == null)
            {
                return default(T);
            }

            // The type test comes before Parse, so a skeleton of another card type is never
            // parsed.
            if (cardData is T result)
            {
                cardData.Parse(ref cardContents, 0);
                return result;
            }

            // Der falsche Typ wurde eingelesen
            return default(T);
        }

        private ICardData GetCardSkeleton(byte[] cardContents, bool forceVehicle)
        {
            if (cardContents == null)
            {
                return null;
            }

            if (forceVehicle)
            {
                return new VehicleCard();
            }

            return new CardFactory(cardContents).Get();
        }
    }
}
