/*
 * Computes a company reputation index for a date range from per-driver daily tallies. The
 * parameterless overload uses the twelve months ending today and every driver loaded from storage.
 * Violations for all drivers are loaded once in UTC and then split per driver and converted to
 * local calendar dates. For each driver, every day of the range is checked for an active contract,
 * and the violations that cover that day are turned into weights by a charge factory. The company
 * CWPN divides a weighted violation sum by the average number of contracted drivers per day. The
 * cancellation token is checked before each driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Unity;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.ViolationsCharges.Factories;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public class CompanyReputationIndexModel
    {
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IViolationRetriever _violationRetriever;
        private readonly IUnityContainer _unityContainer;
        private readonly CancellationToken _cancellationToken;

        public CompanyReputationIndexModel(IModelCreator modelCreator, IUnityContainer unityContainer, IUnitOfWorkFactory unitOfWorkFactory, IViolationRetriever violationRetriever,
                                           CancellationToken cancellationToken)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _violationRetriever = violationRetriever;
            _unityContainer = unityContainer;
            _cancellationToken = cancellationToken;
        }

        public CompanyReputationIndex GetCompanyReputationIndex()
        {
            // The start is twelve months back plus one day, so an end on the 15th gives a start on
            // the 16th a year earlier, and the inclusive span is exactly twelve months.
            DateTime endDate = DateTime.Now.Date;
            DateTime startDate = endDate.AddMonths(-12).AddDays(1);
            List<Containers.Driver.Driver> drivers = LoadAllDrivers();
            return GetCompanyReputationIndex(startDate, endDate, drivers);
        }

        public CompanyReputationIndex GetCompanyReputationIndex(DateTime startDate, DateTime endDate, List<Containers.Driver.Driver> drivers)
        {
            var driversViolationDetails = GetDetailsForDriversInPeriod(drivers, startDate, endDate);
            // Total contract-days over all drivers; for example, three drivers each contracted all
            // 365 days give 1095.
            int driversInPeriodSum = driversViolationDetails.Sum(x => x.DaysWithContractInPeriod);
            // The +1 makes both ends inclusive, so equal start and end dates give 1 day.
            double daysInPeriod = (endDate - startDate).TotalDays + 1;
            // Returns 0 when there are no days or no contract-days, which avoids a division by
            // zero. Worked example: LBPN sum 4 and LPN sum 6 give 4 + 6/3 = 6, and the LPN sum is
            // cast to double first, so nothing is truncated. With 730 contract-days over 365 days
            // there are 2 average drivers, so CWPN is 6 / 2 = 3.
            double calculatedCompanyWeightPerNumberDaysValue = (daysInPeriod <= 0 || driversInPeriodSum <= 0)
                ? 0 : ((double)driversViolationDetails.Sum(x => x.LBPN) + (double)driversViolationDetails.Sum(x => x.LPN) / 3)
                      / (driversInPeriodSum / daysInPeriod);

            // LNN is only summed here and takes no part in CWPN.
            var companyViolationIndex = new CompanyReputationIndex
            {
                DaysInPeriod = (int)daysInPeriod,
                PeriodStartTime = startDate,
                PeriodEndTime = endDate,
                LNN = driversViolationDetails.Sum(x => x.LNN),
                CWPN = Math.Round(calculatedCompanyWeightPerNumberDaysValue, 2, MidpointRounding.AwayFromZero),
                DriversViolationDetails = driversViolationDetails
            };
            return companyViolationIndex;
        }

        /// <summary>
        /// Pairs a violation with its start and end converted to local dates with the time removed,
        /// so they compare directly with the midnight values of the day loop.
        /// </summary>
        private class DriverViolationDetails
        {
            public DateTime ViolationStartDateInLocal { get; set; }
            public DateTime ViolationEndDateInLocal { get; set; }
            public IDriverViolation Violation { get; set; }
        }

        /// <summary>
        /// Consumes driverViolations: each violation is removed on the first looped day it covers,
        /// so a multi-day violation counts once. One that began before startDate is counted on
        /// startDate. When endDate is before startDate, the loop never runs and every counter stays
        /// zero.
        /// </summary>
        private DriverReputationIndex GetDetailsForDriver(Containers.Driver.Driver driver, DateTime startDate, DateTime endDate, bool combinePenalties,
                                                          List<DriverViolationDetails> driverViolations)
        {
       

            var driverDetails = new DriverReputationIndex(driver);
            var companyViolationChargeFactory = new DriverRelatedViolationCompanyChargeFactory(driver, combinePenalties, _modelCreator);

            var driverContractModel = new DriverContractReaderModel(_unitOfWorkFactory, driver);
            for (DateTime day = startDate; day <= endDate; day = day.AddDays(1))
            {
                //jeśli w danym dniu istnieje kontrakt, to zwiększ licznik dni z kontraktem
                bool isActiveContractInDay = !driverContractModel.Contracts.Any() || driverContractModel.FindActiveContract(day) != null;
                // A driver with no contracts at all is treated as contracted on every day.
                if (isActiveContractInDay)
                {
                    driverDetails.DaysWithContractInPeriod++;
                }

                List<DriverViolationDetails> violationsInDay = driverViolations
                    .Where(x => x.ViolationStartDateInLocal <= day && x.ViolationEndDateInLocal >= day).ToList();
                violationsInDay.ForEach(x => driverViolations.Remove(x));
                var violationWeightsInDay = violationsInDay.Select(x => companyViolationChargeFactory.CreateCharge(x.Violation).ViolationWeight).ToList();
                // Weights on days without an active contract go to the out-of-scope counters,
                // which CWPN ignores.
                violationWeightsInDay.ForEach(x => driverDetails.AddViolationWeight(x, !isActiveContractInDay));
            }
            return driverDetails;
        }

        private List<DriverReputationIndex> GetDetailsForDriversInPeriod(List<Containers.Driver.Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var driversViolationDetails = new List<DriverReputationIndex>();
            // Read once and passed to every driver's charge factory.
            bool combinePenalties = _modelCreator.Create<CombineViolationPenaltiesConfiguration, ConfigurationName>().Value;
             
            // A single load covers all drivers. The end is widened with ToDayLastTime so the final
            // local day is included before the UTC conversion.
            var violations = _violationRetriever.LoadCalculation(drivers, startDate.ConvertToUniversalTime(),
                endDate.ToDayLastTime().ConvertToUniversalTime(), true).Violations.ToList();

            foreach (var driver in drivers)
            {
                // Throws OperationCanceledException, and the results already built for earlier
                // drivers are discarded.
                if (_cancellationToken.IsCancellationRequested)
                    _cancellationToken.ThrowIfCancellationRequested();

                // Matches on DriverId cast to int, and keeps only this driver's violations as
                // local-date spans.
                var driverViolations = violations.Where(x => x.DriverId == (int) driver.DriverId).Select(x => new DriverViolationDetails
                {
                    ViolationStartDateInLocal = x.Violation.ViolationStartTime.ConvertToLocalTime().Date,
                    ViolationEndDateInLocal = x.Violation.ViolationEndTime.ConvertToLocalTime().Date,
                    Violation = x.Violation
                }).ToList();
                driversViolationDetails.Add(GetDetailsForDriver(driver, startDate, endDate, combinePenalties, driverViolations));
            }
            return driversViolationDetails;
        }

        private List<Containers.Driver.Driver> LoadAllDrivers()
        {
            // ToList materializes the drivers before the connection is disposed at the end of the
            // using block.
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverStorage = new DriverStorage(connection);
                return driverStorage.LoadAll(false).ToList();
            }
        }
    }
}
