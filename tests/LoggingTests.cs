using System;
using System.IO;
using System.Linq;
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
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Assert.Contains("] проверка журнала", new StreamReader(s).ReadToEnd());
        }
    }
}
