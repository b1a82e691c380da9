/*
 * Computes a trip's default rate date from three settings captured at construction: a day-type
 * code, a count, and the month the calculation starts from. GetDefaultRateDate picks a base date,
 * adds count months and takes the first of that month. The day type then selects a day in that
 * month, or replaces the result with an offset from trip end, the calculation date or now.
 * IsDynamicDate and DependsOnCalculationDate let callers tell whether the result depends on trip
 * dates or the calculation date.
 */
using System;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Trips {

    public class TripRateDateSetter
    {
        /// <summary>
        /// Raw int of the day-type setting, compared with TripDaysConfigurationTypeEnum members
        /// cast to int. For the day-in-month types the value itself is used as the day number.
        /// </summary>
        readonly int _tripDaysTypeConfigurationValue;
        /// <summary>
        /// Serves as months to add for month-based day types and as days to add for OnTripEnd,
        /// AfterCalculationDate and DynamicDate.
        /// </summary>
        readonly int _tripDaysCountConfigurationValue;
        readonly TripMonthType _monthConfiguration;

        public TripRateDateSetter(TripDaysTypeConfigurationBase tripDaysTypeConfiguration, ConfigurationValueBase<int> tripDaysCountConfiguration, TripMonthType monthConfiguration)
        {
            _tripDaysTypeConfigurationValue = tripDaysTypeConfiguration.Value;
            _tripDaysCountConfigurationValue = tripDaysCountConfiguration.Value;
            _monthConfiguration = monthConfiguration;
        }

        /// <summary>
        /// The DynamicDate day type alone does not make this true; only the two trip-dependent day
        /// types or a trip-based month setting do.
        /// </summary>
        public bool IsDynamicDate()
        {
            return _tripDaysTypeConfigurationValue == (int)TripDaysConfigurationTypeEnum.OnTripEnd
                || _tripDaysTypeConfigurationValue == (int)TripDaysConfigurationTypeEnum.AfterCalculationDate
                || _monthConfiguration == TripMonthType.FromTripStart
                || _monthConfiguration == TripMonthType.FromTripEnd;
        }

        public bool DependsOnCalculationDate()
        {
            return _tripDaysTypeConfigurationValue == (int)TripDaysConfigurationTypeEnum.AfterCalculationDate;
        }

        public DateTime GetDefaultRateDate(DateTime tripStartDate, DateTime tripEndDate, DateTime tripCalculationDate)
        {
            int tripDaysCountConfigurationValue = _tripDaysCountConfigurationValue;
            // FromCurrentMonth uses today, FromTripStart uses the trip start, and any other month
            // setting falls back to the trip end.
            DateTime baseDate = _monthConfiguration == TripMonthType.FromCurrentMonth ? DateTime.Now.Date : (_monthConfiguration == TripMonthType.FromTripStart ? tripStartDate : tripEndDate);

            // AddMonths clamps the day, e.g. 31 January plus one month lands at the end of
            // February. Only the year and month are kept next.
            DateTime probableDateWithAddedMonths = baseDate.AddMonths(tripDaysCountConfigurationValue);
            // Starts at the first of the target month, e.g. base 15 March with count 2 gives 1
            // May. Day types that no case matches return this date.
            DateTime probableDate = new DateTime(probableDateWithAddedMonths.Year, probableDateWithAddedMonths.Month, 1);

            switch (_tripDaysTypeConfigurationValue)
            {
                case (int)TripDaysConfigurationTypeEnum.FirstDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.SecondDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.ThirdDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.FourthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.FifthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.SixthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.SeventhDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.EigthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.NinthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.EleventhDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwelvethDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.ThirteenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.FourteenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.FifteenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.SixteenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.SeventeenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.EighteenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.NineteenthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentiethDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentyFirstDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentySecondDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentyThirdDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentyFourthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentyFifthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentySixthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentySeventhDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.TwentyEigthDayInProbableMonth:
                    // The enum value is taken as the day number: value 5 adds 4 days to the first,
                    // giving the 5th.
                    probableDate = probableDate.AddDays(_tripDaysTypeConfigurationValue - 1);
                    break;

                case (int)TripDaysConfigurationTypeEnum.TwentyNinthDayInProbableMonth:
                case (int)TripDaysConfigurationTypeEnum.ThirtiethDayInProbableMonth:
                    // Days 29 and 30 fall back to the month's last day when the month is shorter,
                    // e.g. value 30 in a 28-day February gives the 28th.
                    if (DateTime.DaysInMonth(probableDateWithAddedMonths.Year, probableDateWithAddedMonths.Month) < _tripDaysTypeConfigurationValue)
                    {
                        probableDate = GetLastDateTimeInMonth(probableDateWithAddedMonths.Year, probableDateWithAddedMonths.Month);
                    }
                    else
                    {
                        probableDate = probableDate.AddDays(_tripDaysTypeConfigurationValue - 1);
                    }

                    break;

                case (int)TripDaysConfigurationTypeEnum.LastDayOfProbableMonth:
                    // Gives the actual last day whatever the month length.
                    probableDate = GetLastDateTimeInMonth(probableDateWithAddedMonths.Year, probableDateWithAddedMonths.Month);
                    break;

                case (int)TripDaysConfigurationTypeEnum.OnTripEnd:
                    {
                        // Trip end is converted to local time before count days are added and the
                        // time is dropped; the month setting and base date are ignored.
                        var dateTime = tripEndDate.ConvertToLocalTime();
                        dateTime = dateTime.AddDays(tripDaysCountConfigurationValue);
                        probableDate = dateTime.Date;
                    }
                    break;

                case (int)TripDaysConfigurationTypeEnum.AfterCalculationDate:
                    {
                        // The calculation date is used as given, with no local-time conversion.
                        var dateTime = tripCalculationDate.AddDays(tripDaysCountConfigurationValue);
                        probableDate = dateTime.Date;
                    }
                    break;

                case (int)TripDaysConfigurationTypeEnum.DynamicDate:
                    {
                        // Based on the current clock, so the result changes from one call to the
                        // next.
                        var dateTime = DateTime.Now;
                        dateTime = dateTime.AddDays(tripDaysCountConfigurationValue);
                        probableDate = dateTime.Date;
                        break;
                    }
            }

            return probableDate;
        }

        DateTime GetLastDateTimeInMonth(int year, int month)
        {
            // DaysInMonth accounts for leap years, giving the 29th in a leap February.
            return new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }
    }
}
