/*
 * Static clock that reads the time from UnbiasedTime.Instance, which is captured once in the
 * static constructor, and offers tick-based checks of elapsed seconds. TimeOperand wraps a past
 * moment so that callers can write Since(ticks).IsPassedMoreThan(seconds).
 */
using System;

public static class TimeService
{
    private static UnbiasedTime module;

    static TimeService()
    {
        module = UnbiasedTime.Instance;
    }

    public static DateTime Now
    {
        get { return module.Now(); }
    }

    public static DateTime Today
    {
        get { return Now.Date; }
    } 

    public static bool IsTimeUp(long dateTicks, long seconds)
    {
        // The comparison is strict: with seconds 10, exactly 10 seconds elapsed does not yet count
        // as up.
        return Now.Ticks - dateTicks > TimeSpan.TicksPerSecond * seconds;
    }

    public static TimeOperand Since(long dateTicks)
    {
        return new TimeOperand(dateTicks);
    }

    public class TimeOperand
    {
        private DateTime date;

        public TimeOperand(long ticks)
        {
            date = new DateTime(ticks);
        }

        public TimeOperand(DateTime date)
        {
            this.date = date;
        }

        public bool IsPassedMoreThan(long seconds)
        {
            return TimeService.IsTimeUp(date.Ticks, seconds);
        }
    }
}
