/*
 * Checks that each logger writes a message into its text file in the working folder. The file is
 * found as the newest one matching the name pattern.
 */
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Threading;
using Logging;
using Xunit;

namespace Tests
{
    public class LoggingTests
    {
        [Fact]
        public void AddMessageWritesItsLineToTheLogFile()
        {
            Logger.AddMessage("проверка журнала");
            string file = Directory.GetFiles(Environment.CurrentDirectory, "*.pid*.txt").OrderByDescending(File.GetLastWriteTime).First();
            // Opened with FileShare.ReadWrite, so the read works even while the logger keeps the
            // file open. The message follows a bracketed prefix.
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Assert.Contains("] проверка журнала", new StreamReader(s).ReadToEnd());
        }

        [Fact]
        public void Logger2StartsUnderACultureWhoseShortDateHasSlashes()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Short dates in en-US use slashes. The culture is set back in finally, so later tests
            // on this thread keep their own.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try { Logger2.AddMessage("второй журнал"); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            string file = Directory.GetFiles(Environment.CurrentDirectory, "2*.pid*.txt").OrderByDescending(File.GetLastWriteTime).First();
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Assert.Contains("] второй журнал", new StreamReader(s).ReadToEnd());
        }
    }
}
