/*
 * Fires a job once, at a single date and time, against a clock passed in or the system clock.
 * TaskTime joins the date part of taskDate with the hour, minute and second of a Time, and
 * IsTimeToRunning compares both the clock and the last run time with it.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;
    using Utils.Common;

    /// <summary>
    /// 自定义任务对象
    /// </summary>
    [Serializable]
    public class CustomSchedule : ISchedule
    {
        /// <summary>
        /// 时间类
        /// </summary>
        protected IDateTime m_dateTime;
        /// <summary>
        /// 任务执行时间
        /// </summary>
        private DateTime m_taskTime;

        public CustomSchedule(DateTime taskDate, Time time, IDateTime dateTime)
        {
            // Only Year, Month and Day of taskDate are used and its time of day is dropped, so
            // 2024-05-01 17:45 with Time 08:30 gives 2024-05-01 08:30:00.
            TaskTime = new DateTime(taskDate.Year, taskDate.Month, taskDate.Day, time.Hour, time.Minute, time.Second);
            m_dateTime = dateTime;
        }

        /// <summary>
        /// Runs against the system clock.
        /// </summary>
        public CustomSchedule(DateTime taskDate, Time time) : this(taskDate, time, new SystemDateTime())
        {
        }

        /// <summary>
        /// Get or Set 任务执行时间
        /// </summary>
        public DateTime TaskTime
        {
            get => m_taskTime;

            set => m_taskTime = value;
        }

        /// <summary>
        /// 获取任务时间类型
        /// </summary>
        public ScheduleType Type => ScheduleType.Custom;

        public virtual bool IsTimeToRunning(DateTime lastRunTime)
        {
            var nowOffsetTask = m_dateTime.Now - TaskTime;
            var lastRunTimeOffsetTask = lastRunTime - TaskTime;

            // True while now is less than a minute either side of TaskTime and the last run is
            // more than a minute from it. With TaskTime 08:30:00, now 08:30:20 and last run
            // MinValue it is true; once LastRunTime is 08:30:20 it is false, so the task fires
            // once.
            return Math.Abs(nowOffsetTask.TotalMinutes) < 1 && Math.Abs(lastRunTimeOffsetTask.TotalMinutes) > 1;
        }

        /// <summary>
        /// 获取任务对象字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"{Type.ToString()},TaskTime: ({TaskTime:yyyy-MM-dd HH:mm:ss})";
        }
    }
}
