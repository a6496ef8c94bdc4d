// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System;

namespace Pelvenex
{
    /// <summary>
    /// Writes one line to standard output with its level.
    /// </summary>
    public static class Logger
    {
        public static void Message(string msg)
        {
            Write("MESSAGE", msg);
        }

        public static void Info(string msg)
        {
            Write("INFO", msg);
        }

        public static void Debug(string msg)
        {
            Write("DEBUG", msg);
        }

        public static void Error(string msg)
        {
            Write("ERROR", msg);
        }

        static void Write(string level, string msg)
        {
            Console.WriteLine("[" + level + "] " + msg);
        }
    }
}
