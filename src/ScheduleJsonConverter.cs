/*
 * Picks the schedule class to build from the string in a JSON object's Type field; GetItemType
 * names ISchedule as the handled type. Create returns a fresh instance on the system clock holding
 * midnight, an empty list or DateTime.MinValue.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;
    using System.Collections.Generic;

    using Newtonsoft.Json.Linq;

    using Utils.Json;

    /// <inheritdoc cref="IJsonCreationConverter" />
    public class ScheduleJsonConverter : IJsonCreationConverter
    {
        /// <inheritdoc />
        public object Create(Type objectType, JObject jObject)
        {
            // Enum.TryParse here is case-sensitive and also accepts numeric strings. A number with
            // no named member falls to default and gives null, as do an unknown name and None.
            if (!Enum.TryParse(jObject["Type"].Value<string>(), out ScheduleType scheduleType))
            {
                return null;
            }

            switch (scheduleType)
            {
                case ScheduleType.None:
                    return null;
                case ScheduleType.Daily:
                    return new DailySchedule(new Time(0, 0));
                case ScheduleType.Weekly:
                    return new WeeklySchedule(new Time(0, 0), new List<DayOfWeek>());
                case ScheduleType.Monthly:
                    return new MonthlySchedule(new Time(0, 0), new List<int>());
                case ScheduleType.Yearly:
                    return new YearlySchedule(new Time(0, 0), new List<DateTime>());
                case ScheduleType.Custom:
                    return new CustomSchedule(DateTime.MinValue, new Time(0, 0));
                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public Type GetItemType()
        {
            return typeof(ISchedule);
        }
    }
}
