/*
 * Writes timestamped lines to one text file per instance. The file is opened when the object is
 * built and flushed after every line. One lock guards the enable flag, the file name and each
 * write, so each line is written whole even with several threads. Every 50,001st message checks a
 * running line count, and once the count is past the limit, writing starts again at the beginning
 * of the file.
 */
using System;
using System.IO;
using System.Diagnostics;
namespace Logging
{
    class Log
    {
        /// <summary>
        /// Number of messages between limit checks; the check runs only when the countdown has
        /// already reached zero.
        /// </summary>
        const ulong countToCheckSize = 50000;
        /// <summary>
        /// The file name holds the local short date, with any slashes of its format turned into dots.
        /// </summary>
        private string _filename =  Environment.CurrentDirectory + "\\" + Process.GetCurrentProcess().ProcessName + DateTime.Now.ToShortDateString().Replace('/', '.') + "." + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second  +".pid" + Process.GetCurrentProcess().Id + ".txt";
        private StreamWriter log;
        public string LogFile
        {
            get
            {
                lock (locker)
                {
                    return _filename;
                }
            }
        }
        bool logEnabled = true;
        public bool IsLogEnabled
        {
            get
            {
                lock (locker)
                {
                    return logEnabled;
                }
            }
            set
            {
                lock (locker)
                {
                    logEnabled = value;
                }
            }
        }
        object locker = new object();
        /// <summary>
        /// Line limit. When logLinesCount exceeds it at a check, the count returns to zero and
        /// writing rewinds.
        /// </summary>
        ulong maxLogLinesLength = 80000000;
        ulong logLinesCount = 0;
        ulong countCheckSize = countToCheckSize;

        public Log()
        {
            Init();
        }

        public Log(string filename)
        {
            this._filename = filename;
            Init();
        }

        public Log(uint prefix)
        {
            // Same pattern as the default name, with the prefix first. For prefix 2 at 9:05:03 the
            // name ends in ".9.5.3", because the time parts are not zero-padded.
            _filename = Environment.CurrentDirectory + "\\" + prefix + Process.GetCurrentProcess().ProcessName + DateTime.Now.ToShortDateString().Replace('/', '.') + "." + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second + ".pid" + Process.GetCurrentProcess().Id + ".txt";
            Init();
        }

        public void AddLogMessage(string msg)
        {
            lock (locker)
            {
                // This takes locker again through the property; Monitor locks are re-entrant, so
                // the thread does not block itself.
                if (IsLogEnabled)
                {
                    log.WriteLine(DateTime.Now.ToString() + " " + msg);

                    logLinesCount++;
                    // The countdown runs from 50000 to 0, so the first check falls on message
                    // 50,001 and then every 50,001 messages.
                    if (countCheckSize != 0)
                        countCheckSize--;
                    else
                    {
                        countCheckSize = countToCheckSize;
                        if (logLinesCount > maxLogLinesLength)
                        {
                            logLinesCount = 0;
                            // The stream rewinds without being truncated, so new lines overwrite
                            // from byte zero and older bytes beyond them stay.
                            log.BaseStream.Position = 0;
                        }
                    }
                }
            }
        }

        private void Init()
        {
            // A StreamWriter built on a path creates the file, or overwrites it if it exists.
            log = new StreamWriter(this._filename);
            // Each WriteLine reaches the file at once, so the buffer is already empty when the
            // position is reset.
            log.AutoFlush = true;
        }
    }
}
