/*
 * Plain data for one settlement period: its start and end dates and the settlement type it was
 * created with. Each property raises a change notification on every assignment, including when the
 * value is unchanged.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class TimesheetSettlementPeriodConfigurationItem : PropertyChangedBase
    {
        public long ConfigurationItemId { get; set; }

        public DateTime PeriodStartDate
        {
            get => _periodStartDate;
            set
            {
                _periodStartDate = value;
                NotifyOfPropertyChange(() => PeriodStartDate);
            }
        }

        /// <summary>
        /// The end date is inclusive: the period search treats a date equal to PeriodEndDate as
        /// inside, and generated periods begin the day after the previous one ends.
        /// </summary>
        public DateTime PeriodEndDate
        {
            get => _periodEndDate;
            set
            {
                _periodEndDate = value;
                NotifyOfPropertyChange(() => PeriodEndDate);
            }
        }

        public TimesheetSettlementType SettlementType
        {
            get => _settlementType;
            set
            {
                _settlementType = value;
                NotifyOfPropertyChange(() => SettlementType);
            }
        }

        private DateTime _periodStartDate;
        private DateTime _periodEndDate;
        private TimesheetSettlementType _settlementType;
    }
}
