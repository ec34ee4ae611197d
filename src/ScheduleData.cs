/*
 * Task payload with no fields. Empty is one shared instance, built once in the static constructor.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;

    /// <summary>
    /// 任务数据对象
    /// </summary>
    [Serializable]
    public class ScheduleData
    {
        /// <summary>
        /// 空任务对象
        /// </summary>
        public static readonly ScheduleData Empty;

        static ScheduleData()
        {
            Empty = new ScheduleData();
        }
    }
}
