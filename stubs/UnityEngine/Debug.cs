// Stand-in for UnityEngine.Debug: the console is standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Each message is one console line, without the stack trace Unity attaches.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[Warning] " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("[Exception] " + exception);
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
