/*
 * Checks when each schedule kind reports itself due through IsTimeToRunning, with each schedule
 * built over a FakeDateTime that DueAt sets before every check. The cases cover the window around
 * the set time, the start and end bounds, lists of weekdays, days of the month clamped to the
 * month's length, dates that ignore their year, and a custom moment that is due only once.
 */
namespace PELDEBEX.Library.Schedule.Tests
{
    using System;

    using Xunit;

    /// <summary>
    /// When each kind of schedule is due, read through a fixed clock.
    /// </summary>
    public class ScheduleTests
    {
        private readonly FakeDateTime m_clock = new FakeDateTime();

        /// <summary>
        /// The default lastRunTime is DateTime.MinValue, so a schedule checked without one counts
        /// as never run.
        /// </summary>
        private bool DueAt(ISchedule schedule, DateTime now, DateTime lastRunTime = default(DateTime))
        {
            m_clock.Now = now;
            return schedule.IsTimeToRunning(lastRunTime);
        }

        [Fact]
        public void DailyIsDueOnceInsideTheMinuteAroundItsTime()
        {
            var daily = new DailySchedule(new Time(10, 0), m_clock);

            // Both 10:00:30 and 9:59:10 fall inside the window around 10:00, while 10:01:30 is
            // outside it.
            Assert.True(DueAt(daily, new DateTime(2026, 3, 10, 10, 0, 30)));
            Assert.True(DueAt(daily, new DateTime(2026, 3, 10, 9, 59, 10)));
            Assert.False(DueAt(daily, new DateTime(2026, 3, 10, 10, 1, 30)));
            // A run at 10:00:30 the same day keeps 10:00:50 from being due again, but the same
            // time on the next day is due.
            Assert.False(DueAt(daily, new DateTime(2026, 3, 10, 10, 0, 50), new DateTime(2026, 3, 10, 10, 0, 30)));
            Assert.True(DueAt(daily, new DateTime(2026, 3, 11, 10, 0, 30), new DateTime(2026, 3, 10, 10, 0, 30)));
        }

        [Fact]
        public void DailyIsNotDueOutsideStartAndEndTime()
        {
            var daily = new DailySchedule(new Time(10, 0), m_clock)
            {
                StartTime = new DateTime(2026, 3, 10),
                EndTime = new DateTime(2026, 3, 20)
            };

            // The bounds are dates at midnight, so 10:00 on 20 March is already past EndTime and
            // is not due.
            Assert.False(DueAt(daily, new DateTime(2026, 3, 9, 10, 0, 0)));
            Assert.True(DueAt(daily, new DateTime(2026, 3, 10, 10, 0, 0)));
            Assert.False(DueAt(daily, new DateTime(2026, 3, 20, 10, 0, 0)));
        }

        [Fact]
        public void WeeklyIsDueOnListedWeekdaysOnly()
        {
            var weekly = new WeeklySchedule(new Time(10, 0), new[] { DayOfWeek.Monday, DayOfWeek.Wednesday }, m_clock);

            // 9 March 2026 is a Monday and 11 March a Wednesday; Tuesday 10 March is not listed.
            Assert.True(DueAt(weekly, new DateTime(2026, 3, 9, 10, 0, 0)));
            Assert.True(DueAt(weekly, new DateTime(2026, 3, 11, 10, 0, 0)));
            Assert.False(DueAt(weekly, new DateTime(2026, 3, 10, 10, 0, 0)));
        }

        [Fact]
        public void MonthlyClampsDaysToTheMonthsLength()
        {
            var monthly = new MonthlySchedule(new Time(10, 0), new[] { 15, 31 }, m_clock);

            Assert.True(DueAt(monthly, new DateTime(2026, 4, 15, 10, 0, 0)));
            // Day 31 falls back to the month's last day: 30 April is due, but in May only the 31st
            // is, not the 30th.
            Assert.True(DueAt(monthly, new DateTime(2026, 4, 30, 10, 0, 0)));
            Assert.True(DueAt(monthly, new DateTime(2026, 5, 31, 10, 0, 0)));
            Assert.False(DueAt(monthly, new DateTime(2026, 5, 30, 10, 0, 0)));
            // 2028 is a leap year, so day 31 maps to 29 February and the 28th is not due; 2026 and
            // 2100 are not leap years, so there the 28th is due.
            Assert.True(DueAt(monthly, new DateTime(2028, 2, 29, 10, 0, 0)));
            Assert.False(DueAt(monthly, new DateTime(2028, 2, 28, 10, 0, 0)));
            Assert.True(DueAt(monthly, new DateTime(2026, 2, 28, 10, 0, 0)));
            Assert.True(DueAt(monthly, new DateTime(2100, 2, 28, 10, 0, 0)));
        }

        [Fact]
        public void YearlyIgnoresTheStoredYearAndClampsTwentyNinthFebruary()
        {
            // Only month and day of each date count: 4 July is due in 2026, and 29 February
            // becomes 28 February in years without it.
            var yearly = new YearlySchedule(new Time(10, 0), new[] { new DateTime(2024, 2, 29), new DateTime(2000, 7, 4) }, m_clock);

            Assert.True(DueAt(yearly, new DateTime(2026, 7, 4, 10, 0, 0)));
            // 7 April is not due, so month and day are not taken in swapped order.
            Assert.False(DueAt(yearly, new DateTime(2026, 4, 7, 10, 0, 0)));
            Assert.True(DueAt(yearly, new DateTime(2026, 2, 28, 10, 0, 0)));
            Assert.True(DueAt(yearly, new DateTime(2028, 2, 29, 10, 0, 0)));
            Assert.False(DueAt(yearly, new DateTime(2028, 2, 28, 10, 0, 0)));
        }

        [Fact]
        public void CustomIsDueOnceAtItsMoment()
        {
            var custom = new CustomSchedule(new DateTime(2026, 5, 1, 23, 59, 0), new Time(8, 30), m_clock);

            // TaskTime takes the date from the first argument and the hour and minute from the
            // Time, so 23:59 is dropped in favour of 8:30.
            Assert.Equal(new DateTime(2026, 5, 1, 8, 30, 0), custom.TaskTime);
            Assert.True(DueAt(custom, new DateTime(2026, 5, 1, 8, 30, 20)));
            // Once run at 8:30:20, the custom schedule is not due again, and the next day at the
            // same time it is not due at all.
            Assert.False(DueAt(custom, new DateTime(2026, 5, 1, 8, 30, 50), new DateTime(2026, 5, 1, 8, 30, 20)));
            Assert.False(DueAt(custom, new DateTime(2026, 5, 2, 8, 30, 20)));
        }
    }
}
