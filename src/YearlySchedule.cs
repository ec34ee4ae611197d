/*
 * Fires a job at a time of day on listed calendar dates each year. It reuses DailySchedule's range
 * check and one-minute window and changes only the target. Only Month and Day of each entry in
 * Dates are used; its year and time of day are ignored.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;
    using System.Collections.Generic;
    using Utils.Common;

    /// <inheritdoc />
    /// <summary>
    /// 年任务对象
    /// </summary>
    [Serializable]
    public class YearlySchedule : DailySchedule
    {
        /// <summary>
        /// Dates集合对象
        /// </summary>
        private IList<DateTime> m_dates;

        public YearlySchedule(Time time, IList<DateTime> dates, IDateTime dateTime) : base(time, dateTime)
        {
            Dates = dates;
        }

        /// <summary>
        /// Runs against the system clock.
        /// </summary>
        public YearlySchedule(Time time, IList<DateTime> dates) : this(time, dates, new SystemDateTime())
        {
        }

        /// <summary>
        /// 获取或设置 执行任务的Datetime集合
        /// </summary>
        public IList<DateTime> Dates
        {
            get => m_dates;

            private set => m_dates = value;
        }

        /// <inheritdoc />
        public override ScheduleType Type => ScheduleType.Yearly;

        /// <inheritdoc />
        protected override DateTime ScheduleTime(DateTime now)
        {
            foreach (var date in Dates)
            {
                // The first date whose month and day match today wins. If none match, MinValue
                // makes the base check fail.
                var adjustDay = GetAdjustDay(now, date.Day);
                if (now.Day == adjustDay && now.Month == date.Month)
                {
                    return new DateTime(now.Year, date.Month, adjustDay, Time.Hour, Time.Minute, Time.Second);
                }
            }

            return DateTime.MinValue;
        }

        private static int GetAdjustDay(DateTime now, int day)
        {
            // Only February days are clamped: 29 February in Dates fires on the 28th in a year
            // that is not a leap year and on the 29th in a leap year. Other months need no clamp,
            // since a DateTime day never exceeds the length of its month.
            if (now.Month != 2)
            {
                return day;
            }

            if (Helper.IsLeapYear(now.Year))
            {
                return day > 29 ? 29 : day;
            }

            return day > 28 ? 28 : day;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"{Type.ToString()},Dates: ({string.Join(",", Dates)}),Time: ({Time.ToString()})";
        }
    }
}
