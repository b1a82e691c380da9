/*
 * Declares getting and updating configuration entries by entry name as strings.
 */
namespace ObvoRa.DataModel.Configurations.Interfaces
{
   public interface IConfigurationStorageProvider
   {
      string GetEntry(string entry);

      void UpdateEntry(string entry, string newValue);
   }
}
