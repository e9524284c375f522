// Stand-in for Unity's UnityEngine.Debug and its ILogger: messages go to standard error, unless
// Debug.unityLogger.logEnabled was turned off. Exceptions thrown out of the game's messages,
// coroutines and event handlers are shown even then (Report), so a run never hides them.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        private sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        private static readonly Logger logger = new Logger();

        public static ILogger unityLogger { get { return logger; } }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }

        private static void Write(string kind, object message)
        {
            if (logger.logEnabled)
                Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }

        internal static void Report(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }
}
