/*
 * Plain holder for one stored job: an Id, the ISchedule that says when it runs, the TData payload
 * and the time of the last run. ScheduleDao's Add sets a new Id and a LastRunTime of MinValue.
 * ScheduleManager passes LastRunTime to the schedule and updates it after each run.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;

    /// <inheritdoc cref="IScheduleTask{TData}" />
    [Serializable]
    public class ScheduleTask<TData> : IScheduleTask<TData>
    {
        /// <summary>
        /// ID
        /// </summary>
        private Guid m_id;

        /// <summary>
        /// 任务
        /// </summary>
        private ISchedule m_schedule;

        /// <summary>
        /// 任务数据
        /// </summary>
        private TData m_data;

        /// <summary>
        /// 最后运行时间
        /// </summary>
        private DateTime m_lastRunTime;

        public Guid Id
        {
            get => m_id;

            set => m_id = value;
        }

        public ISchedule Schedule
        {
            get => m_schedule;

            set => m_schedule = value;
        }

        public TData Data
        {
            get => m_data;

            set => m_data = value;
        }

        public DateTime LastRunTime
        {
            get => m_lastRunTime;

            set => m_lastRunTime = value;
        }
    }
}
