/*
 * Provides two static front ends, Logger and Logger2, and each one owns a Log created when its
 * class is first used, so they write to two separate files. Each front end takes its own lock
 * around every call before Log takes its own lock, which keeps the formatting and the write
 * together. Plain messages get the managed thread id added; an exception is turned into one
 * multi-line entry.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace Logging
{
    public class Logger
    {
        /// <summary>
        /// Built with the default timestamped file name when the type is initialized.
        /// </summary>
        private static Log logger = new Log();
        private static object locker = new Object();
        public static void AddMessage(string message)
        {
            lock (locker)
            {
                // Example: on thread 7 the message "start" is stored as "Thread [7] start", after
                // Log's date stamp.
                logger.AddLogMessage("Thread [" + Thread.CurrentThread.ManagedThreadId + "] " + message);
            }
        }
        /// <summary>
        /// A null ex throws NullReferenceException as soon as TargetSite is read.
        /// </summary>
        public static void AddMessage(Exception ex)
        {
            lock (locker)
            {
                string log_str;
                // TargetSite is null for an exception that was never thrown; the line then names no method.
                log_str = "EXCEPTION at " + ex.TargetSite;
                log_str += Environment.NewLine;
                log_str += "Exception message: ";
                log_str += ex.Message;
                log_str += Environment.NewLine;
                log_str += "Source: ";
                log_str += ex.Source;
                log_str += Environment.NewLine;
                log_str += "Exception stacktrace:";
                log_str += Environment.NewLine;
                // Only this exception's own fields are written and InnerException is not followed;
                // one timestamp heads the whole block, since Log stamps once per call.
                log_str += ex.StackTrace;
                logger.AddLogMessage(log_str);
            }
        }

        public static bool IsLoggingEnabled
        {
            get
            {
                lock (locker)
                {
                    // Reads the Log's flag, which Log guards again with its own lock.
                    return logger.IsLogEnabled;
                }
            }
            set
            {
                lock (locker)
                {
                    // While false, Log drops messages without counting them.
                    logger.IsLogEnabled = value;
                }
            }
        }

    }

    public class Logger2
    {
        /// <summary>
        /// Prefix 2 adds a leading "2" to the file name, which keeps this file apart from Logger's
        /// even when both start in the same second.
        /// </summary>
        private static Log logger2 = new Log(2);
        /// <summary>
        /// This lock is separate from Logger's, so the two front ends never wait on each other.
        /// </summary>
        private static object locker2 = new Object();
        public static void AddMessage(string message)
        {
            lock (locker2)
            {
                // Same thread-tagged form as Logger.AddMessage, but written to the second file.
                logger2.AddLogMessage("Thread [" + Thread.CurrentThread.ManagedThreadId + "] " + message);
            }
        }
        public static void AddMessage(Exception ex)
        {
            lock (locker2)
            {
                string log_str;
                // Same layout as Logger's exception entry, so both files read alike.
                log_str = "EXCEPTION at " + ex.TargetSite;
                log_str += Environment.NewLine;
                log_str += "Exception message: ";
                log_str += ex.Message;
                log_str += Environment.NewLine;
                log_str += "Source: ";
                log_str += ex.Source;
                log_str += Environment.NewLine;
                log_str += "Exception stacktrace:";
                log_str += Environment.NewLine;
                log_str += ex.StackTrace;
                logger2.AddLogMessage(log_str);
            }
        }

        public static bool IsLoggingEnabled
        {
            get
            {
                lock (locker2)
                {
                    return logger2.IsLogEnabled;
                }
            }
            set
            {
                lock (locker2)
                {
                    // Affects only Logger2's file; Logger keeps writing.
                    logger2.IsLogEnabled = value;
                }
            }
        }

    }
}
