using System;
using System.Globalization;

namespace Obdevel {
    public static class Utils {
        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public static int Timestamp() {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Thousands separated by commas: 12345 gives "12,345".
        /// </summary>
        public static string FormatNumber(int p_value) {
            return p_value.ToString("N0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "m:ss" under an hour, else "h:mm:ss"; negative values show 0:00.
        /// </summary>
        public static string FormatTime(int p_seconds) {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, p_seconds));
            if(time.TotalHours >= 1) {
                return (int)time.TotalHours + ":" + time.ToString("mm\\:ss");
            }
            return time.Minutes + ":" + time.ToString("ss");
        }
    }
}
