/*
 * Turns each corrupted elementary file on a driver card into a warning: a per-type description
 * joined with a localized corruption message. ValidateFile creates the warning container and
 * passes it to the private helper, which fills it in place before it is returned.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.MagicStrings;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class DriverCardStructValidator
    {
        public FileStructureWarnings ValidateFile(DriverCard driverCardWithValidSignature, DriverCard driverCard)
        {
            var warnings = new FileStructureWarnings();

            ValidateCorruptedElements(driverCard, warnings);

            return warnings;
        }

        private void ValidateCorruptedElements(DriverCard vehicleCard,
            FileStructureWarnings warnings)
        {
            foreach (IElementaryFile corruptedElement in ((CardCommon)vehicleCard).GetAllCorrupted())
            {
                // The description of the element's runtime type is joined directly to the resource
                // message; no separator is added here.
                var description = ElementaryFileToDescriptionConverter.Description(corruptedElement.GetType())
                    + Resources.CorruptedVehicleCardElement;
                warnings.AddWarning(description);
            }
        }
    }
}
