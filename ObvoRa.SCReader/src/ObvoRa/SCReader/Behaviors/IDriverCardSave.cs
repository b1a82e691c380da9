/*
 * Contract for naming driver card files and saving card bytes, so that callers can substitute
 * another implementation.
 */
namespace ObvoRa.SCReader.Behaviors
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

    public interface IDriverCardSave
    {
        string GetDriverCardFilename(CardIdentification cardIdentification);
        string GetDriverCardFilename(string sureName, string firstName, string cardNumber);
        string SaveDriverCard(byte[] cardContent, string destinationFolder, string destinationFile);
    }
}
