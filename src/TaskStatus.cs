namespace PELDEBEX.Library.Schedule
{
    /// <summary>
    /// 调度任务的状态
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// 空闲
        /// </summary>
        Idle = 0,
        /// <summary>
        /// 繁忙
        /// </summary>
        Busy = 1
    }
}
