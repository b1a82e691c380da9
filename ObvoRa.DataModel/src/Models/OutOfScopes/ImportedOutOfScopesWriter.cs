/*
 * Records out-of-scope entries imported from a card. It casts the card's related records to
 * OutOfScope, passes them with the stored records to BaseEventSubstract.Substract, and forwards
 * that result, together with the model's current records, to DriverEventsWriterModel.AddNewEvents.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;


namespace ObvoRa.DataModel.Models.OutOfScopes
{
    public class ImportedOutOfScopesWriter
    {
        private readonly DriverEventsWriterModel<OutOfScope> _eventsWriter;

        public ImportedOutOfScopesWriter(IUserModifiedEventsStorage<OutOfScope> userModifiedStorage)
        {
            _eventsWriter = new DriverEventsWriterModel<OutOfScope>(userModifiedStorage);
        }

        public void AddNewOutOfScope( IList<RelatedOutOfScope> allNewRecordsFromCard, IList<OutOfScope> allRecordsInStorage, IList<OutOfScope> allRecordsInOutOfScopeModel)
        {
            // Cast throws InvalidCastException for any element that is not an OutOfScope.
            List<OutOfScope> importedrecords = BaseEventSubstract.Substract(allNewRecordsFromCard.Cast<OutOfScope>().ToList(), allRecordsInStorage);

            _eventsWriter.AddNewEvents(importedrecords, allRecordsInOutOfScopeModel);
        }
    }
}
