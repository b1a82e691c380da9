/*
 * Keeps scanned tachograph chart images as bitmap files in a to-process folder and tracks each
 * file in the database. The record holds the file's MD5 hash, creator, chart count, assigned
 * driver and vehicle, and the charts processed from it. A record is found by file name and, while
 * the file is on disk, also by hash, so a reused name matches the record of the image actually
 * there. Processing code adds processed or deleted charts to the record. The file is removed only
 * once the number of processed charts reaches the count set for it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.FileStoreDirectory;

namespace ObvoRa.DataModel.Storage
{
    public class ScannedTachographChartsStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IModelCreator _modelCreator;
        private readonly IFileStoreDirectoryCreator _fileStoreCreator;
        private readonly ILoggedUserService _loggedUser;

        public ScannedTachographChartsStorage(IUnitOfWork unitOfWork, IModelCreator modelCreator, ILoggedUserService loggedUser)
        {
            _unitOfWork = unitOfWork;
            _modelCreator = modelCreator;
            _loggedUser = loggedUser;
            // The directory creator is constructed here rather than passed in, unlike the other
            // dependencies.
            _fileStoreCreator = new FileStoreDirectoryCreator();
        }

        public ScannedTachographChartsEntity SaveScannedCharts(Image scannedPicture, string fixedFileName = null)
        {
            var storeDirectory = _modelCreator.Create<ScansFileDirectoryStorageConfiguration, ConfigurationName>();
            _fileStoreCreator.CreateDirectoryIfNotExist(storeDirectory.ToProcessPath);

            // Without a fixed name, the current time formatted by ToStringAsFileName becomes the
            // base file name.
            var fileNamePart = fixedFileName ?? DateTime.Now.ToStringAsFileName();
            var fileExtension = ".bmp";
            var newFileName = GetUniqueFileName(fileNamePart, fileExtension);
            var filePath = GetFullFilePath(newFileName);
            scannedPicture.Save(filePath, ImageFormat.Bmp);

            // The hash is computed from the bytes read back from the saved file, so it matches
            // what GetScannedTachographCharts later reads from disk. CreatedBy stays null when no
            // user is logged in.
            var md5 = new Md5();
            var scannedCharts = new ScannedTachographChartsEntity
            {
                FileHash = md5.ComputeHash(File.ReadAllBytes(filePath)),
                FileName = newFileName,
                CreatedBy = _loggedUser.GetLoggedUser()?.Login
            };

            _unitOfWork.ScannedTachographCharts.Add(scannedCharts);
            return scannedCharts;
        }

        public void AddDeletedChart(string fileName, int centerX, int centerY)
        {
            var scannedFile = GetScannedTachographCharts(fileName);

            if (scannedFile != null)
            {
                // The added chart has Deleted status but still counts toward ProcessedCharts,
                // which TryDeleteScannedCharts compares with TachographChartsCount before it
                // removes the file.
                scannedFile.ProcessedCharts.Add(new DriverTachographChartEntity
                {
                    ScannedImageCenterX = centerX,
                    ScannedImageCenterY = centerY,
                    ScannedImageId = scannedFile.ScannedTachographChartsEntityId,
                    Status = DriverTachographChartStatus.Deleted
                });
            }
        }

        public void SetTachographChartsCount(string fileName, int chartsCount)
        {
            var scannedFile = GetScannedTachographCharts(fileName);
            if (scannedFile != null)
            {
                // Only the loaded entity is changed; unlike SetTachographChartsAssignedData, no
                // Update call is made here.
                scannedFile.TachographChartsCount = chartsCount;
            }
        }

        public void SetTachographChartsAssignedData(ScannedTachographChartsEntity scannedFile, string fileName, DateTime chartDate, Driver driver, Vehicle vehicle, bool dontReadActivities)
        {
            if (scannedFile != null)
            {
                scannedFile.ChartDate = chartDate;
                // A null driver or vehicle, or one without an id, stores a null foreign key.
                scannedFile.DriverEntityId = driver?.DriverId?.Value;
                scannedFile.VehicleEntityId = vehicle?.VehicleId?.Value;
                scannedFile.DontReadActivities = dontReadActivities;

                _unitOfWork.ScannedTachographCharts.Update(scannedFile);
            }
        }

        public void TryDeleteScannedCharts(string fileName, bool deleteIfNoDatabaseEntry)
        {
            var scannedFile = GetScannedTachographCharts(fileName);
            if (scannedFile != null)
            {
                // For example, with TachographChartsCount 2 and one processed chart the method
                // returns, leaving the file and the record unchanged. With two processed charts it
                // marks the record as deleted and goes on to delete the file.
                var processedCharts = scannedFile.ProcessedCharts.Count();

                // It means, all tachograph charts (possibly 2) has not been processed yet
                if (processedCharts < scannedFile.TachographChartsCount)
                {
                    return;
                }
                scannedFile.IsFileDeleted = true;
            }

            // Without a matching record, the file is deleted only when deleteIfNoDatabaseEntry is
            // set. File.Delete does not throw if the file is already gone.
            if (scannedFile != null || deleteIfNoDatabaseEntry)
            {
                File.Delete(GetFullFilePath(fileName));
            }
        }

        public ScannedTachographChartsEntity GetScannedTachographCharts(string fileName)
        {
            // Related driver, vehicle and processed-chart data is loaded with tracking, so callers
            // can change the returned entity and its ProcessedCharts directly.
            var alreadyScannedFiles = _unitOfWork.ScannedTachographCharts.IncludeRelation(x => x.Driver)
                .IncludeRelation(x => x.Driver.DriverCards)
                .IncludeRelation(x => x.Vehicle)
                .IncludeRelation(x => x.Vehicle.VehicleIdentifications)
                .IncludeRelation(x => x.ProcessedCharts)
                .FindWithTracking(x => x.FileName == fileName);
            var filePath = GetFullFilePath(fileName);

            if (alreadyScannedFiles == null || !alreadyScannedFiles.Any())
            {
                return null;
            }

            // File doesn't exist on disc (info about it is still in database)
            if (!File.Exists(filePath))
            {
                // When the file is gone, the first record with that name is returned, even one
                // already marked as deleted.
                return alreadyScannedFiles.First();
            }

            // File with this name exist, we check md5 hash, and compare it to a file on disc.
            foreach (var scannedFile in alreadyScannedFiles)
            {
                // A record matches only if it is not marked as deleted and its stored hash fits
                // the current file bytes, so an older record sharing the name is skipped.
                var md5 = new Md5();
                if (!scannedFile.IsFileDeleted && md5.VerifyHash(File.ReadAllBytes(filePath), scannedFile.FileHash))
                {
                    return scannedFile;
                }
            }

            return null;
        }

        private string GetPath()
        {
            // The folder is the configured value plus the to-process folder name, and it is
            // created on every call if it is missing.
            var path = _modelCreator.Create<ScansFileDirectoryStorageConfiguration, ConfigurationName>().Value + "\\" + ScansFileDirectoryStorageConfiguration.ToProcessFolderName;
            _fileStoreCreator.CreateDirectoryIfNotExist(path);
            return path;
        }

        private string GetFullFilePath(string fileName)
        {
            return GetPath() + "\\" + fileName;
        }

        private string GetUniqueFileName(string fileName, string fileExtension)
        {
            string currentTryFileName = fileName + fileExtension;
            var filePath = GetPath() + "\\" + currentTryFileName;
            int attempt = 1;

            // For example, with base name "scan" and "scan.bmp" already present, the loop tries
            // "scan_1.bmp", then "scan_2.bmp", and so on until a name is free.
            while (File.Exists(filePath))
            {
                currentTryFileName = fileName + "_" + attempt++ + fileExtension;
                filePath = GetPath() + "\\" + currentTryFileName;
            }

            return currentTryFileName;
        }
    }
}
