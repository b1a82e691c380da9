/*
 * Turns vehicle card data into a VehicleSpeedInformation. The path overload reads the card file
 * and hands the card to the CardCommon overload, which reads the vehicle identity and then picks
 * one speed source. It uses additional speed data if present, otherwise first-generation detailed
 * speed, otherwise second-generation detailed speed, otherwise an empty list. Both overloads log
 * any exception and return null, so callers see a read error and a missing card the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class VehicleSpeedLoader : IVehicleSpeedLoader
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(VehicleSpeedLoader));

        public VehicleSpeedInformation GetData(string path)
        {
            // A null or empty path returns null without logging.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            try
            {
                var cardReader = new CardReader<VehicleCard>();
                var vehicleCard = cardReader.GetData(path, true);

                if (vehicleCard == null)
                {
                    return null;
                }

                return GetData(vehicleCard);
            }
            catch (Exception exception)
            {
                _logger.Error(Resources.VehicleSpeedLoaderException, exception);
                return null;
            }
        }

        public VehicleSpeedInformation GetData(CardCommon vehicleCard)
        {
            try
            {
                if (vehicleCard == null)
                {
                    return null;
                }

                var vehicle = GetVehicle(vehicleCard);
                // Any non-null list wins here, even an empty one, so a card with an additional
                // speed section never falls through to detailed speed.
                var speedInformationWithoutFiltering = TryGetAddtionalSpeed(vehicleCard);
                if (speedInformationWithoutFiltering != null)
                {
                    // OrderBy is stable, so records that share a Minute keep the order in which
                    // they were built.
                    return new VehicleSpeedInformation(vehicle, speedInformationWithoutFiltering.OrderBy(s => s.Minute).ToList());
                }

                var speedInformation = GetSpeedInformation(vehicleCard);
                return new VehicleSpeedInformation(vehicle, speedInformation.OrderBy(s => s.Minute).ToList());
            }
            catch (Exception exception)
            {
                _logger.Error(Resources.VehicleSpeedLoaderException, exception);
                return null;
            }
        }

        private Containers.Vehicle.Vehicle GetVehicle(CardCommon vehicleCard)
        {
            var dataOverview = (DataOverview)vehicleCard[typeof(DataOverview)];
            var technicalData = (DataTechnicalData)vehicleCard[typeof(DataTechnicalData)];
            // The first-generation overview decides the generation; in the second-generation
            // branch the fetched sections go to VehicleFromCardData even if they are null.
            if (dataOverview == null)
            {
                var dataOverviewSecondGen = (DataOverviewSecondGen)vehicleCard[typeof(DataOverviewSecondGen)];
                var technicalDataSecondGen = (DataTechnicalDataSecondGen)vehicleCard[typeof(DataTechnicalDataSecondGen)];
                return VehicleFromCardData.GetVehicle(dataOverviewSecondGen, technicalDataSecondGen);
            }
            return VehicleFromCardData.GetVehicle(dataOverview, technicalData);
        }

        private List<SpeedInformation> TryGetAddtionalSpeed(CardCommon vehicleCard)
        {
            // Null from the indexer means the card has no such section, and the caller treats null
            // as "use detailed speed instead".
            var additionalSpeedData = (DataAdditionalSpeed)vehicleCard[typeof(DataAdditionalSpeed)];
            var speedInformation = new List<SpeedInformation>();
            if (additionalSpeedData == null)
            {
                return null;
            }

            SpeedInformation currentSpeedData = null;
            // Only the most recent bucket is compared, so a block whose start falls back into an
            // earlier truncated time opens a new bucket with a repeated Minute instead of merging
            // into the earlier one.
            foreach (var speedData in additionalSpeedData.fileStructure.VuAdditionalSpeedData.VuAdditionalSpeedBlocks)
            {
                // Unlike the detailed paths, which keep RawDate as is, these timestamps go through
                // ConvertToLocalTime.
                var begin = speedData.Value.SpeedBlockBeginDate.RawDate.ConvertToLocalTime();
                foreach (var speedPerSecond in speedData.Value.SpeedsPerBlock.GetBytes())
                {
                    // A new bucket starts whenever a sample's truncated time differs from the
                    // current bucket's Minute, so samples from one block can spread over several
                    // buckets.
                    if ((currentSpeedData == null) || (currentSpeedData.Minute != begin.Truncate()))
                    {
                        currentSpeedData = new SpeedInformation(begin.Truncate());
                        speedInformation.Add(currentSpeedData);
                    }

                    currentSpeedData.Speed.Add(speedPerSecond);
                    // Samples are 250 ms apart, four per second: a block of 8 bytes spans two
                    // seconds from its begin date.
                    begin = begin.AddMilliseconds(250);
                }
            }
            return speedInformation;
        }

        private List<SpeedInformation> GetSpeedInformation(CardCommon vehicleCard)
        {
            var detailedSpeedData = (DataDetailedSpeed)vehicleCard[typeof(DataDetailedSpeed)];
            var speedInformation = new List<SpeedInformation>();
            if (detailedSpeedData == null)
            {
                // Without a first-generation detailed section the result comes from the
                // second-generation reader, which returns an empty list rather than null.
                return TryGetSecondGenSpeedInformation(vehicleCard);
            }

            foreach (var speedData in detailedSpeedData.fileStructure.VuDetailedSpeedData.VuDetailedSpeedBlocks)
            {
                var begin = speedData.Value.SpeedBlockBeginDate;
                var rawSpeedsPerSecond =
                    speedData.Value.SpeedsPerSecond.GetBytes();
                // Each block becomes one record keyed by its raw begin date, with every byte
                // widened to an int speed value.
                speedInformation.Add(new SpeedInformation(begin.RawDate, rawSpeedsPerSecond.
                    Select(b => (int)b).ToList()));
            }
            return speedInformation;
        }

        private List<SpeedInformation> TryGetSecondGenSpeedInformation(CardCommon vehicleCard)
        {
            var detailedSpeedDataSecondGen = (DataDetailedSpeedSecondGen)vehicleCard[typeof(DataDetailedSpeedSecondGen)];
            var speedInformation = new List<SpeedInformation>();
            // A missing section, or a record count of zero or below, gives an empty list, so
            // GetData still returns a result with no speed records.
            if ((detailedSpeedDataSecondGen == null) || (detailedSpeedDataSecondGen.fileStructure.VuDetailedSpeedData.NoOfRecords <= 0))
            {
                return speedInformation;
            }
            foreach (var speedData in detailedSpeedDataSecondGen.fileStructure.VuDetailedSpeedData.Records.ToList())
            {
                var begin = speedData.SpeedBlockBeginDate;
                var rawSpeedsPerSecond = speedData.SpeedsPerSecond.GetBytes();
                speedInformation.Add(new SpeedInformation(begin.RawDate, rawSpeedsPerSecond.
                    Select(b => (int)b).ToList()));
            }
            return speedInformation;
        }
    }
}
