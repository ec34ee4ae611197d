/*
 * Fires a job at a time of day on listed weekdays. It reuses DailySchedule's range check and
 * one-minute window and changes only the target. ScheduleTime gives today's time when today's
 * weekday is in DayOfWeeks, or else MinValue, which lies far from any real now and so means no run
 * today.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utils.Common;

    /// <inheritdoc />
    /// <summary>
    /// 周任务对象
    /// </summary>
    [Serializable]
    public class WeeklySchedule : DailySchedule
    {
        /// <summary>
        /// 周集合
        /// </summary>
        private IList<DayOfWeek> m_dayOfWeeks;

        public WeeklySchedule(Time time, IList<DayOfWeek> dayOfWeeks, IDateTime dateTime) : base(time, dateTime)
        {
            DayOfWeeks = dayOfWeeks;
        }

        /// <summary>
        /// Runs against the system clock.
        /// </summary>
        public WeeklySchedule(Time time, IList<DayOfWeek> dayOfWeeks) : this(time, dayOfWeeks, new SystemDateTime())
        {
        }

        /// <summary>
        /// 获取或设置 执行任务的周集合
        /// </summary>
        public IList<DayOfWeek> DayOfWeeks
        {
            get => m_dayOfWeeks;

            private set => m_dayOfWeeks = value;
        }

        /// <inheritdoc />
        public override ScheduleType Type => ScheduleType.Weekly;

        /// <inheritdoc />
        protected override DateTime ScheduleTime(DateTime now)
        {
            var theTime = new DateTime(now.Year, now.Month, now.Day, Time.Hour, Time.Minute, Time.Second);
            // An empty DayOfWeeks never fires, and duplicate weekdays change nothing.
            return DayOfWeeks.Any(dayOfWeek => dayOfWeek == now.DayOfWeek) ? theTime : DateTime.MinValue;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"{Type.ToString()},DayOfWeeks: ({string.Join(",", DayOfWeeks.Select(x => x.ToString()))}),Time: ({Time.ToString()})";
        }
    }
}
