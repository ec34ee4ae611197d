/*
 * A time of day as hour, minute and second, with value equality, so two instances holding the same
 * numbers compare equal. Equals, GetHashCode and the == operators all come down to the three
 * fields; the hash uses ToString's H:M:S text, which is built from those same fields. No range is
 * enforced, so checks happen only where the values are turned into a DateTime.
 */
namespace PELDEBEX.Library.Schedule
{
    using System;

    /// <inheritdoc cref="IEquatable{T}" />
    /// <summary>
    /// 时间对象
    /// </summary>
    [Serializable]
    public class Time : IEquatable<Time>
    {
        /// <summary>
        /// 小时
        /// </summary>
        private int m_hour;

        /// <summary>
        /// 分钟
        /// </summary>
        private int m_minute;

        /// <summary>
        /// 秒
        /// </summary>
        private int m_second;

        public Time()
        {
        }

        public Time(int hour, int minute, int second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        public Time(int hour, int minute) : this(hour, minute, 0)
        {
        }

        /// <summary>
        /// 初始化Time类
        /// </summary>
        /// <param name="time"></param>
        public Time(string time)
        {
            // Example: "8:30" gives 8:30:0 and "8:30:15" gives 8:30:15. A string with no colon
            // sets nothing and leaves 0:0:0, and a non-numeric part makes Convert.ToInt32 throw
            // FormatException.
            var parts = time.Split(':');
            if (parts.Length > 1)
            {
                Hour = Convert.ToInt32(parts[0]);
                Minute = Convert.ToInt32(parts[1]);
            }

            if (parts.Length > 2)
            {
                Second = Convert.ToInt32(parts[2]);
            }
        }

        /// <summary>
        /// 获取或设置 小时
        /// </summary>
        public int Hour
        {
            get => m_hour;

            set => m_hour = value;
        }

        /// <summary>
        /// 获取或设置 分钟
        /// </summary>
        public int Minute
        {
            get => m_minute;

            set => m_minute = value;
        }

        /// <summary>
        /// 获取或设置 秒
        /// </summary>
        public int Second
        {
            get => m_second;

            set => m_second = value;
        }

        /// <inheritdoc />
        public bool Equals(Time other)
        {
            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return !ReferenceEquals(other, null) && Hour == other.Hour && Minute == other.Minute && Second == other.Second;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this))
            {
                return true;
            }

            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            // An exact type match is required, so an instance of a subclass of Time is never equal
            // to a plain Time.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Time)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <inheritdoc />
        public static bool operator ==(Time obj1, Time obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            // Null on one side only is unequal; two nulls were already caught as the same
            // reference.
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        /// <inheritdoc />
        public static bool operator !=(Time obj1, Time obj2)
        {
            return !(obj1 == obj2);
        }

        /// <inheritdoc />
        public static bool operator ==(Time obj1, object obj2)
        {
            // Lets a Time be compared with a value typed as object. The object side goes through
            // Equals(object), so it is equal only when it is a Time of the same type with the same
            // fields.
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        /// <inheritdoc />
        public static bool operator !=(Time obj1, object obj2)
        {
            return !(obj1 == obj2);
        }

        /// <inheritdoc />
        public static bool operator ==(object obj1, Time obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj2.Equals(obj1);
        }

        /// <inheritdoc />
        public static bool operator !=(object obj1, Time obj2)
        {
            return !(obj1 == obj2);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // No zero padding, so 8:05:00 prints as 8:5:0.
            return $"{Hour}:{Minute}:{Second}";
        }
    }
}
