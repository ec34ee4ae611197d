/*
 * Defines a schedule: its kind, and whether a run is due given the last run time.
 */
using System;

namespace PELDEBEX.Library.Schedule
{
    public interface ISchedule
    {
        ScheduleType Type { get; }

        bool IsTimeToRunning(DateTime lastRunTime);
    }

}
