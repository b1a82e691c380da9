/*
 * Stores analog tachograph charts read from scans and reads them back as detail models. Saving
 * builds a chart entity with its distance points, country changes and begin and end driver places.
 * It stores the entity to get its id, then writes the chart image as a bitmap named by that id. An
 * earlier scan record is matched by file name and by the MD5 hash of the file in the to-process
 * folder. Updating and deleting work on a chart's child rows (activities, vehicles used, distance
 * points, GPS country changes, driver places) by chart id, and all loads share one include query
 * and one model builder that makes a model per vehicle used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.FileStoreDirectory;
using ObvoRa.DataModel.Models.LoadedObjects;
using ObvoRa.DataModel.TachographChartImport;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Every read and write goes through the injected unit of work. StoreInMemoryChanges is called
    /// here only in SaveNewTachographChart and when UpdateExistingChart has to create a missing
    /// chart, and in both places the new entity's id is read right after it.
    /// </summary>
    public class DriverTachographChartStorage
    {
        /// <summary>
        /// Creates the scans directories before a path in them is built or written; each
        /// constructor makes its own instance.
        /// </summary>
        private readonly IFileStoreDirectoryCreator _fileStoreCreator;

        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set only by the three-argument constructor; SaveNewTachographChart reaches it through
        /// GetFullInProgressFilePath and SaveChartImage to read the scans directory.
        /// </summary>
        private readonly IModelCreator _modelCreator;

        /// <summary>
        /// Maps the nation codes stored on begin and end driver places back to country objects when
        /// detail models are built.
        /// </summary>
        private readonly ICountriesDictionary _countriesDictionary;
        /// <summary>
        /// Leaves the model creator unset; the update, delete and load methods never read the scans
        /// directory configuration, so they work with an instance built this way.
        /// </summary>
        public DriverTachographChartStorage(IUnitOfWork unitOfWork, ICountriesDictionary countriesDictionary)
        {
            _unitOfWork = unitOfWork;
            _countriesDictionary = countriesDictionary;
            _fileStoreCreator = new FileStoreDirectoryCreator();
        }

        /// <summary>
        /// The constructor that SaveNewTachographChart needs, since saving resolves both the
        /// to-process file path and the image directory through the model creator.
        /// </summary>
        public DriverTachographChartStorage(IUnitOfWork unitOfWork, IModelCreator modelCreator, ICountriesDictionary countriesDictionary)
        {
            _unitOfWork = unitOfWork;
            _modelCreator = modelCreator;
            _countriesDictionary = countriesDictionary;
            _fileStoreCreator = new FileStoreDirectoryCreator();
        }

        /// <summary>
        /// Builds and stores a chart from a processed scan and returns its new id. Status is
        /// Verified only when reading completed, otherwise Data. Day start and end come from the
        /// first and last non-manual activity, so at least one such activity is required or First
        /// and Last throw. Begin and end places need the driver's last valid card and at least one
        /// vehicle used, whose first begin and last end odometers are copied.
        /// </summary>
        public long SaveNewTachographChart(LoadedTachoChartInfo processedChart)
        {
            // Looks up an earlier scan record for the same file name; when none matches,
            // ScannedImageId stays null.
            var savedChart = GetScannedTachographCharts(processedChart.FileName);

            // Child collections start empty so the guarded AddRange calls below can fill them and
            // the chart is stored together with its children in one Add.
            var tachographChart = new DriverTachographChartEntity
            {
                DriverEntityId = processedChart.Driver.DriverId?.Value,
                Status = processedChart.ReadStatus == ReadChartStatus.Completed
                    ? DriverTachographChartStatus.Verified
                    : DriverTachographChartStatus.Data,
                ScannedImageId = savedChart?.ScannedTachographChartsEntityId,
                ScannedImageCenterX = processedChart.CenterX,
                ScannedImageCenterY = processedChart.CenterY,
                Violations = processedChart.Violations.ConvertToEntity(),
                NoonShiftTicks = processedChart.NoonShift.Ticks,
                DayStartDate = processedChart.ProcessedActivities.First(x => !x.ManualEntry).StartTime,
                DayEndDate = processedChart.ProcessedActivities.Last(x => !x.ManualEntry).EndTime,
                IsClosed = processedChart.IsClosed,
                AddManualEntryOnDayStart = processedChart.AddManualEntryOnDayStart,
                AddManualEntryOnDayEnd = processedChart.AddManualEntryOnDayEnd,
                TachographStatus = (int)processedChart.TachographStatus,
                DistanceCircleCenterX = processedChart.DistanceCircleCenterX,
                DistanceCircleCenterY = processedChart.DistanceCircleCenterY,
                DistanceCircleStartPointsRadius = processedChart.DistanceCircleStartPointsRadius,
                DistanceCircleEndPointsRadius = processedChart.DistanceCircleEndPointsRadius,
                DistancePoints = new List<TachographChartDistancePointEntity>(),
                CountryChanges = new List<GpsDataEntity>(),
                DriverPlaceEntities = new List<DriverPlaceEntity>()
            };

            // Distance points are optional; a null or empty list leaves the collection empty.
            if (processedChart.DistancePoints != null && processedChart.DistancePoints.Any())
            {
                tachographChart.DistancePoints.AddRange(processedChart.DistancePoints.Select(x => new TachographChartDistancePointEntity
                {
                    IsStartPoint = x.IsStart,
                    PositionX = x.PositionX,
                    PositionY = x.PositionY
                }));
            }

            if (processedChart.CountryChanges != null && processedChart.CountryChanges.Any())
            {
                // Each country change becomes a GPS data entity attached through the chart's own
                // collection, so it needs no chart id set by hand.
                tachographChart.CountryChanges.AddRange(processedChart.CountryChanges.Select(x => x.ConvertToEntity()));
            }

            // A begin place is a zero-length entry at the day start instant (start equals end)
            // keeping the nation id as its code, which PrepareChartDetailsModels later looks up in
            // the countries dictionary.
            if (processedChart.BeginCountry != null)
            {
                tachographChart.DriverPlaceEntities.Add(new DriverPlaceEntity
                {
                    StartTime = tachographChart.DayStartDate,
                    EndTime = tachographChart.DayStartDate,
                    DriverCardEntityId = processedChart.Driver.LastValidDriverCard.DriverCardId,
                    NationCode = processedChart.BeginCountry.NationId,
                    EntryType = (int)DriverPlace.PlaceEntryType.Begin,
                    OdometerValue = processedChart.ProcessedVehiclesUsed.First().OdometerBegin

                });
            }

            // The end place sits at the day end instant and takes the end odometer of the last
            // vehicle used, mirroring the begin place's first-vehicle begin odometer.
            if (processedChart.EndCountry != null)
            {
                tachographChart.DriverPlaceEntities.Add(new DriverPlaceEntity
                {
                    StartTime = tachographChart.DayEndDate,
                    EndTime = tachographChart.DayEndDate,
                    DriverCardEntityId = processedChart.Driver.LastValidDriverCard.DriverCardId,
                    NationCode = processedChart.EndCountry.NationId,
                    EntryType = (int)DriverPlace.PlaceEntryType.End,
                    OdometerValue = processedChart.ProcessedVehiclesUsed.Last().OdometerEnd
                });
            }

            // Add and StoreInMemoryChanges must run before the id is read below, because the image
            // file name and the return value both use that id.
            _unitOfWork.DriverTachographCharts.Add(tachographChart);
            _unitOfWork.StoreInMemoryChanges();

            // Example: a chart stored with id 42 is written as 42.bmp directly in the scans
            // directory, not in its to-process subfolder.
            SaveChartImage(processedChart, tachographChart.DriverTachographChartEntityId);

            return tachographChart.DriverTachographChartEntityId;
        }

        /// <summary>
        /// Rewrites a chart from an edited details model, creating the chart when no row has the
        /// model's id. Scalar fields are set on the entity. Every child row keyed by the chart id
        /// is deleted, and the model's activities, vehicles used, distance points, country changes
        /// and begin and end places are added again, so old and new children are not merged. The
        /// model needs a driver with an id and, for places, a last valid card.
        /// </summary>
        public void UpdateExistingChart(TachographChartDetailsModel tachographChart)
        {
            // Violations are loaded with the chart so the branch further down can tell whether to
            // add a violations row or update the loaded one.
            var existingChart = _unitOfWork.DriverTachographCharts
                .IncludeRelation(x => x.Violations)
                .GetByExpression(x => x.DriverTachographChartEntityId == tachographChart.TachographChartId);

            if (existingChart == null)
            {
                // A missing chart is created with status Data, and StoreInMemoryChanges gives it
                // an id before the child rows below refer to it.
                existingChart = new DriverTachographChartEntity
                {
                    DriverEntityId = tachographChart.Driver.DriverId.Value,
                    Status = DriverTachographChartStatus.Data,
                    ScannedImageId = tachographChart.ScannedTachographChartsId,
                    Violations = tachographChart.Violations.ConvertToEntity(),
                    NoonShiftTicks = tachographChart.NoonShift.Ticks,
                    DayStartDate = tachographChart.ActivitiesFromChart.FirstOrDefault(x => !x.ManualEntry)?.StartTime ?? default(DateTime),
                    DayEndDate = tachographChart.ActivitiesFromChart.LastOrDefault(x => !x.ManualEntry)?.EndTime ?? default(DateTime)
                };
                _unitOfWork.DriverTachographCharts.Add(existingChart);
                _unitOfWork.StoreInMemoryChanges();
            }
            else
            {
                existingChart.NoonShiftTicks = tachographChart.NoonShift.Ticks;
                // Day bounds come from the first and last activity that is not a manual entry;
                // First and Last throw if every activity is manual or the list is empty. A new
                // chart takes them too when it is created, or the defaults if there are none.
                existingChart.DayStartDate = tachographChart.ActivitiesFromChart.First(x => !x.ManualEntry).StartTime;
                existingChart.DayEndDate = tachographChart.ActivitiesFromChart.Last(x => !x.ManualEntry).EndTime;
            }

            // A null IsClosed on the model is stored as false.
            existingChart.IsClosed = tachographChart.IsClosed ?? false;
            // The status enum is stored as its integer value; PrepareChartDetailsModels casts it
            // back.
            existingChart.TachographStatus = (int)tachographChart.TachographStatus;
            existingChart.AddManualEntryOnDayStart = tachographChart.AddManualEntryOnDayStart;
            existingChart.AddManualEntryOnDayEnd = tachographChart.AddManualEntryOnDayEnd;
            existingChart.DistanceCircleCenterX = tachographChart.DistanceCircleCenterX;
            existingChart.DistanceCircleCenterY = tachographChart.DistanceCircleCenterY;
            existingChart.DistanceCircleStartPointsRadius = tachographChart.DistanceCircleStartPointsRadius;
            existingChart.DistanceCircleEndPointsRadius = tachographChart.DistanceCircleEndPointsRadius;

            // Old child rows are cleared by chart id before the new ones are added, so running the
            // same update twice leaves one set of rows, not two.
            _unitOfWork.TachographChartActivities.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == existingChart.DriverTachographChartEntityId);
            _unitOfWork.VehiclesUsed.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == existingChart.DriverTachographChartEntityId);
            _unitOfWork.TachographChartDistancePoints.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == existingChart.DriverTachographChartEntityId);
            _unitOfWork.GpsDataRepository.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == existingChart.DriverTachographChartEntityId);
            _unitOfWork.DriverPlaces.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == existingChart.DriverTachographChartEntityId);

            // Each model activity is pointed at the chart id before TachographChartActivityStorage
            // adds them, which matters most for a chart created just above.
            tachographChart.ActivitiesFromChart.ForEach(x =>
                x.DriverTachographChartId = existingChart.DriverTachographChartEntityId);
            // Violations use the chart's id as their own key. A row is added when the chart had
            // none; otherwise the loaded row is updated from the converted model.
            var existingViolations = tachographChart.Violations.ConvertToEntity();
            existingViolations.DriverTachographChartViolationsEntityId = existingChart.DriverTachographChartEntityId;
            if (existingChart.Violations == null)
            {
                _unitOfWork.TachographChartViolations.Add(existingViolations);
            }
            else
            {
                _unitOfWork.TachographChartViolations.UpdateOriginalEntity(existingChart.Violations, existingViolations);
            }

            var activityStorage = new TachographChartActivityStorage(_unitOfWork, tachographChart.Driver);
            activityStorage.AddRange(tachographChart.ActivitiesFromChart);

            // Vehicles used get the chart id and are stored with the model's driver as the only
            // driver passed to VehiclesUsedStorage.
            tachographChart.VehiclesUsedFromChart.ForEach(x => x.DriverTachographChartId = existingChart.DriverTachographChartEntityId);
            var vehicleStorage = new VehiclesUsedStorage(_unitOfWork);
            vehicleStorage.AddNewVehiclesUsed(tachographChart.VehiclesUsedFromChart, new List<Driver> { tachographChart.Driver });

            // Unlike in SaveNewTachographChart, children here are added through their own
            // repositories, so each one carries the chart id explicitly.
            if (tachographChart.DistancePoints != null && tachographChart.DistancePoints.Any())
            {
                _unitOfWork.TachographChartDistancePoints.Add(tachographChart.DistancePoints.Select(x => new TachographChartDistancePointEntity
                {
                    DriverTachographChartEntityId = existingChart.DriverTachographChartEntityId,
                    IsStartPoint = x.IsStart,
                    PositionX = x.PositionX,
                    PositionY = x.PositionY
                }).ToList());
            }

            // A null country change list becomes an empty one, and then nothing is added.
            var countrChangedEntities = tachographChart.CountryChanges?.Select(x => x.ConvertToEntity())
                                        .ToList() ?? new List<GpsDataEntity>();

            countrChangedEntities.ForEach(x => x.DriverTachographChartEntityId = existingChart.DriverTachographChartEntityId);
            if (countrChangedEntities.Any())
            {
                _unitOfWork.GpsDataRepository.Add(countrChangedEntities);
            }

            // The begin odometer comes from the first vehicle in the model's list order, so the
            // list must hold at least one vehicle whenever a begin country is set; the same holds
            // for the end place below.
            if (tachographChart.BeginCountry != null)
            {
                _unitOfWork.DriverPlaces.Add(new DriverPlaceEntity
                {
                    StartTime = existingChart.DayStartDate,
                    EndTime = existingChart.DayStartDate,
                    DriverCardEntityId = tachographChart.Driver.LastValidDriverCard.DriverCardId,
                    NationCode = tachographChart.BeginCountry.NationId,
                    EntryType = (int)DriverPlace.PlaceEntryType.Begin,
                    OdometerValue = tachographChart.VehiclesUsedFromChart.First().OdometerBegin,
                    DriverTachographChartEntityId = existingChart.DriverTachographChartEntityId

                });
            }

            if (tachographChart.EndCountry != null)
            {
                _unitOfWork.DriverPlaces.Add(new DriverPlaceEntity
                {
                    StartTime = existingChart.DayEndDate,
                    EndTime = existingChart.DayEndDate,
                    DriverCardEntityId = tachographChart.Driver.LastValidDriverCard.DriverCardId,
                    NationCode = tachographChart.EndCountry.NationId,
                    EntryType = (int)DriverPlace.PlaceEntryType.End,
                    OdometerValue = tachographChart.VehiclesUsedFromChart.Last().OdometerEnd,
                    DriverTachographChartEntityId = existingChart.DriverTachographChartEntityId
                });
            }

            // The driver is set again before Update so the chart's owner follows the model's
            // driver; for a chart created above this repeats the value it already has.
            existingChart.DriverEntityId = tachographChart.Driver.DriverId.Value;
            _unitOfWork.DriverTachographCharts.Update(existingChart);
        }

        /// <summary>
        /// Removes a driver's charts with their child rows. With a time limit, only charts whose
        /// day ended before it are removed; without one, all of the driver's charts and scan
        /// records go. Child rows go first, then charts, then scan records.
        /// </summary>
        public void DeleteOldTachographCharts(Driver driver, DateTime? timeLimit)
        {
            if (timeLimit.HasValue)
            {
                // Children are matched through their chart's driver and day end, so they must be
                // deleted while the chart rows still exist to match against.
                _unitOfWork.TachographChartActivities.DeleteByExpression(x =>
                    x.TachographChart.DriverEntityId == driver.DriverId.Value &&
                    x.TachographChart.DayEndDate < timeLimit.Value);

                _unitOfWork.VehiclesUsed.DeleteByExpression(x =>
                    x.DriverTachographChartEntity.DriverEntityId == driver.DriverId.Value &&
                    x.DriverTachographChartEntity.DayEndDate < timeLimit.Value);

                _unitOfWork.TachographChartDistancePoints.DeleteByExpression(x =>
                    x.TachographChart.DriverEntityId == driver.DriverId.Value &&
                    x.TachographChart.DayEndDate < timeLimit.Value);

                _unitOfWork.GpsDataRepository.DeleteByExpression(x =>
                    x.DriverTachographChartEntity.DriverEntityId == driver.DriverId.Value &&
                    x.DriverTachographChartEntity.DayEndDate < timeLimit.Value);

                _unitOfWork.DriverPlaces.DeleteByExpression(x =>
                    x.DriverTachographChartEntity.DriverEntityId == driver.DriverId.Value &&
                    x.DriverTachographChartEntity.DayEndDate < timeLimit.Value);

                // Scan ids of the charts about to be deleted are collected first, because the
                // charts that carry them are removed below.
                var scannedChartsIds = _unitOfWork.DriverTachographCharts.GetAll()
                    .Where(x =>
                        x.DriverEntityId == driver.DriverId.Value &&
                        x.DayEndDate < timeLimit.Value &&
                        x.ScannedImageId.HasValue)
                    .Select(x => x.ScannedImageId).ToList();

                // Charts with no driver that share one of those scans are deleted too. Example: if
                // scan 7 was read into a driver's old chart and into a driverless chart, both
                // charts go.
                _unitOfWork.DriverTachographCharts.DeleteByExpression(x => !x.DriverEntityId.HasValue && scannedChartsIds.Contains(x.ScannedImageId));

                _unitOfWork.DriverTachographCharts.DeleteByExpression(x =>
                    x.DriverEntityId == driver.DriverId.Value &&
                    x.DayEndDate < timeLimit.Value);

                // This set of charts is used so that a scan record is removed only when it belongs
                // to the driver, was used by one of the selected charts and no chart in the set
                // points to it.
                var tachographCharts = _unitOfWork.DriverTachographCharts.GetAll();

                _unitOfWork.ScannedTachographCharts.DeleteByExpression(x =>
                    x.DriverEntityId == driver.DriverId.Value &&
                    scannedChartsIds.Contains(x.ScannedTachographChartsEntityId) &&
                    !tachographCharts.Any(y => y.ScannedImageId == x.ScannedTachographChartsEntityId));
            }
            else
            {
                // Without a limit every chart of the driver goes, and so does every scan record
                // stored for that driver, whether or not a chart points to it.
                _unitOfWork.TachographChartActivities.DeleteByExpression(x =>
                    x.TachographChart.DriverEntityId == driver.DriverId.Value);

                _unitOfWork.VehiclesUsed.DeleteByExpression(x =>
                    x.DriverTachographChartEntity.DriverEntityId == driver.DriverId.Value);

                _unitOfWork.TachographChartDistancePoints.DeleteByExpression(x =>
                    x.TachographChart.DriverEntityId == driver.DriverId.Value);

                _unitOfWork.GpsDataRepository.DeleteByExpression(x =>
                    x.DriverTachographChartEntity.DriverEntityId == driver.DriverId.Value);

                _unitOfWork.DriverPlaces.DeleteByExpression(x =>
                    x.DriverTachographChartEntity.DriverEntityId == driver.DriverId.Value);

                _unitOfWork.DriverTachographCharts.DeleteByExpression(x =>
                    x.DriverEntityId == driver.DriverId.Value);

                _unitOfWork.ScannedTachographCharts.DeleteByExpression(x =>
                    x.DriverEntityId == driver.DriverId.Value);
            }
        }

        /// <summary>
        /// Deletes one chart by id, child rows first and the chart row last; the violations row and
        /// the scan record are not deleted here.
        /// </summary>
        public void DeleteTachographChart(long chartId)
        {
            _unitOfWork.TachographChartActivities.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == chartId);

            _unitOfWork.VehiclesUsed.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == chartId);

            _unitOfWork.TachographChartDistancePoints.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == chartId);

            _unitOfWork.GpsDataRepository.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == chartId);

            _unitOfWork.DriverPlaces.DeleteByExpression(x =>
               x.DriverTachographChartEntityId == chartId);

            _unitOfWork.DriverTachographCharts.DeleteByExpression(x =>
                x.DriverTachographChartEntityId == chartId);
        }

        /// <summary>
        /// Returns one light row per chart of the driver with its day bounds and violation flags.
        /// Charts with no driver are excluded. A chart with no violations row reports every flag as
        /// false, because each flag is guarded by the null check.
        /// </summary>
        public List<TachographChartViolationsLightDto> LoadChartViolations(Driver driver)
        {
            // Tracking is switched off for the duration of the using block, as the results are
            // only read.
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.DriverTachographCharts
                    .IncludeRelation(x => x.Violations)
                    .GetAll()
                    .Where(x => x.DriverEntityId.HasValue && x.DriverEntityId.Value == driver.DriverId.Value)
                    .Select(x =>
                    new TachographChartViolationsLightDto
                    {
                        DayStartDate = x.DayStartDate,
                        DayEndDate = x.DayEndDate,

                        ActivitiesPeriodViolation = x.Violations != null && x.Violations.ActivitiesPeriodViolation,
                        DayExceededViolation = x.Violations != null && x.Violations.DayExceededViolation,
                        DirtyChart = x.Violations != null && x.Violations.DirtyChart,
                        MultipleChartsUsed = x.Violations != null && x.Violations.MultipleChartsUsed,
                        NameOrSurnameViolation = x.Violations != null && x.Violations.NameOrSurnameViolation,
                        NotSupportedChart = x.Violations != null && x.Violations.NotSupportedChart,
                        RegistrationNumberViolation = x.Violations != null && x.Violations.RegistrationNumberViolation,
                        OdometerStartViolation = x.Violations != null && x.Violations.OdometerStartViolation,
                        OdometerEndViolation = x.Violations != null && x.Violations.OdometerEndViolation,
                        StartDateViolation = x.Violations != null && x.Violations.StartDateViolation,
                        EndDateViolation = x.Violations != null && x.Violations.EndDateViolation,
                        StartPlaceViolation = x.Violations != null && x.Violations.StartPlaceViolation,
                        EndPlaceViolation = x.Violations != null && x.Violations.EndPlaceViolation,
                        SwitchViolation = x.Violations != null && x.Violations.SwitchViolation,
                        TimeMismatchViolation = x.Violations != null && x.Violations.TimeMismatchViolation,
                        BeginCountryViolation = x.Violations != null && x.Violations.BeginCountryViolation,
                        EndCountryViolation = x.Violations != null && x.Violations.EndCountryViolation,
                        MissingActivitiesViolation = x.Violations != null && x.Violations.MissingActivitiesViolation
                    }).ToList();
            }
        }

        /// <summary>
        /// Lists a driver's charts lying wholly inside the range: both range ends are converted to
        /// UTC and compared with the stored day bounds. ChartDate is the local calendar day of the
        /// chart start. Example: a chart from 22:00 to 06:00 is included only if both its start and
        /// its end fall within the range.
        /// </summary>
        public List<TachographChartDetailsModel> LoadChartBasicInfo(DateTime startDate, DateTime endDate,
            int driverId)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var startDateUtc = startDate.ConvertToUniversalTime();
                var endDateUtc = endDate.ConvertToUniversalTime();

                // ToList ends the database query before the Select, so ConvertToLocalTime is
                // applied to loaded rows.
                return _unitOfWork.DriverTachographCharts.GetAll()
                    .Where(y =>
                        y.DayStartDate >= startDateUtc &&
                        y.DayEndDate <= endDateUtc &&
                        y.DriverEntityId.HasValue &&
                        y.DriverEntityId.Value == driverId)
                    .ToList()
                    .Select(q => new TachographChartDetailsModel
                    {
                        ChartDate = q.DayStartDate.ConvertToLocalTime().Date,
                        TachographChartId = q.DriverTachographChartEntityId,
                        DayStartDate = q.DayStartDate,
                        DayEndDate = q.DayEndDate
                    }).ToList();
            }
        }

        /// <summary>
        /// Finds charts that have an activity starting or ending inside the range and were used
        /// with the given vehicle. It returns one model per matching vehicle-used row, with day
        /// bounds taken from that vehicle's use, not the chart's day. Example: a chart where the
        /// vehicle was used 08:00 to 10:00 and again 14:00 to 16:00 yields two models with the same
        /// chart id.
        /// </summary>
        public List<TachographChartDetailsModel> LoadChartBasicInfoForVehicle(DateTime startDate, DateTime endDate,
            int vehicleIdentificationId)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var startDateUtc = startDate.ConvertToUniversalTime();
                var endDateUtc = endDate.ConvertToUniversalTime();

                // An activity counts when its start or its end lies in the range; an activity
                // spanning the whole range, with both ends outside it, does not.
                var chartsEntities = PrepareTachographChartsQuery()
                    .Where(x => x.Activities.Any(y => y.StartTime >= startDateUtc && y.StartTime <= endDateUtc || y.EndTime >= startDateUtc && y.EndTime <= endDateUtc) &&
                                x.VehiclesUsed.Any(y => y.VehicleIdentificationEntityId == vehicleIdentificationId))
                    .ToList();

                var chartModels = new List<TachographChartDetailsModel>();

                foreach (var entity in chartsEntities)
                {
                    foreach (var vehicle in entity.VehiclesUsed.Where(y =>
                        y.VehicleIdentificationEntityId == vehicleIdentificationId))
                    {
                        chartModels.Add(new TachographChartDetailsModel
                        {
                            TachographChartId = entity.DriverTachographChartEntityId,
                            ChartDate = entity.DayStartDate.ConvertToLocalTime().Date,
                            DayStartDate = vehicle.StartTime,
                            DayEndDate = vehicle.EndTime
                        });
                    }
                }

                return chartModels;
            }
        }

        /// <summary>
        /// Returns models for charts with an activity of one of the given drivers starting or
        /// ending in the range, one model per vehicle used, sorted by the vehicle-use start. A null
        /// or empty driver list returns an empty list without querying.
        /// </summary>
        public List<TachographChartDetailsModel> LoadChartDetails(DateTime startDate, DateTime endDate,
            List<Driver> drivers)
        {
            if (drivers == null || drivers.Count == 0)
            {
                return new List<TachographChartDetailsModel>();
            }

            var driverIds = drivers.Select(d => d.DriverId.Value).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var startDateUtc = startDate.ConvertToUniversalTime();
                var endDateUtc = endDate.ConvertToUniversalTime();

                var chartsEntities = PrepareTachographChartsQuery()
                    .Where(x => x.Activities.Any(
                        y => (y.StartTime >= startDateUtc && y.StartTime <= endDateUtc ||
                              y.EndTime >= startDateUtc && y.EndTime <= endDateUtc) &&
                             driverIds.Contains(y.DriverEntityId))).ToList();

                return PrepareChartDetailsModels(chartsEntities, drivers)
                    .OrderBy(x => x.DayStartDate).ToList();
            }
        }

        /// <summary>
        /// Loads the listed charts. A model gets the given driver only when its vehicle-used row's
        /// card is one of that driver's cards; otherwise its Driver is null.
        /// </summary>
        public List<TachographChartDetailsModel> LoadChartDetails(Driver driver, List<long> chartIds)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var chartsEntities = PrepareTachographChartsQuery().Where(x => chartIds.Contains(x.DriverTachographChartEntityId)).ToList();
                return PrepareChartDetailsModels(chartsEntities, new List<Driver> {driver}) ;
            }
        }

        /// <summary>
        /// With no driver list, the models take their driver from the chart's own driver relation,
        /// so the query is built with includeDriver set.
        /// </summary>
        public List<TachographChartDetailsModel> LoadChartDetails(List<long> chartIds)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var chartsEntities = PrepareTachographChartsQuery(true).Where(x => chartIds.Contains(x.DriverTachographChartEntityId)).ToList();
                return PrepareChartDetailsModels(chartsEntities);
            }
        }

        /// <summary>
        /// Returns the first model of the earliest chart of the driver starting strictly after the
        /// given start, or null when there is none. Every later chart is loaded before First is
        /// taken. Because models are built per vehicle used, the result describes that chart's
        /// first vehicle-used row; if that chart has none, no model is built and First throws.
        /// </summary>
        public TachographChartDetailsModel LoadNextChartDetails(Driver driver, DateTime prevChartStartDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var chartEntity = PrepareTachographChartsQuery(true)
                    .Where(y => y.DayStartDate > prevChartStartDate && y.DriverEntityId.HasValue && y.DriverEntityId.Value == driver.DriverId.Value)
                    .OrderBy(x => x.DayStartDate).ToList();

                if (!chartEntity.Any())
                {
                    return null;
                }

                return PrepareChartDetailsModels(chartEntity).First();
            }
        }

        /// <summary>
        /// Mirror of LoadNextChartDetails: charts starting strictly before the given start, newest
        /// first, so the result comes from the latest such chart.
        /// </summary>
        public TachographChartDetailsModel LoadPrevChartDetails(Driver driver, DateTime nextChartStartDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var chartEntity = PrepareTachographChartsQuery(true)
                    .Where(y => y.DayStartDate < nextChartStartDate && y.DriverEntityId.HasValue && y.DriverEntityId.Value == driver.DriverId.Value)
                    .OrderByDescending(x => x.DayStartDate).ToList();

                if (!chartEntity.Any())
                {
                    return null;
                }

                return PrepareChartDetailsModels(chartEntity).First();
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds the shared chart query including vehicles used (with vehicle identification and
        /// driver card), violations, activities (with vehicle identification), distance points,
        /// country changes and driver places. The driver relation is requested only when
        /// includeDriver is true, for callers that pass no driver list to
        /// PrepareChartDetailsModels.
        /// </summary>
        private IQueryable<DriverTachographChartEntity> PrepareTachographChartsQuery(bool includeDriver = false)
        {
            var query = 
                _unitOfWork.DriverTachographCharts
                .IncludeRelation(x => x.VehiclesUsed.Select(y => y.VehicleIdentification))
                .IncludeRelation(x => x.VehiclesUsed.Select(y => y.DriverCard))
                .IncludeRelation(x => x.Violations)
                .IncludeRelation(x => x.Activities.Select(y => y.VehicleIdentification))
                .IncludeRelation(x => x.DistancePoints)
                .IncludeRelation(x => x.CountryChanges)
                .IncludeRelation(x => x.DriverPlaceEntities);

            if (includeDriver)
            {
                query.IncludeRelation(x => x.Driver);
                query.IncludeRelation(x => x.Driver.DriverCards);
            }

            return query.GetAll();

        }
        /// <summary>
        /// Builds one model per vehicle-used row, so a chart with no vehicles used yields no model
        /// and a chart with three yields three. Day bounds, odometers and distance come from that
        /// vehicle row, while activities, all vehicles used, points, country changes and places are
        /// copied from the whole chart into every model. With a driver list, the driver is the one
        /// holding the row's card, or null.
        /// </summary>
        private List<TachographChartDetailsModel> PrepareChartDetailsModels(List<DriverTachographChartEntity> loadedCharts, List<Driver> drivers = null)
        {
            var charts = new List<TachographChartDetailsModel>();

            foreach (var entity in loadedCharts)
            {
                foreach (var vehicleUsed in entity.VehiclesUsed)
                {
                    var chart = new TachographChartDetailsModel
                    {
                        TachographChartId = entity.DriverTachographChartEntityId,
                        ScannedTachographChartsId = entity.ScannedImageId,
                        Violations = entity.Violations?.ConvertToModel(),
                        DayStartDate = vehicleUsed.StartTime,
                        DayEndDate = vehicleUsed.EndTime,
                        ChartDate = entity.DayStartDate.ConvertToLocalTime().Date,
                        Driver = drivers != null ? drivers.FirstOrDefault(d =>
                                        d.DriverCards.Any(y => y.DriverCardId == vehicleUsed.DriverCardEntityId)) :
                                    entity.Driver.ConvertToBusinessObject(),

                        ActivitiesFromChart = new List<Containers.DriverActivity.DriverActivity>(),
                        NoonShift = TimeSpan.FromTicks(entity.NoonShiftTicks),
                        Vehicle = vehicleUsed.VehicleIdentification?.ConvertToBusinessObject().RegistrationNumber?.AliasOfRegistrationNumber,
                        VehicleOdometerBegin = vehicleUsed.OdometerBegin,
                        VehicleOdometerEnd = vehicleUsed.OdometerEnd,
                        DistanceFromTachographChart = vehicleUsed.DistanceFromTachographChart,
                        IsClosed = entity.IsClosed,
                        AddManualEntryOnDayStart = entity.AddManualEntryOnDayStart,
                        AddManualEntryOnDayEnd = entity.AddManualEntryOnDayEnd,
                        TachographStatus = (TachographStatus)entity.TachographStatus,
                        DistancePoints = new List<TachographChartDistance>(),
                        DistanceCircleCenterX = entity.DistanceCircleCenterX,
                        DistanceCircleCenterY = entity.DistanceCircleCenterY,
                        DistanceCircleStartPointsRadius = entity.DistanceCircleStartPointsRadius,
                        DistanceCircleEndPointsRadius = entity.DistanceCircleEndPointsRadius,
                        CreatedDate = entity.Created,
                        ModifiedDate = entity.Modified,
                        TachographType = TachographType.Analog
                    };

                    // VehiclesUsedFromChart lists every vehicle of the chart sorted by start time,
                    // not just the one this model stands for.
                    if (entity.VehiclesUsed != null && entity.VehiclesUsed.Any())
                    {
                        chart.VehiclesUsedFromChart = entity.VehiclesUsed
                                                .OrderBy(x => x.StartTime)
                                                .Select(x => x.ConvertToBusinessObject())
                                                .ToList();
                    }

                    if (entity.Activities != null && entity.Activities.Any())
                    {
                        // Activities are sorted by start time; when a chart has none, the empty
                        // list set in the initializer is kept.
                        chart.ActivitiesFromChart = entity.Activities
                            .OrderBy(x => x.StartTime)
                            .Select(x => x.ConvertToBusinessObject())
                            .ToList();
                    }

                    if (entity.DistancePoints != null && entity.DistancePoints.Any())
                    {
                        chart.DistancePoints = entity.DistancePoints.Select(x => new TachographChartDistance
                        {
                            IsStart = x.IsStartPoint,
                            PositionX = x.PositionX,
                            PositionY = x.PositionY
                        }).ToList();
                    }

                    if (entity.CountryChanges != null && entity.CountryChanges.Any())
                    {
                        chart.CountryChanges = entity.CountryChanges.Select(x => x.ConvertToBusinessObject()).ToList();
                    }

                    // Only the first begin place and the first end place are used, and their
                    // nation codes are resolved through the countries dictionary.
                    var beginCountry = entity.DriverPlaceEntities
                        ?.FirstOrDefault(x => x.EntryType == (int) DriverPlace.PlaceEntryType.Begin);

                    var endCounry = entity.DriverPlaceEntities
                        ?.FirstOrDefault(x => x.EntryType == (int) DriverPlace.PlaceEntryType.End);

                    if (beginCountry != null)
                    {
                        chart.BeginCountry = _countriesDictionary.GetCountryByCode(beginCountry.NationCode);
                    }

                    if (endCounry != null)
                    {
                        chart.EndCountry = _countriesDictionary.GetCountryByCode(endCounry.NationCode);
                    }

                    charts.Add(chart);
                }
            }

            return charts;
        }

        /// <summary>
        /// Picks the scan record for a file name. It returns null when no record has that name, and
        /// the first record when the file is not in the to-process folder. Otherwise it returns the
        /// first record whose stored MD5 hash matches the file's bytes, trying records with
        /// IsFileDeleted false before true, or null if none match.
        /// </summary>
        private ScannedTachographChartsEntity GetScannedTachographCharts(string fileName)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var existingScannedCharts =
                    _unitOfWork.ScannedTachographCharts.Find(x => x.FileName == fileName);
                // The path is built, and its folder created, before the record check, so the
                // folder is created even for a file name that has no record.
                var chartFullFileName = GetFullInProgressFilePath(fileName);

                if (existingScannedCharts == null || !existingScannedCharts.Any())
                {
                    return null;
                }

                if (!File.Exists(chartFullFileName))
                {
                    return existingScannedCharts.First();
                }

                foreach (var scannedTachoChart in existingScannedCharts.OrderBy(x => x.IsFileDeleted))
                {
                    // Each candidate is checked against the whole file's bytes with VerifyHash,
                    // and the first match ends the search.
                    var md5Helper = new Md5();
                    var hashedFile = File.ReadAllBytes(chartFullFileName);
                    if (!md5Helper.VerifyHash(hashedFile, scannedTachoChart.FileHash))
                    {
                        continue;
                    }

                    return scannedTachoChart;
                }

                return null;
            }
        }

        /// <summary>
        /// Builds the scans directory, then the to-process folder name, then the file name, joined
        /// with backslashes, and creates the folder if it is absent.
        /// </summary>
        private string GetFullInProgressFilePath(string fileName)
        {
            var fullFileDirectoryName = _modelCreator.Create<ScansFileDirectoryStorageConfiguration, ConfigurationName>().Value +
                                      "\\" + ScansFileDirectoryStorageConfiguration.ToProcessFolderName;
            _fileStoreCreator.CreateDirectoryIfNotExist(fullFileDirectoryName);
            return fullFileDirectoryName + "\\" + fileName;
        }

        /// <summary>
        /// Writes the chart image as a bitmap named after the chart id in the scans directory
        /// itself, creating that directory first if needed.
        /// </summary>
        private void SaveChartImage(LoadedTachoChartInfo processedChart, long savedChartEntityId)
        {
            var fullFileDirectoryName = _modelCreator.Create<ScansFileDirectoryStorageConfiguration, ConfigurationName>().Value;
            var chartImageFileName = savedChartEntityId + ".bmp";
            _fileStoreCreator.CreateDirectoryIfNotExist(fullFileDirectoryName);

            processedChart.ChartImage.Save(fullFileDirectoryName + "\\" + chartImageFileName,
                System.Drawing.Imaging.ImageFormat.Bmp);
        }

        #endregion
    }
}
