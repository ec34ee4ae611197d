/*
 * Kinds of schedule an ISchedule reports; None is the enum's zero default.
 */
namespace PELDEBEX.Library.Schedule
{
    public enum ScheduleType
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly = 4,
        Custom = 5
    }
}
