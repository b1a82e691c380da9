/*
 * Holds a driver's card files, loaded lazily from storage for every card number on the driver's
 * cards and reloaded through IRefreshable.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.CardReader
{
    public class DriverCardFileModel : IDriverCardFileModel, IRefreshable
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private List<DriverCardFile> _cardFiles;

        public Driver Driver { get; private set; }

        public DriverCardFileModel(IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            Driver = driver;
        }

        /// <summary>
        /// The first access creates an empty list and loads it, so RefreshModel does nothing until
        /// this property has been read once.
        /// </summary>
        public IList<DriverCardFile> CardFiles
        {
            get
            {
                if (_cardFiles == null)
                {
                    _cardFiles = new List<DriverCardFile>();
                    RefreshModel();
                }
                return _cardFiles;
            }
        }

        public void RefreshModel() {
            if (_cardFiles == null) {
                return;
            }
            var files = ReadDriverCardFiles();
            // A null load empties the list already handed out. A successful load swaps in a new
            // list, so callers holding the old one keep its previous contents.
            if (files == null) {
                _cardFiles.Clear();
                return;
            }
            _cardFiles = files;
        }

        private List<DriverCardFile> ReadDriverCardFiles() {
            // The unit of work is disposed once the load returns.
            using (IUnitOfWork uow =
                _unitOfWorkFactory.GetConnectionForCurrentThread(true)) {
                var storage = new CardFileStorage(uow);
                List<DriverCardNumber> driverCardNumbers = Driver.DriverCards.Select(i => i.CardNumber).ToList();
                return storage.Load(driverCardNumbers);
            }
        }

    }
}
