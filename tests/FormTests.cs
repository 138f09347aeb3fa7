/*
 * Drives the main window through whole user tasks. Each test writes a config file, starts meters
 * on a serial link or on TCP ports through Socat, opens fmMain and works its private controls
 * through reflection. Press shows the tab pages that hold a button before clicking it. Answer arms
 * a timer that settles the next dialog, so it has to be armed before the action that opens one.
 * Group jobs run on a thread kept in fmMain's ThGroup field, which WaitForGroup waits out while
 * pumping messages.
 */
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
        /// <summary>
        /// Meters started by the current test; null when it starts none, which Dispose allows for.
        /// </summary>
        Socat line;
        fmMain form;

        /// <summary>
        /// xUnit builds a new instance for each test, so before every test this clears Configs2.xml
        /// and the group list Pulsar.pul left by earlier ones. It then writes Configs.xml for the
        /// Com1 line at 9600 baud.
        /// </summary>
        public FormTests()
        {
            foreach (string f in new[] { "Configs2.xml", "Pulsar.pul" })
                File.Delete(f);
            // the timeouts a user sets for a slow line: the stand-in answers slower than a meter
            var config = new dsConfig();
            var c = config.Config.NewConfigRow();
            c.NetAdr = "00000000"; c.ComPort = "Com1"; c.PortSpeed = 9600; c.TestLine = false;
            c.AfteTimeOut = 500; c.BefoTimeOut = 20; c.MaxRepeat = 3;
            config.Config.AddConfigRow(c);
            config.WriteXml("Configs.xml");
        }

        /// <summary>
        /// Link number 1 matches ComPort Com1 in the config written above.
        /// </summary>
        void Meters(string args) { line = Socat.Meters(1, args); }

        fmMain Start()
        {
            // DoEvents lets the window finish its load work before the test touches any control.
            form = new fmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Reads a private fmMain field by name. With a wrong name GetField returns null and the
        /// call throws NullReferenceException.
        /// </summary>
        T Get<T>(string name) => (T)typeof(fmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        // Opens the tabs that hold the button, as a user does, then presses it.
        void Press(string button)
        {
            var b = Get<Button>(button);
            // A control on a tab page that is not selected is not visible, and PerformClick only
            // clicks a button that can be selected. So every enclosing tab page is selected, going
            // outward from the button.
            for (Control c = b; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            Application.DoEvents();
            b.PerformClick();
        }
        dsCurr.CurrParamDataTable Table(string name) => Get<dsCurr>(name).CurrParam;

        // Lets the window work (the group jobs run on a thread and Invoke into it) until done.
        static void Pump(Func<bool> done, int seconds = 60)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            // Running out of time is not a failure here: after the limit the test goes on, and its
            // asserts fail instead.
            while (!done() && DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
        }

        void WaitForGroup()
        {
            // A null field means no job was started. The last DoEvents runs any Invoke calls the
            // thread queued just before it ended.
            Pump(() => { var t = Get<Thread>("ThGroup"); return t == null || !t.IsAlive; });
            Application.DoEvents();
        }

        // Answers the dialog that the next action opens.
        static void Answer(DialogResult result) => Answer(f => f.DialogResult = result);

        static void Answer(Action<Form> answer)
        {
            // A WinForms timer ticks on this thread, even inside the message loop a modal dialog
            // runs. Every 200 ms it looks for the first open form other than fmMain, then stops
            // itself and applies the answer once. Setting DialogResult closes a modal dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (!(f is fmMain)) { timer.Stop(); answer(f); return; }
            };
            timer.Start();
        }

        static Button ButtonOf(Control c, string text)
        {
            foreach (Control child in c.Controls)
            {
                // Searches depth first. A child that is not a button is searched in turn, and a
                // button with other text is passed over. Returns null when no button has the text.
                var b = child as Button ?? ButtonOf(child, text);
                if (b != null && b.Text == text) return b;
            }
            return null;
        }

        dsPul.RegestratorDataTable Group => Get<dsPul>("dsPulList").Regestrator;

        fmMain StartOn(string meters, string address)
        {
            Meters(meters);
            Start();
            Get<TextBox>("tbNetAdr").Text = address;
            return form;
        }

        public void Dispose()
        {
            // CheckForIllegalCrossThreadCalls is static, so the value one test sets would carry
            // into every later test. It is set back to false here.
            if (form != null && !form.IsDisposed) form.Close();
            line?.Dispose();
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        [Fact]
        public void ProgramStartsFromItsOutputFolder()
        {
            // Passes only if the program is still running after four seconds, which means it did
            // not stop at start. The process is then killed.
            var p = Process.Start(new ProcessStartInfo("mono", "MainForm.exe") { UseShellExecute = false });
            bool exited = p.WaitForExit(4000);
            if (!exited) p.Kill();
            Assert.False(exited);
        }

        [Fact]
        public void DetermineFillsTheAddressTheModelAndTheGrids()
        {
            // A meter at address 5 of type 99. Determine fills in the address, the model name, 16
            // current rows, the parameter and flat tables, and at least four log entries.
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
            // The address is kept as eight digits, so the 123 typed comes back as 00000123.
            Assert.Equal("00000123", Get<TextBox>("tbNetAdr").Text);
            Assert.True(Get<CheckBox>("chTestLine").Checked);
            Assert.Equal("127.0.0.1", Get<TextBox>("textBoxIP").Text);
        }

        [Fact]
        public void ReadAllShowsTheReadingsAndWithTheLineTestTheLines()
        {
            StartOn("00000005:99", "5");
            Press("bReadCurrent");
            // Without the line test the comment stays empty. With it, row 15 shows Норма and its
            // Error flag is set.
            Assert.Equal("0", Table("dsCurr2")[0].Value);
            Assert.Equal("", Table("dsCurr2")[0].CommentEr);
            Get<CheckBox>("chTestLine").Checked = true;
            Press("bReadCurrent");
            Assert.Equal("Норма", Table("dsCurr2")[15].CommentEr);
            Assert.True(Table("dsCurr2")[15].Error);
        }

        [Fact]
        public void WriteSendsTheTickedReadingsAndResetZeroesThem()
        {
            StartOn("00000005:99", "5");
            Press("bGetDev");
            // The value uses a decimal comma, and it reads back in the same form.
            Table("dsCurr2")[2].Value = "12,5";
            Press("bSaveCurrent");
            Assert.Equal("Записано", Table("dsCurr2")[2].CommentEr);
            Press("bReadCurrent");
            Assert.Equal("12,5", Table("dsCurr2")[2].Value);
            Press("bResetCurrent");
            Press("bReadCurrent");
            Assert.Equal("0", Table("dsCurr2")[2].Value);
        }

        [Fact]
        public void ParametersAreReadAndWrittenWithThePcClock()
        {
            StartOn("00000005:99", "5");
            Press("bGetDev");
            var sys = Table("dsSys");
            // Only rows with fWrite set are written. Row 0 holds the clock and takes the PC's
            // time, so its read-back falls between ten seconds before now and two seconds after.
            sys[2].Value = "7";
            sys[2].fWrite = true;
            sys[0].fWrite = true;
            Press("bWrAllSys");
            Assert.Equal("Записано", sys[2].CommentEr);
            Press("breadAllSys");
            Assert.Equal("Прочитано", sys[2].CommentEr);
            // The expected text is formatted with N2 in the test's culture, so it matches that
            // culture's separators.
            Assert.Equal(7.0.ToString("N2"), sys[2].Value);
            Assert.InRange(DateTime.Parse(sys[0].Value), DateTime.Now.AddSeconds(-10), DateTime.Now.AddSeconds(2));
        }

        [Fact]
        public void DeviceResetWritesTheFactoryValuesThenP()
        {
            StartOn("00000005:99", "5");
            Press("bGetDev");
            Table("dsSys")[2].Value = "7";
            Table("dsSys")[2].fWrite = true;
            Press("bWrAllSys");
            Press("bDefaultSys");
            var log = Get<DsInfo>("dsInfo").Info;
            // The last frame written must begin with the meter's address bytes 00 00 00 05,
            // followed by the listed bytes. After the reset the parameter reads 0.
            Assert.Equal("00 00 00 05 06 0c 50 3d ", log[log.Count - 1].WriteData.Substring(0, 24));
            Press("breadAllSys");
            Assert.Equal(0.0.ToString("N2"), Table("dsSys")[2].Value);
            // With another entry of the port list chosen, writing and resetting must still leave
            // both buttons enabled.
            Get<ComboBox>("CBPort").SelectedIndex = 8;
            Press("bWrAllSys");
            Press("bDefaultSys");
            Assert.True(Get<Button>("bWrAllSys").Enabled && Get<Button>("bDefaultSys").Enabled);
        }

        [Fact]
        public void FlatMeterReadingsAreSetAndReadOnTheirTab()
        {
            StartOn("00000005:99", "5");
            Press("bGetDev");
            Press("btReadAdd");
            var add = Table("dsWAdd");
            Assert.Equal("0", add[3].Value);
            add[3].Value = "41";
            add[3].fWrite = true;
            // Armed before the press, because the write opens a dialog that OK confirms.
            Answer(DialogResult.OK);
            Press("bWriteAdd");
            Assert.Equal("Записано", add[3].CommentEr);
            // The value is cleared, so only a read from the meter can bring 41 back.
            add[3].Value = "";
            Press("btReadAdd");
            Assert.Equal("41", add[3].Value);
        }

        [Fact]
        public void GroupModeLoadsTheListAndSavesItWhenLeft()
        {
            // A list file with one meter, at address 5 and type 99. Switching to group mode loads
            // it and shows the model name for type 99.
            var list = new dsPul();
            var row = list.Regestrator.NewRegestratorRow();
            row.Adress = "00000005"; row.Typ = 99;
            list.Regestrator.AddRegestratorRow(row);
            list.WriteXml("Pulsar.pul");
            Start();
            Get<RadioButton>("rBManyDevice").Checked = true;
            Assert.Equal("00000005", Group[0].Adress);
            Assert.Equal("РадиоПульсар-M", Group[0].TypName);
            Group[0].Adress = "00000006";
            // Leaving group mode after a change asks a question. Yes writes the changed list to
            // Pulsar.pul and empties the grid.
            Answer(DialogResult.Yes);
            Get<RadioButton>("rBOneDevice").Checked = true;
            Assert.Equal(0, Group.Count);
            var saved = new dsPul();
            saved.ReadXml("Pulsar.pul");
            Assert.Equal("00000006", saved.Regestrator[0].Adress);
        }

        [Fact]
        public void SearchAddsEachMeterFoundWithItsType()
        {
            // as under a debugger on Windows: a control touched off the form's thread throws
            Control.CheckForIllegalCrossThreadCalls = true;
            // Two meters answer, at 5 with type 99 and at 7 with type 2. Searching from 4 to 7
            // finds both, numbers them 1 and 2, and ends the group box title with the count.
            StartOn("00000005:99 00000007:2", "5");
            Get<RadioButton>("rBManyDevice").Checked = true;
            Get<TextBox>("tBStartFind").Text = "4";
            Get<TextBox>("tBFinishFind").Text = "7";
            Press("bFindDev");
            WaitForGroup();
            Assert.Equal(new[] { "00000005", "00000007" }, new[] { Group[0].Adress, Group[1].Adress });
            Assert.Equal(new long[] { 99, 2 }, new[] { Group[0].Typ, Group[1].Typ });
            Assert.Equal(new long[] { 1, 2 }, new[] { Group[0].nn, Group[1].nn });
            Assert.EndsWith("всего 2", Get<GroupBox>("gBManyDevice").Text.TrimEnd());
            var grid = Get<DataGrid>("dGRoup");
            // DataGridCell takes the row first. Leaving row 0 after its address is edited commits
            // the edit, and that row's type drops to 0 while row 1 keeps 2.
            grid.CurrentCell = new DataGridCell(1, 1);
            grid.CurrentCell = new DataGridCell(0, 1);
            Group[0].Adress = "00000009";
            grid.CurrentCell = new DataGridCell(1, 1);
            Assert.Equal(new long[] { 0, 2 }, new[] { Group[0].Typ, Group[1].Typ });
            Press("but_ClearGroup");
            Assert.Equal(0, Group.Count);
        }

        void GroupOf(params string[] addresses)
        {
            // Adds a group row of type 0 for each address given.
            Get<RadioButton>("rBManyDevice").Checked = true;
            foreach (string a in addresses)
            {
                var row = Group.NewRegestratorRow();
                row.Adress = a;
                row.Typ = 0;
                Group.AddRegestratorRow(row);
            }
        }

        string[] Comments() { var c = new string[Group.Count]; for (int i = 0; i < c.Length; i++) c[i] = Group[i].Comment; return c; }

        [Fact]
        public void GroupJobsTellEachRowsResult()
        {
            // 5 and 7 answer and 9 has no meter, so every job here ends with the two meters
            // reporting and 9 showing Нет связи.
            StartOn("00000005:99 00000007:2", "5");
            GroupOf("00000005", "00000007", "00000009");
            // Only the ticked row 1 is written, with 3. That is the value the meter at 7 reports
            // back when all are tested.
            Table("dsSys")[1].Value = "3";
            Table("dsSys")[1].fWrite = true;
            Press("bWrAllSys");
            WaitForGroup();
            Assert.Equal(new[] { "Выполнено", "Выполнено", "Нет связи" }, Comments());
            Press("bTestAll");
            WaitForGroup();
            // a type 1 meter reads B as its diagnostic parameter, a type 2 one as the value written
            Assert.Equal(new[] { "0", "3", "Нет связи" }, Comments());
            Press("bResetCurrent");
            WaitForGroup();
            Assert.Equal(new[] { "Выполнено", "Выполнено", "Нет связи" }, Comments());
            Press("bDefaultSys");
            WaitForGroup();
            Assert.Equal(new[] { "Выполнено", "Выполнено", "Нет связи" }, Comments());
        }

        [Fact]
        public void StopEndsAGroupJobEarly()
        {
            StartOn("00000005:99", "5");
            // Five rows for the same meter give Stop, pressed at once, time to land before the
            // last row. At least one row then keeps an empty comment.
            GroupOf("00000005", "00000005", "00000005", "00000005", "00000005");
            Press("bWrAllSys");
            Press("bStop");
            WaitForGroup();
            Assert.Contains("", Comments());
        }

        [Fact]
        public void ImportedFlatsShowAndGoIntoTheFloorModules()
        {
            StartOn("00000005:99", "5");
            Get<RadioButton>("rBManyDevice").Checked = true;
            // data/flats.csv holds four flats. They load into the import table, which becomes the
            // grid's data source itself.
            Get<TextBox>("textBoxFileName").Text = "data/flats.csv";
            Press("buttonOpen");
            var flats = Get<ImportExcel.XSDImportExcel>("xsdImportExcel").eImportExcel;
            Assert.Equal(4, flats.Count);
            Assert.Same(flats, Get<DataGrid>("dataGridExcel").DataSource);
            Press("buttonSaveData");
            // No answers the question that leaving group mode then asks.
            Answer(DialogResult.No);
            Get<RadioButton>("rBOneDevice").Checked = true;
            Get<TextBox>("tbNetAdr").Text = "5";
            Press("bGetDev");
            Press("btReadAdd");
            // The floor module at 5 now holds the imported flat readings, and parameter row 4
            // reads 102.
            Assert.Equal(new[] { "12,5", "7", "1", "2" }, new[] { Table("dsWAdd")[0].Value, Table("dsWAdd")[1].Value, Table("dsWAdd")[2].Value, Table("dsWAdd")[3].Value });
            Press("breadAllSys");
            Assert.Equal(102.0.ToString("N2"), Table("dsSys")[4].Value);
        }

        [Fact]
        public void MoxaServerLinkCarriesARead()
        {
            // Two free ports: one carries the meter frames, and the other the commands, answered
            // by a process started with --moxa.
            int data = Socat.FreePort(), command = Socat.FreePort();
            using (Socat.MetersOnTcp(data, "00000005:99"))
            using (Socat.MetersOnTcp(command, "--moxa"))
            {
                Start();
                Get<RadioButton>("radioButtonClient").Checked = true;
                Get<TextBox>("textBoxIP").Text = "127.0.0.1";
                Get<TextBox>("textBoxPortClient").Text = data.ToString();
                Get<TextBox>("textBoxComandPort").Text = command.ToString();
                Press("bGetDev");
                Assert.Equal("00000005", Get<TextBox>("tbNetAdr").Text);
                Press("bReadCurrent");
                Assert.Equal("0", Table("dsCurr2")[0].Value);
            }
        }

        [Fact]
        public void MoxaClientLinkCarriesARead()
        {
            int port = Socat.FreePort();
            Start();
            Get<RadioButton>("radioButtonServer").Checked = true;
            Get<TextBox>("textBoxPortServer").Text = port.ToString();
            Get<TextBox>("tbNetAdr").Text = "5";
            // The form listens as a server. socat dials it, retrying 40 times 0.2 s apart, and
            // joins the port to a process answering as meter 5 of type 99.
            using (new Socat("tcp:127.0.0.1:" + port + ",retry=40,interval=0.2", "EXEC:\"mono MeterStandIn.exe 00000005:99\""))
            {
                // With the line test off, a plain read fills in the model name even without a
                // Determine first.
                Get<CheckBox>("chTestLine").Checked = false;
                Press("bReadCurrent");
                Assert.Equal("РадиоПульсар-M", Get<TextBox>("tbModelDevice").Text);
                Assert.Equal("0", Table("dsCurr2")[0].Value);
            }
        }

        [Fact]
        public void ExchangeLogIsSavedAsXml()
        {
            StartOn("00000005:99", "5");
            Press("bGetDev");
            // The old file is removed, so the read below can only see the file this save writes.
            File.Delete("Protocol.xml");
            // The dialog that the first menu item opens is answered by clicking its Save button.
            // The file must then hold as many entries as the log shown.
            Answer(f => ButtonOf(f, "Save").PerformClick());
            Get<ContextMenu>("cMProtoc").MenuItems[0].PerformClick();
            var saved = new DsInfo();
            saved.ReadXml("Protocol.xml");
            Assert.Equal(Get<DsInfo>("dsInfo").Info.Count, saved.Info.Count);
        }
    }
}
