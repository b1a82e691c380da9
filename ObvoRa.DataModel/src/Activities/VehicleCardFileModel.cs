/*
 * Lazily loads and caches the card files recorded for one vehicle, looked up by its registration
 * number. The first read of CardFiles creates an empty list and fills it from storage.
 * RefreshModel does nothing before that first read, and when storage returns null it empties the
 * cache instead of replacing it.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Models.Activities;

namespace ObvoRa.DataModel.Activities
{
  public class VehicleCardFileModel : IVehicleCardFileModel, IRefreshable
  {
    private readonly IUnitOfWorkFactory _unitOfWorkFactory;

    private List<VehicleCardFile> _cardFiles;

    public Vehicle Vehicle { get; private set; }

    public VehicleCardFileModel(IUnitOfWorkFactory unitOfWorkFactory, Vehicle vehicle)
    {
      _unitOfWorkFactory = unitOfWorkFactory;
      Vehicle = vehicle;
    }

    public IList<VehicleCardFile> CardFiles
    {
      get
      {
        if (_cardFiles == null)
        {
          _cardFiles = new List<VehicleCardFile>();
          // The empty list is assigned first because RefreshModel returns immediately while the
          // field is still null.
          this.RefreshModel();
        }

        return _cardFiles;
      }
    }

    public void RefreshModel()
    {
      if (_cardFiles == null)
      {
        return;
      }

      List<VehicleCardFile> cardFiles = ReadVehicleCardFiles();
      if (cardFiles == null)
      {
        _cardFiles.Clear();
        return;
      }

      _cardFiles = cardFiles;
    }

    private List<VehicleCardFile> ReadVehicleCardFiles()
    {
      using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
      {
        var cardFileStorage = new CardFileStorage(unitOfWork);
        return cardFileStorage.Load(new List<VehicleRegistrationNumber>() { Vehicle.RegistrationNumber });
      }
    }
  }
}
