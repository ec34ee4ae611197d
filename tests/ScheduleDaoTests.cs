/*
 * Checks ScheduleDao against a real JSON file in the temp folder, with a fresh path for each test
 * and the file deleted in Dispose. The tests cover reading each schedule kind back as its own
 * type, lookup, update and delete by id, concurrent adds from two threads, and a missing or
 * unparsable file. Where a test must show that data came from the file and not from memory, it
 * reads through a second ScheduleDao over the same path.
 */
namespace PELDEBEX.Library.Schedule.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using Newtonsoft.Json;

    using Utils.Common;

    using Xunit;

    /// <summary>
    /// Jobs kept in a real JSON file through ScheduleDao.
    /// </summary>
    public class ScheduleDaoTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance gives each test its own file, so no test sees another's
        /// jobs.
        /// </summary>
        private readonly string m_path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

        public void Dispose()
        {
            File.Delete(m_path);
        }

        private static ScheduleTask<string> Job(ISchedule schedule, string data)
        {
            // LastRunTime is set to a non-default value so the tests can show that Add resets it.
            return new ScheduleTask<string> { Schedule = schedule, Data = data, LastRunTime = DateTime.Now };
        }

        [Fact]
        public void ReadsEachScheduleBackAsItsOwnKind()
        {
            var dao = new ScheduleDao<string>(m_path);
            var start = new DateTime(2020, 1, 1);
            var end = new DateTime(2021, 1, 1);
            var now = DateTime.Now;
            var job = Job(new DailySchedule(new Time(10, 30)) { StartTime = start, EndTime = end }, "daily");
            var ids = new[]
            {
                dao.Add(job),
                dao.Add(Job(new WeeklySchedule(new Time(11, 0), new[] { DayOfWeek.Monday, DayOfWeek.Friday }), "weekly")),
                dao.Add(Job(new MonthlySchedule(new Time(12, 0), new[] { 1, 31 }), "monthly")),
                dao.Add(Job(new YearlySchedule(new Time(13, 0), new[] { new DateTime(2024, 2, 29), new DateTime(2024, 12, 25) }), "yearly")),
                dao.Add(Job(new CustomSchedule(now, new Time(now.Hour, now.Minute, now.Second)), "custom"))
            };

            // Add changed the caller's own object: its LastRunTime is back to DateTime.MinValue,
            // meaning never run.
            Assert.Equal(DateTime.MinValue, job.LastRunTime);
            // All five ids are non-empty and no two are the same.
            Assert.Equal(5, ids.Distinct().Count(id => id != Guid.Empty));

            // A new dao over the same path makes the jobs come from the file, not from the first
            // instance.
            var jobs = new ScheduleDao<string>(m_path).LoadAll();

            // Ids come back in the order the jobs were added.
            Assert.Equal(ids, jobs.Select(loaded => loaded.Id));
            Assert.Equal(new[] { "daily", "weekly", "monthly", "yearly", "custom" }, jobs.Select(loaded => loaded.Data));
            Assert.All(jobs, loaded => Assert.Equal(DateTime.MinValue, loaded.LastRunTime));
            var daily = Assert.IsType<DailySchedule>(jobs[0].Schedule);
            Assert.Equal(new Time(10, 30), daily.Time);
            Assert.Equal(start, daily.StartTime);
            Assert.Equal(end, daily.EndTime);
            var weekly = Assert.IsType<WeeklySchedule>(jobs[1].Schedule);
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, weekly.DayOfWeeks);
            Assert.Equal(new Time(11, 0), weekly.Time);
            Assert.Equal(new[] { 1, 31 }, Assert.IsType<MonthlySchedule>(jobs[2].Schedule).Days);
            Assert.Equal(new[] { new DateTime(2024, 2, 29), new DateTime(2024, 12, 25) }, Assert.IsType<YearlySchedule>(jobs[3].Schedule).Dates);
            // The custom moment loses its sub-second ticks, because TaskTime is built from the
            // date plus a Time of whole seconds: 10:15:42.7 comes back as 10:15:42.
            Assert.Equal(now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)), Assert.IsType<CustomSchedule>(jobs[4].Schedule).TaskTime);
            // With no run yet, the daily job is not due because its EndTime in 2021 has passed,
            // while the custom job set to this very second is due.
            var due = jobs.Select(loaded => loaded.Schedule.IsTimeToRunning(DateTime.MinValue)).ToList();
            Assert.False(due[0]);
            Assert.True(due[4]);
        }

        [Fact]
        public void UpdatesGetsAndDeletesById()
        {
            var dao = new ScheduleDao<string>(m_path);
            var first = dao.Add(Job(new DailySchedule(new Time(8, 0)), "first"));
            var second = dao.Add(Job(new DailySchedule(new Time(9, 0)), "second"));
            var ran = new DateTime(2026, 6, 1, 8, 0, 5);

            var job = dao.Get(second);
            job.LastRunTime = ran;
            dao.Update(job);

            Assert.Equal(ran, dao.Get(second).LastRunTime);
            Assert.Equal(DateTime.MinValue, dao.Get(first).LastRunTime);
            // An unknown id gives null rather than an exception.
            Assert.Null(dao.Get(Guid.NewGuid()));

            dao.Delete(first);

            // Delete removed only the first job; the updated second one is still there.
            Assert.Equal(new[] { second }, dao.LoadAll().Select(loaded => loaded.Id));
        }

        [Fact]
        public void AddsFromTwoThreadsKeepEveryJob()
        {
            var dao = new ScheduleDao<string>(m_path);
            // Two threads each add 100 jobs to one dao at once; any add lost to the overlap shows
            // up as a count below 200.
            var threads = Enumerable.Range(0, 2).Select(thread => new Thread(() =>
            {
                for (var job = 0; job < 100; job++)
                {
                    dao.Add(Job(new DailySchedule(new Time(8, 0)), $"{thread}.{job}"));
                }
            })).ToList();

            threads.ForEach(thread => thread.Start());
            threads.ForEach(thread => thread.Join());

            Assert.Equal(200, dao.LoadAll().Count);
        }

        [Fact]
        public void MissingFileGivesNoJobsAndUnreadableFileIsNotOverwritten()
        {
            var logger = new RecordingLogger();
            // AppLogger.LoggerFactory is static and shared, so the recorder is swapped in here and
            // the old factory is restored in finally for the other tests.
            var previous = AppLogger.LoggerFactory;
            AppLogger.LoggerFactory = logger;
            try
            {
                var dao = new ScheduleDao<string>(m_path);
                // With no file on disk yet, LoadAll gives an empty list instead of throwing.
                Assert.Empty(dao.LoadAll());

                File.WriteAllText(m_path, "{ not json");

                // Once the file is unparsable, both reading and adding throw a JSON error, and Add
                // leaves the bad content in place instead of writing a new list over it.
                Assert.ThrowsAny<JsonException>(() => dao.LoadAll());
                Assert.ThrowsAny<JsonException>(() => dao.Add(Job(new DailySchedule(new Time(8, 0)), "new")));
                Assert.Equal("{ not json", File.ReadAllText(m_path));
                // Locked on the same list the recorder locks while adding.
                lock (logger.Messages)
                {
                    Assert.Contains("Error: Failed to load schedule config file", logger.Messages);
                }
            }
            finally
            {
                AppLogger.LoggerFactory = previous;
            }
        }
    }
}
