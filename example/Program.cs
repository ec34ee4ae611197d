namespace PELDEBEX.Library.Schedule.Example
{
    using System;
    using System.IO;
    using System.Threading;

    using Microsoft.Extensions.Logging;

    using Utils.Common;

    /// <summary>
    /// Stores a few jobs, runs a ScheduleManager over them for a few seconds and prints what ran.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Takes the path of the jobs file as its first argument, else uses a new one in the temp folder.
        /// </summary>
        private static void Main(string[] args)
        {
            using (var loggerFactory = LoggerFactory.Create(builder => builder.AddConsole()))
            {
                AppLogger.LoggerFactory = loggerFactory;
                var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), $"schedule-{Guid.NewGuid()}.json");
                Console.WriteLine($"Jobs file: {path}");

                var dao = new ScheduleDao<string>(path);
                var now = DateTime.Now;
                var time = new Time(now.Hour, now.Minute, now.Second);
                dao.Add(new ScheduleTask<string> { Schedule = new DailySchedule(time), Data = "daily report" });
                dao.Add(new ScheduleTask<string> { Schedule = new WeeklySchedule(time, new[] { now.DayOfWeek }), Data = "weekly backup" });
                dao.Add(new ScheduleTask<string> { Schedule = new CustomSchedule(now.AddDays(1), time), Data = "reminder tomorrow" });
                foreach (var job in dao.LoadAll())
                {
                    Console.WriteLine($"Stored {job.Id}: {job.Schedule}");
                }

                var manager = new ScheduleManager<string>(dao, new PrintTask(), new SystemThread(), new SystemDateTime());
                manager.Start();
                Thread.Sleep(3000);
                manager.Close();

                foreach (var job in dao.LoadAll())
                {
                    Console.WriteLine($"{job.Data}: LastRunTime {job.LastRunTime:yyyy-MM-dd HH:mm:ss}");
                }
            }
        }
    }
}
