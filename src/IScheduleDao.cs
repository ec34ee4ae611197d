using System;
using System.Collections.Generic;

namespace PELDEBEX.Library.Schedule
{
    /// <summary>
    /// 调度任务数据访问对象接口，用于持久化任务
    /// </summary>
    /// <typeparam name="TData"></typeparam>
    public interface IScheduleDao<TData>
    {
        /// <summary>
        /// 保存任务到存储中
        /// </summary>
        /// <param name="scheduleTask"></param>
        /// <returns></returns>
        Guid Add(IScheduleTask<TData> scheduleTask);

        /// <summary>
        /// 更新任务到存储中
        /// </summary>
        /// <param name="scheduleTask"></param>
        void Update(IScheduleTask<TData> scheduleTask);

        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="id"></param>
        void Delete(Guid id);

        /// <summary>
        /// 加载所有任务
        /// </summary>
        /// <returns></returns>
        IList<IScheduleTask<TData>> LoadAll();

        /// <summary>
        /// 获取指定任务
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        IScheduleTask<TData> Get(Guid id);
    }
}
