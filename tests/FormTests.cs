using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MainForm;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The real window under Xvfb, driven as a user does: controls found by name, text set,
    /// buttons pressed, the bound tables read. The meters stand in on the link Com1.
    /// </summary>
    [Collection("form")]
    public class FormTests : IDisposable
    {
        Socat line;
        fmMain form;

        public FormTests()
        {
            foreach (string f in new[] { "Configs.xml", "Configs2.xml", "Pulsar.pul" })
                File.Delete(f);
        }

        void Meters(string args) { line = Socat.Meters(1, args); }

        fmMain Start()
        {
            form = new fmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        T Get<T>(string name) => (T)typeof(fmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        void Press(string button) => Get<Button>(button).PerformClick();
        dsCurr.CurrParamDataTable Table(string name) => Get<dsCurr>(name).CurrParam;

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Close();
            line?.Dispose();
        }

        [Fact]
        public void ProgramStartsFromItsOutputFolder()
        {
            var p = Process.Start(new ProcessStartInfo("mono", "MainForm.exe") { UseShellExecute = false });
            bool exited = p.WaitForExit(4000);
            if (!exited) p.Kill();
            Assert.False(exited);
        }

        [Fact]
        public void DetermineFillsTheAddressTheModelAndTheGrids()
        {
            Meters("00000005:99");
            Start();
            Press("bGetDev");
            Assert.Equal("00000005", Get<TextBox>("tbNetAdr").Text);
            Assert.Equal("РадиоПульсар-M", Get<TextBox>("tbModelDevice").Text);
            Assert.Equal(16, Table("dsCurr2").Count);
            Assert.Equal("LN", Table("dsSys")[2].Name);
            Assert.Equal("KAdd1", Table("dsWAdd")[0].Name);
            Assert.True(Get<DsInfo>("dsInfo").Info.Count >= 4);
        }

        [Fact]
        public void SettingsAreWrittenOnCloseAndReadOnTheNextStart()
        {
            Start();
            Get<TextBox>("tbNetAdr").Text = "123";
            Get<CheckBox>("chTestLine").Checked = true;
            Get<TextBox>("textBoxIP").Text = "127.0.0.1";
            form.Close();
            Start();
            Assert.Equal("00000123", Get<TextBox>("tbNetAdr").Text);
            Assert.True(Get<CheckBox>("chTestLine").Checked);
            Assert.Equal("127.0.0.1", Get<TextBox>("textBoxIP").Text);
        }
    }
}
