// Stand-in for the Unity engine (a host that is not rebuilt here): Debug, the player log, written to the
// console (messages to standard output, warnings and errors to standard error).
using System;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) {
            Console.Out.WriteLine(message);
        }

        public static void Log(object message, Object context) {
            Console.Out.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args) {
            Console.Out.WriteLine(format, args);
        }

        public static void LogWarning(object message) {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogWarning(object message, Object context) {
            LogWarning(message);
        }

        public static void LogError(object message) {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context) {
            LogError(message);
        }

        public static void LogException(Exception exception) {
            Console.Error.WriteLine("Exception: " + exception);
        }

        public static void LogException(Exception exception, Object context) {
            LogException(exception);
        }
    }
}
