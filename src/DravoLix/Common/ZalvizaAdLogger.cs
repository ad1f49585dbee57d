/*
 * Filters formatted messages by severity and forwards them to Unity's console. The internal D, W
 * and E shortcuts all go through Log, which checks one static threshold shared by every caller and
 * picks the matching Debug.Log*Format call.
 */
using UnityEngine;

namespace DravoLix.Common
{
    public class ZalvizaAdLogger
    {
        public enum ZalvizaAdLogLevel
        {
            Debug,
            Warn,
            Error,
            /// <summary>
            /// None is above every real level, so as the threshold, which is also its default, it
            /// silences all output.
            /// </summary>
            None = int.MaxValue
        }

        private static ZalvizaAdLogLevel s_LogLevel = ZalvizaAdLogLevel.None;

        /// <summary>
        /// The threshold can only be set, not read; setting Warn, for example, drops D calls and
        /// keeps W and E.
        /// </summary>
        public static ZalvizaAdLogLevel LogLevel
        {
            set
            {
                ZalvizaAdLogger.s_LogLevel = value;
            }
        }

        internal static void D(string format, params object[] args)
        {
            Log(ZalvizaAdLogLevel.Debug, format, args);
        }

        internal static void W(string format, params object[] args)
        {
            Log(ZalvizaAdLogLevel.Warn, format, args);
        }

        internal static void E(string format, params object[] args)
        {
            Log(ZalvizaAdLogLevel.Error, format, args);
        }

        private static void Log(ZalvizaAdLogLevel level, string format, params object[] args)
        {
            // The enum values rise from Debug to Error, so the >= test keeps the given level and
            // anything more severe.
            if (level >= s_LogLevel)
            {
                switch (level)
                {
                    case ZalvizaAdLogLevel.Debug:
                        Debug.LogFormat(format, args);
                        break;
                    case ZalvizaAdLogLevel.Warn:
                        Debug.LogWarningFormat(format, args);
                        break;
                    case ZalvizaAdLogLevel.Error:
                        Debug.LogErrorFormat(format, args);
                        break;
                }
            }
        }

    }
}
