/*
 * Wraps Unity's Debug logging so every message is framed by banner lines, with plain and formatted
 * info logs gated on the build type. Each short overload forwards to its context-taking form,
 * which hands the real Unity call to DebugLog as a callback.
 */
using UnityEngine;
using System.Diagnostics;

namespace AdExtension
{
    public static class AdDebug
    {
        /// <summary>
        /// Read once when the class is first used, so the debug-build check stays fixed for the
        /// rest of the run.
        /// </summary>
        private static bool isad = IsEnable();

        private static bool IsEnable()
        {
            return UnityEngine.Debug.isDebugBuild;
        }

        /// <summary>
        /// Runs the callback between two banner lines, so each call writes three console entries;
        /// the banners go through Debug.Log even when the wrapped message is a warning or an error.
        /// </summary>
        private static void DebugLog(System.Action callback)
        {
            UnityEngine.Debug.Log("***********************Ad***********************");
            callback();
            UnityEngine.Debug.Log("************************************************");
        }

        public static void Log(object message)
        {
            // A null context means the entry is tied to no object in the editor.
            Log(message, null);
        }

        /// <summary>
        /// Plain logs and LogFormat print only while isad is true, that is in debug builds.
        /// Warnings, errors and exceptions below always print, whatever isad or the build type.
        /// </summary>
        public static void Log(object message, Object context)
        {
            if (isad == false) { return; }
            DebugLog(() => UnityEngine.Debug.Log(message, context));
        }

        public static void LogFormat(string format, params object[] args)
        {
            LogFormat(null, format, args);
        }

        public static void LogFormat(Object context, string format, params object[] args)
        {
            // Returns before the callback is built, so outside debug builds the format string is
            // never expanded.
            if (isad == false) { return; }
            DebugLog(() => UnityEngine.Debug.LogFormat(context, format, args));
        }

        public static void LogWarning(object message)
        {
            LogWarning(message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            DebugLog(() => UnityEngine.Debug.LogWarning(message, context));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarningFormat(null, format, args);
        }

        public static void LogWarningFormat(Object context, string format, params object[] args)
        {
            DebugLog(() => UnityEngine.Debug.LogWarningFormat(context, format, args));
        }

        public static void LogError(object message)
        {
            LogError(message, null);
        }

        public static void LogError(object message, Object context)
        {
            DebugLog(() => UnityEngine.Debug.LogError(message, context));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogErrorFormat(null, format, args);
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            DebugLog(() => UnityEngine.Debug.LogErrorFormat(context, format, args));
        }

        public static void LogException(System.Exception exception)
        {
            LogException(exception, null);
        }

        public static void LogException(System.Exception exception, Object context)
        {
            // The exception is only logged, not rethrown, so execution carries on after the call.
            DebugLog(() => UnityEngine.Debug.LogException(exception, context));
        }

        public static void Break()
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
        {
        }
    }
}
