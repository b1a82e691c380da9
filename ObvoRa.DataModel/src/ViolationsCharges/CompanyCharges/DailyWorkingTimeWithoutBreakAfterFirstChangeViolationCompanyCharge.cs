/*
 * Prices a violation of working without a break, choosing the tariff first by the driver's
 * contract and then by daily working time. The constructor builds a contract reader for one driver
 * through the model creator. ChargeSymbol, ViolationWeight and CalculatePenalty each look up the
 * contract active at the violation's start time. With no contract, or with a civil-law agreement
 * or self-employment, each returns a flat result. Otherwise DailyWorkingTime, compared with
 * DailyWorkingBorderLimit, picks a bracket set: 10 and 20 minutes up to the limit, 15 and 25
 * minutes above it.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 17 i 18 miedzy pierwsza a druga zmiana za brak przerwy w czasie pracy.
    /// </summary>
    public class DailyWorkingTimeWithoutBreakAfterFirstChangeViolationCompanyCharge : IViolationCharge
    {
        /// <summary>
        /// Bound to the driver given to the constructor; every member queries it again, so each
        /// read repeats the contract lookup.
        /// </summary>
        private readonly IDriverContractReaderModel _contractReader;
        /// <summary>
        /// Typed copy of Violation, filled by the setter; null until then, so the members that read
        /// it throw NullReferenceException if used earlier.
        /// </summary>
        private DailyWorkingTimeWithoutBreakViolation _violation;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="driver">Kierowca posiadający naruszenia.</param>
        /// <param name="modelCreator">Fabryka DI służąca do tworzenia modeli.</param>
        public DailyWorkingTimeWithoutBreakAfterFirstChangeViolationCompanyCharge(Driver driver, IModelCreator modelCreator)
        {
            // Contract lookups always search this driver's contracts, whichever violation is
            // assigned later.
            _contractReader = modelCreator.Create<DriverContractReaderModel, Driver>(driver);
        }

        /// <inheritdoc />
        public IDriverViolation Violation
        {
            get { return _violation; }
            // Any other violation type makes the cast throw InvalidCastException; null is accepted
            // and leaves the field null.
            set { _violation = (DailyWorkingTimeWithoutBreakViolation) value; }
        }

        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get
            {
                // The contract is chosen by the moment the violation began, not by its end or by
                // today.
                var driverContract = _contractReader.FindActiveContract(Violation.ViolationStartTime);

                // A missing contract is treated like a civil-law or self-employment contract and
                // gets 5.20 whatever the working time.
                if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment()) return "5.20";
                // The limit is inclusive: working time equal to DailyWorkingBorderLimit takes the
                // lower symbol.
                if(_violation.DailyWorkingTime <= DailyWorkingTimeWithoutBreakViolationAlgo.DailyWorkingBorderLimit) return "5.17.";
                return "5.18.";
            }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            // ReSharper disable once InconsistentNaming
            // ReSharper disable InconsistentNaming
            get
            {
                var driverContract = _contractReader.FindActiveContract(Violation.ViolationStartTime);

                // Without an active contract, or with a civil-law agreement or self-employment, no
                // weight is given.
                if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
                    return ViolationWeights.None;

                // Up to the limit, 10 to 20 minutes inclusive weighs PN and more than 20 weighs
                // BPN; under 10 falls through to None.
                if (_violation.DailyWorkingTime <= DailyWorkingTimeWithoutBreakViolationAlgo.DailyWorkingBorderLimit)
                {
                    // ReSharper disable once InconsistentNaming
                    if (_violation.ViolationSize >= TimeSpan.FromMinutes(10) && _violation.ViolationSize <= TimeSpan.FromMinutes(20)) return ViolationWeights.PN;
                    if (_violation.ViolationSize > TimeSpan.FromMinutes(20)) return ViolationWeights.BPN;
                }
                else
                {
                    // Above the limit the bounds move up by 5 minutes, so 20 minutes weighs PN
                    // here but BPN up to the limit.
                    if (_violation.ViolationSize >= TimeSpan.FromMinutes(15) && _violation.ViolationSize <= TimeSpan.FromMinutes(25)) return ViolationWeights.PN;
                    if (_violation.ViolationSize > TimeSpan.FromMinutes(25)) return ViolationWeights.BPN;
                }

                return ViolationWeights.None;
            }
            // ReSharper restore InconsistentNaming
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            var driverContract = _contractReader.FindActiveContract(Violation.ViolationStartTime);

            // A flat 300 applies in this case, and CombinePenalties has no effect on it.
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
                return 300m;

            if (_violation.DailyWorkingTime <= DailyWorkingTimeWithoutBreakViolationAlgo.DailyWorkingBorderLimit)
            {
                // The smallest bracket costs 50 whether or not penalties are combined.
                if (_violation.ViolationSize < TimeSpan.FromMinutes(10))
                    return 50m;

                // ReSharper disable once InconsistentNaming
                if(_violation.ViolationSize >= TimeSpan.FromMinutes(10) && _violation.ViolationSize <= TimeSpan.FromMinutes(20))
                {
                    if (!CombinePenalties) return 100m;
                    return 150m;
                }

                if (_violation.ViolationSize > TimeSpan.FromMinutes(20))
                {
                    if (!CombinePenalties) return 150m;
                    return 300m;
                }
            }

            else
            {
                // Uses the same amounts as the lower branch with 15- and 25-minute bounds. For
                // example, 22 minutes costs 100 here, or 150 combined, but 150 or 300 up to the
                // limit.
                if (_violation.ViolationSize < TimeSpan.FromMinutes(15))
                    return 50m;

                // ReSharper disable once InconsistentNaming
                if(_violation.ViolationSize >= TimeSpan.FromMinutes(15) && _violation.ViolationSize <= TimeSpan.FromMinutes(25))
                {
                    if (!CombinePenalties) return 100m;
                    return 150m;
                }

                if (_violation.ViolationSize > TimeSpan.FromMinutes(25))
                {
                    if (!CombinePenalties) return 150m;
                    return 300m;
                }
            }

            return 0m;
        }
    }
}
