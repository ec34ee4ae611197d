namespace PELDEBEX.Library.Schedule
{
    /// <summary>
    /// 任务接口类
    /// </summary>
    /// <typeparam name="TData">任务数据类型</typeparam>
    public interface ITask<in TData>
    {
        /// <summary>
        /// 任务状态
        /// </summary>
        TaskStatus Status { get; }

        /// <summary>
        /// 是否需要恢复任务
        /// </summary>
        bool RecoverRequired { get; }

        /// <summary>
        /// 运行
        /// </summary>
        void Run(TData data);

        /// <summary>
        /// 恢复任务
        /// </summary>
        void Recover();
    }
}
