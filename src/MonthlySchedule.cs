/*
 * Fires a job at a time of day on listed days of each month. It reuses DailySchedule's range check
 * and one-minute window and only chooses the target day. Days past the length of the current month
 * are clamped to its last day, so a 31 still fires in shorter months.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;
    using System.Collections.Generic;

    using Utils.Common;

    /// <summary>
    /// 月任务对象
    /// </summary>
    [Serializable]
    public class MonthlySchedule : DailySchedule
    {
        /// <summary>
        /// 天集合
        /// </summary>
        private IList<int> m_days;

        public MonthlySchedule(Time time, IList<int> day, IDateTime dateTime) : base(time, dateTime)
        {
            Days = day;
        }

        /// <summary>
        /// Runs against the system clock.
        /// </summary>
        public MonthlySchedule(Time time, IList<int> day) : this(time, day, new SystemDateTime())
        {
        }

        /// <summary>
        /// 获取或设置 任务执行的天集合
        /// </summary>
        public IList<int> Days
        {
            get => m_days;

            private set => m_days = value;
        }

        /// <summary>
        /// 获取任务类型
        /// </summary>
        public override ScheduleType Type => ScheduleType.Monthly;

        protected override DateTime ScheduleTime(DateTime now)
        {
            // The first entry that lands on today wins. If none does, MinValue makes the base
            // check fail, and an empty list never fires.
            foreach (var day in Days)
            {
                var adjustDay = GetAdjustDay(now, day);
                if (adjustDay == now.Day)
                {
                    return new DateTime(now.Year, now.Month, adjustDay, Time.Hour, Time.Minute, Time.Second);
                }
            }

            return DateTime.MinValue;
        }

        private static int GetAdjustDay(DateTime now, int day)
        {
            // Days 1 to 28 exist in every month. Zero or negative values pass through unchanged
            // and never equal now.Day.
            if (day < 29)
            {
                return day;
            }

            if (now.Month == 2)
            {
                if (Helper.IsLeapYear(now.Year))
                {
                    return day > 29 ? 29 : day;
                }

                return day > 28 ? 28 : day;
            }

            // Example: day 31 gives 29 in February 2024, 28 in February 2023, 30 in April and 31
            // in May. In April, entries 30 and 31 both land on the 30th, and the job runs once
            // because the loop returns on the first match.
            return now.Month == 1 || now.Month == 3 || now.Month == 5 || now.Month == 7 || now.Month == 8 || now.Month == 10 || now.Month == 12 ? (day > 31 ? 31 : day) : (day > 30 ? 30 : day);
        }

        /// <summary>
        /// 获取任务对象字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Unlike the base ToString, this leaves out StartTime and EndTime.
            return $"{Type.ToString()},Days: ({string.Join(",", Days)}),Time: ({Time.ToString()})";
        }
    }
}
