/*
 * Builds a driver card file name from the holder's surname, first names, card number and a UTC
 * timestamp, and writes the card bytes through a replaceable IFileWriter. The CardIdentification
 * overload only pulls out the three strings and passes them to the string overload, which joins
 * them with the timestamp. SaveDriverCard returns whatever path the writer reports.
 */
namespace ObvoRa.SCReader.Behaviors
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
    using System;
    using System.IO;

    public class DriverCardSave : IDriverCardSave
    {
        public IFileWriter FileWriter { get; set; }

        public DriverCardSave()
        {
            this.FileWriter = new FileWriter();
        }

        public string GetDriverCardFilename(CardIdentification cardIdentification)
        {
            string cardNumber = null;
            string firstName = null;
            string sureName = null;

            // With a null identification, all three parts stay null and are skipped, so the name
            // holds only the timestamp.
            if (cardIdentification != null)
            {
                cardNumber = cardIdentification.cardNumber.ToString();
                firstName = cardIdentification.cardHolderName.holderFirstNames.Decoded;
                sureName = cardIdentification.cardHolderName.holderSurname.Decoded;
            }

            return this.GetDriverCardFilename(sureName, firstName, cardNumber);
        }

        public string GetDriverCardFilename(string sureName, string firstName, string cardNumber)
        {
            string filename = string.Empty;

            filename = this.AddValue(filename, sureName);
            filename = this.AddValue(filename, firstName);
            filename = this.AddValue(filename, cardNumber);

            // Underscores take the place of colons in the time, because colons are not allowed in
            // Windows file names.
            string date = DateTime.UtcNow.ToString("yyyy-MM-dd HH_mm_ss");

            filename = this.AddValue(filename, date) + ".ddd";

            return filename;
        }

        public string SaveDriverCard(byte[] cardContent, string destinationFolder, string destinationFile)
        {
            string destFile = Path.Combine(destinationFolder, destinationFile);

            // With the default FileWriter, a subscribed write-exception handler can change the
            // path that is returned, or make it null.
            return this.FileWriter.WriteAllBytes(destFile, cardContent);
        }

        private string AddValue(string filename, string value)
        {
            if (value != null)
            {
                if (filename.Length > 0) filename += " ";
                return filename + value.Trim();
            }
            else
            {
                return filename;
            }
        }
    }
}
