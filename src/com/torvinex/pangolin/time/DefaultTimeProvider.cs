/*
 * Fallback clock for other platforms. Both values come from the UTC wall clock in milliseconds
 * since DateTime.MinValue, and the boot time also subtracts Environment.TickCount, the
 * milliseconds since the system started.
 */
using System;
using com.torvinex.servertime;

namespace com.torvinex.pangolin.time
{
    public class DefaultTimeProvider : ISystemTimeProvider
    {
        public long GetMonotonicTime()
        {
            return (DateTime.UtcNow.Ticks - DateTime.MinValue.Ticks) / 10000L;
        }

        public long GetBootTime()
        {
            return (DateTime.UtcNow.Ticks - DateTime.MinValue.Ticks) / 10000L - Environment.TickCount;
        }
    }
}
