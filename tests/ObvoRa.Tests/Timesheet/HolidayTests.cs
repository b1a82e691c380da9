/*
 * Runs the holiday and free-day rules against the DataAccess fixture's company database. One test
 * stores a user holiday and asks HolidayChecker about movable, fixed, one-year and user holidays.
 * The other asks FreeDaysChecker about holidays, Sundays and a Saturday set as the week free day.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.Tests.DataAccess;
using Xunit;

namespace ObvoRa.Tests.Timesheet
{
    [Collection("DataAccess")]
    public class HolidayTests : IClassFixture<DatabaseFixture>
    {
        private readonly UnitOfWorkFactory _factory;

        public HolidayTests(DatabaseFixture databases)
        {
            _factory = new UnitOfWorkFactory(databases.Company);
        }

        [Fact]
        public void HolidayCheckerKnowsMovableFixedAndUserHolidays()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                // Committed before HolidayChecker is created, because the checker is given the
                // factory and not this unit of work, so it can see the 14 June row only once it is
                // stored.
                new UserHolidayStorage(unitOfWork).AddOrUpdate(new List<UserHoliday> { new UserHoliday { Name = "Firmowe", Date = new DateTime(2024, 6, 14) } });
                unitOfWork.Commit();
            }
            var checker = new HolidayChecker(_factory);

            // Corpus Christi is derived from this date: 31 March plus 60 days is 30 May, the date
            // asserted three lines down.
            Assert.Equal(new DateTime(2024, 3, 31), new EasterDayCalculator().GetEasterDateForYear(2024)); // Easter in March

            Assert.True(checker.IsHoliday(new DateTime(2024, 4, 1)));   // Easter Monday
            Assert.True(checker.IsHoliday(new DateTime(2024, 5, 30)));  // Corpus Christi
            Assert.False(checker.IsHoliday(new DateTime(2024, 3, 30))); // Holy Saturday
            // 12 November is a holiday in 2018 but not in 2019, so the checker must know holidays
            // tied to a single year, not only to a day and month.
            Assert.True(checker.IsHoliday(new DateTime(2018, 11, 12)));
            Assert.False(checker.IsHoliday(new DateTime(2019, 11, 12)));
            Assert.True(checker.IsHoliday(new DateTime(2024, 6, 14)));  // user holiday
            Assert.False(checker.IsHoliday(new DateTime(2024, 6, 13)));
            // from Monday 2 May 2022 back past the 1 May Sunday holiday to Friday 29 April
            Assert.Equal(new DateTime(2022, 4, 29), checker.FindFirstPreviousWorkingDayFromDate(new DateTime(2022, 5, 2), DayOfWeek.Friday));
        }

        [Fact]
        public void FreeDaysAreHolidaysSundaysAndTheWeekFreeDay()
        {
            // The returned instance is not kept; the call is made only so that it runs before
            // FreeDaysChecker is built.
            HolidayChecker.GetInstance(_factory);
            var freeDays = new FreeDaysChecker(new TimesheetConfiguration(null) { WeekFreeDay = DayOfWeek.Saturday });

            Assert.True(freeDays.IsFreeDay(new DateTime(2020, 11, 11)));  // Independence Day, a Wednesday
            Assert.False(freeDays.IsWeekAdditionalFreeDay(new DateTime(2020, 11, 11)));
            // 15 August 2020 is a Saturday, the configured WeekFreeDay. 16 August is the Sunday
            // after it, free but not the week free day. 14 August is a Friday with no holiday.
            Assert.True(freeDays.IsWeekAdditionalFreeDay(new DateTime(2020, 8, 15)));
            Assert.False(freeDays.IsWeekAdditionalFreeDay(new DateTime(2020, 8, 16)));
            Assert.True(freeDays.IsFreeDay(new DateTime(2020, 8, 16)));  // Sunday
            Assert.False(freeDays.IsFreeDay(new DateTime(2020, 8, 14)));
        }
    }
}
