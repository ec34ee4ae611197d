/*
 * Fires a job each day at one time of day, inside a StartTime to EndTime range, against a clock
 * passed in or the system clock. IsTimeToRunning reads the clock, rejects moments outside the
 * range, asks the virtual ScheduleTime for today's target and then applies a one-minute window
 * around it. Subclasses change only ScheduleTime and Type. A ScheduleTime result of
 * DateTime.MinValue lies far from any real now, so it means no run today.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;

    using Utils.Common;

    /// <summary>
    /// 天任务对象
    /// </summary>
    [Serializable]
    public class DailySchedule : ISchedule
    {
        /// <summary>
        /// 时间
        /// </summary>
        private readonly IDateTime m_dateTime;

        /// <summary>
        /// 时间对象
        /// </summary>
        private Time m_time;

        /// <summary>
        /// 任务开始时间
        /// </summary>
        private DateTime m_startTime;

        /// <summary>
        /// 任务结束时间
        /// </summary>
        private DateTime m_endTime;

        public DailySchedule(Time time, IDateTime dateTime)
        {
            Time = time;
            m_dateTime = dateTime;
            // MinValue and MaxValue leave the range open until a caller sets StartTime or EndTime.
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MaxValue; // 31.12.9999
        }

        /// <summary>
        /// Runs against the system clock.
        /// </summary>
        public DailySchedule(Time time) : this(time, new SystemDateTime())
        {
        }

        /// <summary>
        /// 获取或设置 任务当天时间
        /// </summary>
        public Time Time
        {
            get => m_time;

            set => m_time = value;
        }

        /// <summary>
        /// 获取或设置 任务开始时间
        /// </summary>
        public DateTime StartTime
        {
            get => m_startTime;

            set => m_startTime = value;
        }

        /// <summary>
        /// 获取或设置 任务结束时间
        /// </summary>
        public DateTime EndTime
        {
            get => m_endTime;

            set => m_endTime = value;
        }

        /// <summary>
        /// 获取任务类型
        /// </summary>
        public virtual ScheduleType Type => ScheduleType.Daily;

        /// <summary>
        /// 是否执行任务
        /// </summary>
        /// <param name="lastRunTime"></param>
        /// <returns></returns>
        public bool IsTimeToRunning(DateTime lastRunTime)
        {
            var now = m_dateTime.Now;
            // Both bounds are inclusive, and the range is checked against the clock, not against
            // the scheduled time.
            if (now < StartTime || now > EndTime)
            {
                return false;
            }

            var scheduleTime = ScheduleTime(now);
            var nowOffsetSchedule = now - scheduleTime;
            var lastRunTimeOffsetSchedule = lastRunTime - scheduleTime;

            // Example: with Time 08:30:00, now 2024-05-01 08:30:40 and lastRunTime 2024-04-30
            // 08:30:10, now is 40 s from the target and the last run is a day away, so this
            // returns true. Once the run is recorded at 08:30:40 it returns false until the next
            // day.
            return Math.Abs(nowOffsetSchedule.TotalMinutes) < 1 && Math.Abs(lastRunTimeOffsetSchedule.TotalMinutes) > 1;
        }

        /// <summary>
        /// 执行时间表
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        protected virtual DateTime ScheduleTime(DateTime now)
        {
            // Time does not range-check its fields, so a value such as Hour 24 makes this
            // constructor throw ArgumentOutOfRangeException.
            return new DateTime(now.Year, now.Month, now.Day, Time.Hour, Time.Minute, Time.Second);
        }

        /// <summary>
        /// 获取任务对象字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"{Type.ToString()},Time: ({Time.ToString()}),StartTime: ({StartTime:yyyy-MM-dd HH:mm:ss}),EndTime: ({EndTime:yyyy-MM-dd HH:mm:ss})";
        }
    }
}
