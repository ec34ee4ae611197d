/*
 * Runs one background thread that loops over passes. Each pass waits while the task is busy, lets
 * it recover when needed, or else loads every stored schedule task, runs the due ones and stores
 * their new LastRunTime. Start creates the thread, so it must come before Stop or Close. The
 * m_isQuit flag is shared between the caller and the loop: Close sets it and waits, while Stop
 * aborts the thread directly.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;
    using System.Threading;

    using Microsoft.Extensions.Logging;
    using Utils.Common;

    /// <inheritdoc cref="IMonitor" />
    /// <summary>
    /// 任务管理对象
    /// </summary>
    /// <typeparam name="TData"></typeparam>
    public class ScheduleManager<TData> : IMonitor
    {
        /// <summary>
        /// 日志操作类
        /// </summary>
        private readonly ILogger m_logger;

        /// <summary>
        /// 时间操作类
        /// </summary>
        private readonly IDateTime m_dateTime;

        /// <summary>
        /// 任务数据对象
        /// </summary>
        private readonly IScheduleDao<TData> m_scheduleDao;

        /// <summary>
        /// 任务对象
        /// </summary>
        private readonly ITask<TData> m_task;

        /// <summary>
        /// Thread操作类
        /// </summary>
        private readonly IThread m_thread;

        /// <summary>
        /// 控制任务是否结束
        /// </summary>
        private bool m_isQuit;

        /// <summary>
        /// 线程对象
        /// </summary>
        private Thread m_threadTask;

        public ScheduleManager(IScheduleDao<TData> scheduleDao, ITask<TData> task, IThread thread, IDateTime dateTime)
        {
            m_logger = AppLogger.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);
            // Starts true, so the loop has nothing to run until Start clears it.
            m_isQuit = true;

            m_scheduleDao = scheduleDao;
            m_task = task;
            m_thread = thread;
            m_dateTime = dateTime;
        }

        public void Start()
        {
            m_isQuit = false;
            // A background thread does not keep the process alive when it exits.
            m_threadTask = new Thread(ThreadFunc) { IsBackground = true, Name = "ScheduleTask"};
            m_threadTask.Start();
            m_logger.LogInformation("ScheduleManager Started...");
        }

        public void Stop()
        {
            if (m_threadTask != null && m_threadTask.IsAlive)
            {
                // Aborts at once, even in the middle of a run, and leaves m_isQuit false.
                m_threadTask.Abort();
            }
        }


        public void Close()
        {
            m_isQuit = true;
            try
            {
                // The loop reads m_isQuit only between passes, and a pass can end with a sleep of
                // up to five minutes, so after ten seconds the thread is aborted. If Start was
                // never called, m_threadTask is null and the outer catch logs the exception.
                if (!m_threadTask.Join(10000))
                {
                    try
                    {
                        m_threadTask.Abort();
                    }
                    catch (Exception exception)
                    {
                        m_logger.LogError(exception, "Task is aborted unsuccessfully");
                    }
                }
            }
            catch (Exception exception)
            {
                m_logger.LogError(exception, "ScheduleManager thread is terminated");
            }
        }

        /// <summary>
        /// 线程
        /// </summary>
        private void ThreadFunc()
        {
            while (!m_isQuit)
            {
                RunTask();
            }
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        internal void RunTask()
        {
            try
            {
                // Nothing is loaded while the task is busy; the pass waits a minute and the next
                // pass checks again.
                if (m_task.Status == TaskStatus.Busy)
                {
                    m_thread.Sleep(60000);
                    return;
                }

                // Recovery takes priority over schedules and is followed by a five-minute wait, so
                // due schedules wait as well.
                if (m_task.RecoverRequired)
                {
                    m_task.Recover();
                    m_logger.LogDebug("ScheduleTask Recover Task Completed");
                    m_thread.Sleep(300000);
                    return;
                }

                var scheduleTasks = m_scheduleDao.LoadAll();
                foreach (var scheduleTask in scheduleTasks)
                {
                    if (scheduleTask.Schedule.IsTimeToRunning(scheduleTask.LastRunTime))
                    {
                        // The time is taken before Run, so LastRunTime stays inside the one-minute
                        // window even when Run is slow. The schedule's check then blocks a second
                        // run in that window.
                        var now = m_dateTime.Now;
                        m_task.Run(scheduleTask.Data);
                        scheduleTask.LastRunTime = now;
                        // Each run is saved at once, so an exception later in this pass does not
                        // lose the run already done.
                        m_scheduleDao.Update(scheduleTask);
                    }
                }

                m_thread.Sleep(60000);
            }
            catch (Exception exception)
            {
                // The exception is logged and the loop waits a minute, as after a normal pass,
                // so a repeating failure is not retried without pausing. An abort from Stop or
                // Close ends the loop at once.
                m_logger.LogError(exception, "RunTask Error");
                if (!(exception is ThreadAbortException))
                {
                    m_thread.Sleep(60000);
                }
            }
        }
    }
}
