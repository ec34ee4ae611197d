/*
 * Drives ScheduleManager over a real ScheduleDao with a fake task, a fake clock and a fake thread
 * whose Sleep only records the wait. Most tests call RunTask directly for a single pass, then
 * check which jobs ran, which LastRunTime was saved and how long the manager asked to sleep. The
 * last test uses the real thread instead, to see Start run the work on another thread and Stop end
 * it.
 */
namespace PELDEBEX.Library.Schedule.Tests
{
    using System;
    using System.IO;
    using System.Threading;

    using Utils.Common;

    using Xunit;

    /// <summary>
    /// ScheduleManager over jobs kept by a real ScheduleDao.
    /// </summary>
    public class ScheduleManagerTests : IDisposable
    {
        private readonly string m_path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        private readonly FakeThread m_thread = new FakeThread();
        /// <summary>
        /// The manager's clock; tests move it on during a run to tell the time read before Run from
        /// the time after it.
        /// </summary>
        private readonly FakeDateTime m_clock = new FakeDateTime { Now = new DateTime(2026, 6, 1, 12, 0, 0) };
        private readonly FakeTask m_task = new FakeTask();
        private readonly ScheduleDao<string> m_dao;
        private readonly Guid m_dueId;
        private readonly Guid m_laterId;

        public ScheduleManagerTests()
        {
            // The stored schedules are read back on the system clock: one is due now, one tomorrow.
            var now = DateTime.Now;
            var time = new Time(now.Hour, now.Minute, now.Second);
            m_dao = new ScheduleDao<string>(m_path);
            m_dueId = m_dao.Add(new ScheduleTask<string> { Schedule = new DailySchedule(time), Data = "due" });
            // Set for tomorrow at the same second, so this job should not run in any pass here.
            m_laterId = m_dao.Add(new ScheduleTask<string> { Schedule = new CustomSchedule(now.AddDays(1), time), Data = "later" });
        }

        public void Dispose()
        {
            File.Delete(m_path);
        }

        private ScheduleManager<string> Manager(IThread thread)
        {
            return new ScheduleManager<string>(m_dao, m_task, thread, m_clock);
        }

        [Fact]
        public void RunsDueJobsAndSavesTheTimeTakenBeforeRun()
        {
            var before = m_clock.Now;
            // Each run moves the clock five minutes on, so a saved LastRunTime equal to before
            // proves the time was taken before Run was called.
            m_task.OnRun = () => m_clock.Now = m_clock.Now.AddMinutes(5);

            Manager(m_thread).RunTask();

            Assert.Equal(new[] { "due" }, m_task.Runs);
            Assert.Equal(before, m_dao.Get(m_dueId).LastRunTime);
            Assert.Equal(DateTime.MinValue, m_dao.Get(m_laterId).LastRunTime);
            // A normal pass ends in one sleep of 60000 ms, one minute.
            Assert.Equal(new[] { 60000 }, m_thread.Sleeps);
        }

        [Fact]
        public void BusyTaskRunsNothingAndWaitsAMinute()
        {
            // A busy task gets no jobs, but the pass still waits the usual minute.
            m_task.Status = TaskStatus.Busy;

            Manager(m_thread).RunTask();

            Assert.Empty(m_task.Runs);
            Assert.Equal(new[] { 60000 }, m_thread.Sleeps);
        }

        [Fact]
        public void RecoverRequiredRecoversAndWaitsFiveMinutes()
        {
            m_task.RecoverRequired = true;

            Manager(m_thread).RunTask();

            Assert.Equal(1, m_task.Recovers);
            Assert.Empty(m_task.Runs);
            // Recovery takes the place of running jobs, and the wait grows to 300000 ms, five
            // minutes.
            Assert.Equal(new[] { 300000 }, m_thread.Sleeps);
        }

        [Fact]
        public void FailingRunWaitsAMinuteBeforeTheNextPass()
        {
            // The exception thrown from Run does not escape RunTask; the pass still ends in the
            // one-minute wait.
            m_task.OnRun = () => throw new InvalidOperationException("store unavailable");

            Manager(m_thread).RunTask();

            Assert.Equal(new[] { "due" }, m_task.Runs);
            Assert.Equal(new[] { 60000 }, m_thread.Sleeps);
        }

        [Fact]
        public void StartRunsDueJobsOnItsOwnThreadAndStopEndsIt()
        {
            Thread runner = null;
            var ran = new ManualResetEventSlim();
            m_task.OnRun = () =>
            {
                runner = Thread.CurrentThread;
                ran.Set();
            };
            var manager = Manager(new SystemThread());

            manager.Start();
            // Waits up to 10 seconds for the background pass to reach the due job.
            Assert.True(ran.Wait(10000));
            manager.Stop();

            // The job ran on a thread other than the test's, and after Stop that thread ends
            // within 10 seconds.
            Assert.NotSame(Thread.CurrentThread, runner);
            Assert.True(runner.Join(10000));
            Assert.Equal(new[] { "due" }, m_task.Runs);
        }
    }
}
