/*
 * Keeps a server-synchronised clock as the platform's monotonic time plus a stored offset, so
 * changes to the device's wall clock do not move it while the app runs. The offset and the gap
 * between server time and wall clock are kept in PlayerPrefs as hex strings. On construction, the
 * boot time is compared with the one saved by the previous run. If it moved by less than the
 * tolerance, the monotonic base is taken as unchanged and the saved offset is reused; otherwise
 * the offset is rebuilt from the saved wall-clock gap. SetCurrentTime, given a server timestamp,
 * replaces both saved values.
 */
using System;
using com.torvinex.time;
using System.Globalization;
using UnityEngine;
using com.torvinex.servertime;

namespace com.torvinex.pangolin.time {
    public class MonotonicServerTime : IServerTime {
        /// <summary>
        /// Server Unix milliseconds minus monotonic milliseconds; adding the monotonic reading back
        /// gives the current server time.
        /// </summary>
        private long serverTimeMonotonicOffset;

        private int debugOffsetMs;

        static MonotonicServerTime instance;
        private AndroidJavaClass systemClockClass;
        private AndroidJavaClass systemClass;
        private ISystemTimeProvider systemTimeProvider;

        private const string LogCh = "ServerTime";
        /// <summary>
        /// Boot-time drift allowed before the monotonic base is treated as changed: from 60 s
        /// earlier to 10 s later. For example, a delta of +4,000 reuses the saved offset, while
        /// -70,000 rebuilds it.
        /// </summary>
        private const long NEGATIVE_BOOT_TOLERANCE = -60 * 1000;
        private const long POSITIVE_BOOT_TOLERANCE = 10 * 1000;

        private const String PrefLastBootTime = "monotonic.0";
        private const String PrefServerMonotonicOffset = "monotonic.1";
        private const String PrefServerClockOffset = "monotonic.2";

        public MonotonicServerTime() {
            // Every platform other than Android and iPhone, including the editor, uses
            // DefaultTimeProvider.
            switch (Application.platform) {
                case RuntimePlatform.Android:
                    systemTimeProvider = new AndroidSystemTimeProvider();
                    break;
                case RuntimePlatform.IPhonePlayer:
                    systemTimeProvider = new IosSystemTimeProvider();
                    break;
                default:
                    systemTimeProvider = new DefaultTimeProvider();
                    break;
            }

            long currentBootTime = systemTimeProvider.GetBootTime();
            // -1 marks a missing or unreadable value, which is what the first run sees.
            long storedBootTime = Load(PrefLastBootTime, -1);
            if (storedBootTime == -1) {
                // No stored boot time yet
                SetupFromSavedClockOffset();
            }
            else {
                long bootDelta = currentBootTime - storedBootTime;
                if (bootDelta < NEGATIVE_BOOT_TOLERANCE) {
                    Log.I(LogCh, "Boot time changed by " + bootDelta + " - device rebooted, restoring monotonic clock and hoping for the best.");
                    SetupFromSavedClockOffset();
                }
                else if (bootDelta > POSITIVE_BOOT_TOLERANCE) {
                    Log.I(LogCh, "Boot time changed by " + bootDelta + " - device rebooted or clock changes suspected, restoring monotonic clock and hoping for the best.");
                    SetupFromSavedClockOffset();
                }
                else {
                    // long.MinValue marks a missing offset, because a real offset can be any
                    // value, including a negative one.
                    long storedMonotonicOffset = Load(PrefServerMonotonicOffset, long.MinValue);
                    if (storedMonotonicOffset != long.MinValue) {
                        serverTimeMonotonicOffset = storedMonotonicOffset;
                        Log.I(LogCh, "No boot time changes detected, restoring old monotonic offset.");
                    }
                    else {
                        Log.I(LogCh, "Could not restore monotonic offset, using clock offset.");
                        SetupFromSavedClockOffset();
                    }
                }
            }

            // The current boot time is saved on every construction, so the next launch compares
            // against this run.
            Save(PrefLastBootTime, currentBootTime);
            Flush();
        }

        private void SetupFromSavedClockOffset()
        {
            long clientMonotonicTime = systemTimeProvider.GetMonotonicTime();
            long clientUnixTime = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
            // With no saved offset, the device clock is taken as server time. For example, Unix
            // 1,000,000, offset 2,000 and monotonic 300 give 1,001,700, and GetCurrentTimeLongMs
            // then returns 1,002,000.
            long clientClockOffset = Load(PrefServerClockOffset, 0);
            long clientUnixTimeWithOffset = clientUnixTime + clientClockOffset;
            serverTimeMonotonicOffset = clientUnixTimeWithOffset - clientMonotonicTime;
        }

        public void SetCurrentTime(long serverUnixUtcTime) {
            long monotonicTime = systemTimeProvider.GetMonotonicTime();
            long oldServerTimeMonotonicOffset = serverTimeMonotonicOffset;
            // For example, server time 5,000,000 at monotonic 10,000 gives an offset of 4,990,000.
            serverTimeMonotonicOffset = serverUnixUtcTime - monotonicTime;

            Save(PrefServerMonotonicOffset, serverTimeMonotonicOffset);

            long unixUtcTime = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
            // Saved separately so that a later run whose monotonic base has changed can still
            // rebuild the offset from the wall clock.
            long serverClockOffset = serverUnixUtcTime - unixUtcTime;
            Save(PrefServerClockOffset, serverClockOffset);            

            Flush();

            // A jump of more than one second from the previous offset is logged together with its
            // delta.
            if (Math.Abs(serverTimeMonotonicOffset - oldServerTimeMonotonicOffset) > 1000) {
                Log.I(LogCh, string.Format("SET: Current server time. ServerUnixUtcTime {0}; serverTimeMonotonicOffset: {1} (delta {2})", serverUnixUtcTime, serverTimeMonotonicOffset, serverTimeMonotonicOffset - oldServerTimeMonotonicOffset));
            } else {
                Log.I(LogCh, string.Format("SET: Current server time. ServerUnixUtcTime {0}; serverTimeMonotonicOffset: {1}", serverUnixUtcTime, serverTimeMonotonicOffset));
            }
        }

        /// <summary>
        /// Server time minus local wall clock in milliseconds, including any debug offset.
        /// </summary>
        public long serverTimeMsOffset {
            get {
                long localUnixMs = DateUtils.DateTimeToUnixMs(DateTime.UtcNow);
                long serverUnixMs = GetCurrentTimeLongMs();
                return serverUnixMs - localUnixMs;
            }
        }

        public long GetCurrentTimeLongMs() {
            // debugOffsetMs is added last, so AddDebugMinutes shifts every result without being
            // saved.
            return systemTimeProvider.GetMonotonicTime() + serverTimeMonotonicOffset + debugOffsetMs;
        }

        public DateTime GetCurrentTime() {
            return DateUtils.UnixMsToDateTime(GetCurrentTimeLongMs());
        }

        public DateTime ServerToLocalTime(long serverTime)
        {
            // Maps a server timestamp onto the local clock by keeping its distance from the
            // current server time; LocalToServerTime does the reverse.
            long offsetFromNowMs = serverTime - GetCurrentTimeLongMs();
            return DateTime.UtcNow.AddMilliseconds(offsetFromNowMs);
        }

        public DateTime ServerToLocalTime(DateTime serverTime) {
            var serverDiff = serverTime - GetCurrentTime();
            return DateTime.UtcNow + serverDiff;
        }

        public DateTime LocalToServerTime(DateTime localTime)
        {
            var localDiff = localTime - DateTime.UtcNow;
            return GetCurrentTime() + localDiff;
        }

        public void AddDebugMinutes(int amount) {
            debugOffsetMs += amount*60*1000;
        }

        static void Flush() {
            PlayerPrefs.Save();
        }

        void Save(string key, long value) {
            // Format "X" writes a negative long as its 16-digit two's-complement hex, and the
            // HexNumber parse in Load reads that back as the same negative value.
            PlayerPrefs.SetString(key, value.ToString("X"));
        }

        long Load(string key, long @default) {
            long result;
            // An absent, empty or unparsable string yields the caller's default.
            string strVal = PlayerPrefs.GetString(key, null);
            if (!string.IsNullOrEmpty(strVal)) {
                if (!long.TryParse(strVal, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)) {
                    result = @default;
                }
            }
            else {
                result = @default;
            }
            return result;
        }
    }
}
