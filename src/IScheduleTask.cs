using System;

namespace PELDEBEX.Library.Schedule
{
    /// <summary>
    /// Stored scheduled job; the DAO adds, updates, loads and deletes jobs by Id, pairing the
    /// schedule with its run data.
    /// </summary>
    public interface IScheduleTask<TData>
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// 调度计划
        /// </summary>
        ISchedule Schedule { get; set; }

        /// <summary>
        /// 调度参数
        /// </summary>
        TData Data { get; set; }

        /// <summary>
        /// 任务最近运行时间
        /// </summary>
        DateTime LastRunTime { get; set; }
    }
}
