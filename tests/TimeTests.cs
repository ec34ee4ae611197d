/*
 * Checks that Time parses "h:mm" or "hh:mm:ss" text, with seconds defaulting to zero, compares by
 * value through == and != even when one side is typed as object, and prints without zero padding.
 */
namespace PELDEBEX.Library.Schedule.Tests
{
    using Xunit;

    /// <summary>
    /// Time: parsing, equality and printing.
    /// </summary>
    public class TimeTests
    {
        [Fact]
        public void ParsesHoursMinutesAndOptionalSeconds()
        {
            Assert.Equal(new Time(9, 5, 0), new Time("9:05"));
            Assert.Equal(new Time(9, 5, 30), new Time("09:05:30"));
            // ToString drops leading zeros: 09:05:30 prints as 9:5:30.
            Assert.Equal("9:5:30", new Time("09:05:30").ToString());
        }

        [Fact]
        public void ComparesByHourMinuteAndSecond()
        {
            var time = new Time(9, 5);
            object same = new Time(9, 5, 0);

            Assert.True(time == new Time(9, 5, 0));
            Assert.True(time == same && same == time);
            Assert.True(time != new Time(9, 5, 1));
            // A string with the same text is never equal to a Time, and a Time compared with null
            // gives false rather than throwing.
            Assert.True(time != (object)"9:5:0");
            Assert.False(time == null);
            Assert.Equal(time.GetHashCode(), same.GetHashCode());
        }
    }
}
