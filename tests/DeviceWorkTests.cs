/*
 * Checks the shared meter logic of DeviceBase and the DemoDevice meter, with no line at all.
 * DemoDevice is read for current and archive values. A scripted DeviceBase subclass feeds fixed
 * answers to the batch methods GetArhPars and NewCurrPars, so a test can count the calls and see
 * where a pass stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DeviceWork;
using Xunit;

namespace Tests
{
    public class DeviceWorkTests
    {
        [Fact]
        public void DemoDeviceReadsACurrentValueOrFailsWithTwelve()
        {
            // DemoDevice's read can succeed or fail on its own, so either outcome passes: quality
            // 192 with a value from 10 to 80, or quality 12 with no value.
            var pv = new DemoDevice().GetCurrPar("", "T1", "", "", "");
            if (pv.Qualit == 192)
                Assert.InRange((double)pv.Value, 10, 80);
            else
                Assert.True(pv.Qualit == 12 && pv.Value == null);
        }

        /// <summary>
        /// Kind 1 steps by whole hours, 2 by days and 3 by firsts of months. A step at the start
        /// counts, as in the day kind starting at midnight. From 10:15 to 13:40 that gives 11:00,
        /// 12:00 and 13:00, while 10:15 to 10:50 holds no whole hour and gives an empty list.
        /// </summary>
        [Theory]
        [InlineData("1", "2024-03-05 10:15", "2024-03-05 13:40", new[] { "2024-03-05 11:00", "2024-03-05 12:00", "2024-03-05 13:00" })]
        [InlineData("2", "2024-03-05 00:00", "2024-03-07 13:40", new[] { "2024-03-05", "2024-03-06", "2024-03-07" })]
        [InlineData("3", "2024-01-02", "2024-03-31", new[] { "2024-02-01", "2024-03-01" })]
        [InlineData("1", "2024-03-05 10:15", "2024-03-05 10:50", new string[0])]
        public void DemoDeviceArchivesKeepWholeStepsInsideTheRange(string kind, string start, string end, string[] times)
        {
            var arr = (ArrayList)new DemoDevice().GetArhPar("", "V1", kind, "", "", DateTime.Parse(start), DateTime.Parse(end));
            Assert.Equal(Array.ConvertAll(times, DateTime.Parse), arr.ToArray().Select(o => ((ParametrValue)o).Time));
        }

        [Fact]
        public void DemoDeviceAnswersAnUnknownArchiveWithTwentyFour()
        {
            // An unknown kind answers one ParametrValue instead of a list, hence the different
            // cast.
            var pv = (ParametrValue)new DemoDevice().GetArhPar("", "V1", "9", "", "", DateTime.Now, DateTime.Now);
            Assert.Equal(24, pv.Qualit);
        }

        // Answers from a list, one a call, as a meter would.
        class Scripted : DeviceBase
        {
            /// <summary>
            /// Dequeue throws on an empty queue, so any call beyond the answers queued fails the
            /// test.
            /// </summary>
            public readonly Queue<object> Answers = new Queue<object>();
            public int Calls;
            public override object GetArhPar(string p1, string p2, string p3, string p4, string p5, DateTime s, DateTime e) { Calls++; return Answers.Dequeue(); }
            public override ParametrValue NewCurrPar(string p1, string p2, string p3, string p4, string p5, object v) { Calls++; return (ParametrValue)Answers.Dequeue(); }
        }

        static ParamValArh[] Arh(int n) => Enumerable.Range(0, n).Select(_ => new ParamValArh()).ToArray();

        [Fact]
        public void GetArhParsStopsThePassAtTwelveAndReplacesAQualityFourList()
        {
            // Trace: the first call answers a list whose first value has quality 4, and entry 0
            // ends up holding that value. The second call answers 12, and no more calls follow, so
            // Calls is 2. Entries 2 and 3 still get quality 12, each in its own object.
            var dev = new Scripted();
            dev.Answers.Enqueue(new ArrayList { new ParametrValue { Qualit = 4 }, new ParametrValue() });
            dev.Answers.Enqueue(new ParametrValue { Qualit = 12 });
            var pvs = Arh(4);
            dev.GetArhPars(pvs);
            Assert.Equal(2, dev.Calls);
            Assert.Equal(4, ((ParametrValue)pvs[0].vals).Qualit);
            Assert.Equal(new[] { 12, 12 }, pvs.Skip(2).Select(p => ((ParametrValue)p.vals).Qualit));
            Assert.NotSame(pvs[2].vals, pvs[3].vals);
        }

        [Fact]
        public void NewCurrParsSkipsEntriesWithoutAValueAndStopsAtQualityZero()
        {
            var dev = new Scripted();
            dev.Answers.Enqueue(new ParametrValue());
            dev.Answers.Enqueue(new ParametrValue { Qualit = 0 });
            // Entry 1 has no value and takes no call. Entry 0 gets the fresh ParametrValue back
            // with quality 192, and entry 2 gets quality 0, which ends the pass. Entry 3 is never
            // sent, so its result stays null.
            var pvs = Enumerable.Range(0, 4).Select(_ => new ParamVal { val = new ParametrValue() }).ToArray();
            pvs[1].val = null;
            var res = dev.NewCurrPars(pvs);
            Assert.Equal(2, dev.Calls);
            Assert.Equal(new int?[] { 192, null, 0, null }, res.Select(r => r?.Qualit));
        }

        [Fact]
        public void ChannelStatusDependsOnTheModel()
        {
            // The same channel gives different answers per model: channel 1 is true on
            // Pulsar16M_RM but false on Pulsar_Pressure and USPD. A code with no known text, here
            // 7, gets the fixed fallback.
            Assert.True(DeviceBase.GetQual(ModelDevice.Pulsar16M_RM, 1));
            Assert.False(DeviceBase.GetQual(ModelDevice.Pulsar_Pressure, 1));
            Assert.True(DeviceBase.GetQual(ModelDevice.Pulsar10AN, 2));
            Assert.False(DeviceBase.GetQual(ModelDevice.USPD, 1));
            Assert.Equal("Обрыв", DeviceBase.GetCommentErChannel(ModelDevice.Pulsar6, 0));
            Assert.Equal("Открыт", DeviceBase.GetCommentErChannel(ModelDevice.Dozator1, 1));
            Assert.Equal("Не известный вид ошибки", DeviceBase.GetCommentErChannel(ModelDevice.Pulsar6, 7));
        }
    }
}
