/*
 * Reports how long the current session has had no keyboard or mouse input by comparing
 * Environment.TickCount with the tick stamp from GetLastInputInfo. If the call fails, the idle
 * time is zero and the last input time is now.
 */
using System.Runtime.InteropServices;

namespace BraleRa.Wpf.Utilities;

public static class IdleTimeDetector
{
    [DllImport("user32.dll")]
    static extern bool GetLastInputInfo(ref LastInputInfo plii);

    // Function to get the idle time in milliseconds
    public static IdleTimeInfo GetIdleTimeInfo()
    {
        var systemUptimeMilliseconds = Environment.TickCount;
        var lastInputTicks = 0;
        var idleTicks = 0;

        LastInputInfo lastInputInfo = new();
        // The Win32 call requires cbSize to hold the structure size before it is called.
        lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);
        lastInputInfo.dwTime = 0;

        if (GetLastInputInfo(ref lastInputInfo))
        {
            lastInputTicks = (int)lastInputInfo.dwTime;
            // Both values are millisecond tick counts since boot: an uptime of 500000 and a last
            // input at 470000 give 30000 ms, or 30 seconds idle.
            idleTicks = systemUptimeMilliseconds - lastInputTicks;
        }

        return new IdleTimeInfo
        {
            LastInputTime = DateTime.Now.AddMilliseconds(-1 * idleTicks),
            IdleTime = new TimeSpan(0, 0, 0, 0, idleTicks),
            SystemUptimeMilliseconds = systemUptimeMilliseconds,
        };
    }

    public class IdleTimeInfo
    {
        public DateTime LastInputTime { get; internal set; }
        public TimeSpan IdleTime { get; internal set; }
        public int SystemUptimeMilliseconds { get; internal set; }
    }

    internal struct LastInputInfo
    {
        public uint cbSize;
        public uint dwTime;
    }
}
