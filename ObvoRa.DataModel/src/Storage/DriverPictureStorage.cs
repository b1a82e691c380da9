/*
 * Keeps one picture per driver, found by the driver id given at construction. Loading turns the
 * stored bytes back into an image; saving converts the image to bytes and adds a row when the
 * driver has none, otherwise overwrites the existing row's data.
 */
using System.Drawing;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class DriverPictureStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly Driver _driver;
        
        public DriverPictureStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;
            _driver = driver;
        }

        public Image LoadDriverPicture()
        {
            DriverPictureEntity driverPicture = FindDriverPicture();
            if (driverPicture == null)
            {
                // No stored row means the driver has no picture, reported as null.
                return null;
            }
            return driverPicture.PictureData.FromByteArray();
        }
        
        public void SaveDriverPicture(Image driverPicture)
        {
            // A null image is ignored, so an existing picture is kept rather than removed.
            if (driverPicture == null)
            {
                return;
            }
            DriverPictureEntity driverPictureEntity = FindDriverPicture();
            if (driverPictureEntity == null)
            {
                _unitOfWork.DriversPicture.Add(
                    new DriverPictureEntity {PictureData = driverPicture.ToByteArray(), DriverId = _driver.DriverId});
            }
            else
            {
                driverPictureEntity.PictureData = driverPicture.ToByteArray();
                _unitOfWork.DriversPicture.Update(driverPictureEntity);
            }
        }
        
        private DriverPictureEntity FindDriverPicture()
        {
            // Both load and save go through this lookup, which filters on the driver id alone.
            return _unitOfWork.DriversPicture.GetByExpression(picture => picture.DriverId == _driver.DriverId);
        }
    }
}
