namespace PELDEBEX.Library.Schedule
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Microsoft.Extensions.Logging;

    using Utils.Common;
    using Utils.Json;

    /// <summary>
    /// 任务数据操作对象
    /// </summary>
    /// <typeparam name="TData"></typeparam>
    [Serializable]
    public class ScheduleDao<TData> : MarshalByRefObject, IScheduleDao<TData>
    {
        /// <summary>
        /// 日志操作类
        /// </summary>
        private readonly ILogger m_logger;

        /// <summary>
        /// Guid操作类
        /// </summary>
        private readonly IGuid m_guid;

        /// <summary>
        /// 锁对象
        /// </summary>
        private readonly object m_lockObject;

        /// <summary>
        /// 存储硬盘的路径
        /// </summary>
        private readonly string m_scheduleFilePath;

        internal ScheduleDao(string scheduleFilePath, IGuid guid)
        {
            m_logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
            m_lockObject = new object();

            m_scheduleFilePath = scheduleFilePath;
            m_guid = guid;
        }

        /// <summary>
        /// Keeps the jobs in the given JSON file, with new Ids from the system.
        /// </summary>
        public ScheduleDao(string scheduleFilePath) : this(scheduleFilePath, new SystemGuid())
        {
        }

        public Guid Add(IScheduleTask<TData> scheduleTask)
        {
            lock (m_lockObject)
            {
                var newList = new List<IScheduleTask<TData>>();
                var list = LoadAll();
                // A fresh Id is always assigned and any incoming Id is overwritten. LastRunTime is
                // reset so the first due window is not suppressed.
                scheduleTask.Id = m_guid.NewGuid();
                scheduleTask.LastRunTime = DateTime.MinValue;
                newList.AddRange(list);
                newList.Add(scheduleTask);
                SaveToFile(newList);
                return scheduleTask.Id;
            }
        }

        public void Update(IScheduleTask<TData> scheduleTask)
        {
            lock (m_lockObject)
            {
                var list = LoadAll();
                for (var index = 0; index < list.Count; ++index)
                {
                    // Every entry with a matching Id is replaced. If no entry matches, the file is
                    // rewritten unchanged.
                    if (list[index].Id == scheduleTask.Id)
                    {
                        list[index] = scheduleTask;
                    }
                }

                SaveToFile(list);
            }
        }

        public void Delete(Guid id)
        {
            lock (m_lockObject)
            {
                var removed = false;
                var list = LoadAll();
                // Only the last entry with this Id is removed. The file is written only if something
                // was removed.
                for (var index = list.Count - 1; index >= 0; --index)
                {
                    if (list[index].Id == id)
                    {
                        list.RemoveAt(index);
                        removed = true;
                        break;
                    }
                }

                if (removed)
                {
                    SaveToFile(list);
                }
            }
        }

        public IScheduleTask<TData> Get(Guid id)
        {
            return LoadAll().FirstOrDefault(scheduleTask => scheduleTask.Id == id);
        }

        public IList<IScheduleTask<TData>> LoadAll()
        {
            // The lock is also held by Add, Update and Delete across their load, modify and save,
            // so each of them is atomic across threads.
            lock (m_lockObject)
            {
                try
                {
                    // A missing file gives an empty list. A read or parse failure is logged and
                    // thrown on, so Add, Update or Delete never overwrite an unreadable file.
                    return
                        File.Exists(m_scheduleFilePath)
                            ? JsonUtils.FromJsonFile<IList<ScheduleTask<TData>>>(m_scheduleFilePath, new ScheduleJsonConverter()).Cast<IScheduleTask<TData>>().ToList()
                            : new List<IScheduleTask<TData>>();
                }
                catch (Exception exception)
                {
                    m_logger.LogError(exception, "Failed to load schedule config file");
                    throw;
                }
            }
        }

        private void SaveToFile(IList<IScheduleTask<TData>> scheduleTasks)
        {
            lock (m_lockObject)
            {
                scheduleTasks.ToJsonFile(m_scheduleFilePath, null, false);
            }
        }

        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoting object an unlimited lease, so it is not collected
            // while remote callers hold it.
            return null;
        }
    }
}
