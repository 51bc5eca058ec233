/*
 * Writes tagged log lines by level. Error and info lines go to the console with a prefix and are
 * also kept by the resolved ILogger. Debug lines are only kept, never printed. Any ILogger call is
 * skipped when the resolved logger is null.
 */
using System;
using Shared.MivaLin.Interfaces;

namespace Shared
{
    public class SmartLogger
    {
        private const string logPrefix = "#MIVALIN#";
        public enum Type
        {
            Error, Info, Debug
        }

        /// <summary>
        /// Both the type name and a level word are added. For example, log("Net", "timeout",
        /// Type.Error) prints "#MIVALIN# - ERROR - Error - Net - timeout".
        /// </summary>
        public static void log(object tag, object text, Type type)
        {
            switch (type)
            {
                case Type.Error:
                    error($"{type} - {tag}", text);
                    break;
                case Type.Debug:
                    debug($"{type} - {tag}", text);
                    break;
                case Type.Info:
                    info($"{type} - {tag}", text);
                    break;

            }
        }

        /// <param name="tag">Name of the Module/Controller/Activity/Screen</param>
        /// <param name="text">Describes the error in one or two words.</param>
        public static void error(object tag, object text)
        {
            log($"ERROR - {tag}", text);
        }
        /// <param name="tag">Name of the Module/Controller/Activity/Screen/Thread</param>
        /// <param name="text">Prints tracking information.</param>
        public static void info(object tag, object text)
        {
            log($"INFO - {tag}", text);
        }
        /// <param name="tag">Name of the Controller/Method/Class/Thread</param>
        /// <param name="text">Test to be logged.</param>
        public static void debug(object tag, object text)
        {
            String muTag = $"DEBUG - {tag}";
            retainLog($"{muTag} - {text}");
        }

        private static void log(object tag, object text)
        {
            String log = $"{tag} - {text}";
            Console.WriteLine($"{logPrefix} - {log}");
            retainLog(log);
        }

        /// <summary>
        /// Nothing is kept when no ILogger resolves.
        /// </summary>
        private static void retainLog(string log)
        {
            var flipsideLogger = SmartResolver.GetInstance<ILogger>();
            flipsideLogger?.retainLog(log);
        }

        /// <summary>
        /// Returns null when no logger resolves.
        /// </summary>
        public static string getLogs()
        {
            var flipsideLogger = SmartResolver.GetInstance<ILogger>();
            return flipsideLogger?.getLogs();
        }

        public static void removeLogs()
        {
            var flipsideLogger = SmartResolver.GetInstance<ILogger>();
            flipsideLogger?.removeLogs();
        }
    }
}
