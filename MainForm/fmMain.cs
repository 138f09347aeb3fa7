/*
 * Holds the startup entry point and part of a Windows Forms window. The window detects a device's
 * model at a network address, builds parameter grids for that model (or for a device group) from
 * structure tables, and reads or writes those parameters through the shared Pul object.
 * GetTypeDevice sets DevType, and DevName turns it into the key looked up in dsStruct, dsStructSys
 * and dsStructSets. PrepareGridDev rebuilds dsCurr2, dsSys and dsWAdd from those entries, and
 * DefaultConfig, WriteCurrent, WriteSys, SetVal and ReadSystem then work row by row on the same
 * tables, sharing the PVs array field and reporting failure through ReadEr. Traffic and status
 * lines go to the dsInfo log through AddInfo and the byte loggers, which hand the work to the UI
 * thread when called from another thread or in group mode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DeviceWork;
using SerialTepl;
using PulsarWork;
using ImportExcel;

namespace MainForm
{
	public partial class fmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread; Run shows the form and
		/// pumps its messages until it closes.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new fmMain());
		}
        /// <summary>
        /// задание сетевого номера
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbNetAdr_TextChanged(object sender, EventArgs e)
        {
            // Any edit of the address drops the known model, so the next GetTypeDevice call
            // queries the device again instead of reusing the old type.
            DevType = -1;
            // Goes through the NetAdr setter, which normalises the text to exactly eight
            // characters.
            NetAdr = tbNetAdr.Text;
        }
        /// <summary>
        /// возвращает имя типа прибора взависимости от признака
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private string GetDevName(int n)
        {
            
            // Maps a ModelDevice code to the name the structure tables use as DeviceParam.Name.
            // Several returned names differ in form from the constant names, so a change here must
            // match the name stored in the structure data. Any other code, including the -1 set
            // when no type is known, gives "Не определён".
            switch (n)
            {
                case ModelDevice.Pulsar6: return "Pulsar6";
                case ModelDevice.Pulsar10: return  "Pulsar10";
                case ModelDevice.Pulsar16: return  "Pulsar16";
                case ModelDevice.Pulsar16RM: return  "Pulsar16RM";
                case ModelDevice.Pulsar10AN: return  "Pulsar10Н";
                case ModelDevice.Pulsar10M: return  "Pulsar10M";
                case ModelDevice.Pulsar1M: return  "Pulsar1M";
                case ModelDevice.Pulsar16M_RM: return  "Pulsar16M_RM";
                case ModelDevice.Pulsar10NS_M: return  "Pulsar10_NS";
                case ModelDevice.Pulsar16M: return  "Pulsar16M";
                case ModelDevice.Dozator1: return  "Dozator1";
                case ModelDevice.Pulsar_Pressure: return  "Pulsar_Pressure";
                case ModelDevice.Pulsar256_M: return  "Pulsar256M";
                case ModelDevice.Pulsar24M_RM: return  "Pulsar24M_RM";
                case ModelDevice.Pulsar1Radio: return  "Pulsar1Radio";
                case ModelDevice.Pulsar2GSM: return "Pulsar2GSM";
                case ModelDevice.PulsarACP10_M: return "PulsarACP10_M";
                case ModelDevice.Pulsar2M: return "Pulsar2M";
                case ModelDevice.Pulsar4M: return "Pulsar4M";
                case ModelDevice.Pulsar24RM_KV: return "Pulsar24RM_KV";
                case ModelDevice.Pulsar2M_GPRS: return "Pulsar2M_GPRS";
                case ModelDevice.Pulsar16MT2: return "Pulsar16MT2";
                case ModelDevice.Pulsar_GSM_4AM: return "Pulsar_GSM_4AM";
                case ModelDevice.Pulsar6M: return "Pulsar6M";
                default: return  "Не определён";                
            } 
        }
        /// <summary>
        /// строковое имя прибора
        /// </summary>
        private string DevName
        {
            get
            {
                // Recomputed on every read from DevType, so it changes as soon as detection or an
                // address edit changes DevType.
                return GetDevName(DevType);
            }
        }
        /// <summary>
        /// Загрузка списка приборов
        /// </summary>
        /// <returns></returns>
        private Boolean LoadRegList()
        {
            // fnumers stays true for the whole load and is cleared on both the success and the
            // failure path.
            fnumers = true;
            // Cleared before the read, so after a failed read the previous list is gone and the
            // method returns false.
            dsPulList.Clear();
            try
            {
                // Relative path, resolved against the process's current directory.
                dsPulList.ReadXml("Pulsar.pul");
                for (int i = 0; i < dsPulList.Regestrator.Count; i++)
                {
                    // For each loaded row the type is set, and nn numbers the rows from 1; for
                    // example, the third row gets nn = 3.
                    SetTypeDev(i);
                    dsPulList.Regestrator[i].nn = i+1;
                }
                gBManyDevice.Text = "Группа приборов , всего " + dsPulList.Regestrator.Rows.Count;
                fnumers = false;
                return true;
            }
            catch
            {
                // Any exception, such as a missing or malformed file, ends the load with false and
                // shows no message.
                fnumers = false;
                return false;
            }
        }
        /// <summary>
        /// перерисовывает таблицу с параметрами
        /// </summary>
        private void PrepareGridDev()
        {
            // Rebuilds the current, system and extra-settings grids for the detected device type,
            // or for the "Группа" entry in group mode. Any exception is shown in a message box,
            // and the rebuild stops at the step that failed.
            try
            {
                int i, j, k;
                String s;
                DsStrutDev.ParametrsRow[] prRows;
                dsCurr.CurrParamDataTable c;
                dsCurr.CurrParamRow r;
                Boolean f;
                ArrayList a;
                if (ThGroup == null)
                {
                    f = true;
                }
                else
                {
                    // The grids are rebuilt only when the group thread is absent or has ended; one
                    // that sleeps or waits on the port is still alive. This avoids clearing tables
                    // that the group poll is still writing.
                    if (ThGroup.IsAlive) f = false;
                    else f = true;
                }
                if (f)
                {
                    // Names of ticked current-parameter rows are saved so that each tick survives
                    // the rebuild for any parameter the new type also has.
                    a = new ArrayList();
                    c = dsCurr2.CurrParam;
                    for (i = 0; i < c.Count; i++)
                    {
                        if (c[i].fWrite)
                        {
                            s = c[i].Name;
                            a.Add(s);			
                        }
                    }
                    c.Clear();
                    // For an unknown type in single-device mode nothing is refilled: the current
                    // grid stays empty, and the system and extra-settings grids keep their old
                    // rows.
                    if (DevType >= 0 || rBManyDevice.Checked)
                    {
                        // b is the key matched against DeviceParam.Name in all three structure
                        // tables.
                        String b = "";
                        if (rBManyDevice.Checked)
                        {
                            b = "Группа";
                        }
                        else
                        {
                            b = DevName;
                        }
                        for (i = 0; i < dsStruct.DeviceParam.Count; i++)
                        {
                            // Every DeviceParam entry with a matching name adds its parameter
                            // rows, in the order GetParametrsRows returns them.
                            if (dsStruct.DeviceParam[i].Name == b)
                            {
                                prRows = dsStruct.DeviceParam[i].GetParametrsRows();
                                for (j = 0; j < prRows.Length; j++)
                                {
                                    r = c.NewCurrParamRow();
                                    r.Name = prRows[j].Name;
                                    r.DisplayName = prRows[j].NameDisplay;
                                    // A row is ticked if it was ticked before the rebuild or if
                                    // this is the first build; for example, a ticked "T" stays
                                    // ticked after switching to another type that also has "T".
                                    r.fWrite = a.Contains(r.Name) | FirstStart;
                                    c.AddCurrParamRow(r);
                                }
                            }
                        }
                        GetColorWrAllCurr();
                        a.Clear();
                        // пишем в окно системных параметров
                        dGSystem.DataSource = null;
                        c = dsSys.CurrParam;
                        for (i = 0; i < c.Count; i++)
                        {
                            if (c[i].fWrite)
                            {
                                s = c[i].Name;
                                a.Add(s);
                            }
                        }
                        c.Clear();
                        dsSys.AcceptChanges();
                        for (i = 0; i < dsStructSys.DeviceParam.Count; i++)
                        {
                            if (dsStructSys.DeviceParam[i].Name == b)
                            {
                                prRows = dsStructSys.DeviceParam[i].GetParametrsRows();
                                for (j = 0; j < prRows.Length; j++)
                                {
                                    r = dsSys.CurrParam.NewCurrParamRow();
                                    r.Name = prRows[j].Name;
                                    r.DisplayName = prRows[j].NameDisplay;
                                    // System rows always start unticked, without an error mark and
                                    // with an empty value.
                                    r.fWrite = false;
                                    r.Error = false;
                                    r.CommentEr = "";
                                    r.Value = "";
                                    // Only in group mode do system rows take the default value
                                    // stored in the structure; for a single device the value stays
                                    // empty until it is read.
                                    if(rBManyDevice.Checked)
                                    {
                                        if (prRows[j].Value != null)
                                        {
                                            r.Value = prRows[j].Value;
                                        }
                                    }
                                    dsSys.CurrParam.AddCurrParamRow(r);
                                }
                            }
                        }
                        dsSys.AcceptChanges();
                        dGSystem.DataSource = dsSys.CurrParam;
                        chWrAllSys.Visible = true;
                        GetColorWrAllSys();
                        Boolean f1 = true;
                        // The extra-settings tab is shown only for these three models, and the
                        // loop makes sure the page is added only once.
                        if (DevType == ModelDevice.Pulsar16M_RM || DevType == ModelDevice.Pulsar16RM || DevType == ModelDevice.Pulsar24RM_KV)//  основные вторичники 
                        {
                            for (i = 0; i < tbProperty.TabPages.Count; i++)
                            {
                                if (tbProperty.TabPages[i] == tbWADD)
                                {
                                    f1 = false;
                                    break;
                                }
                            }
                            if (f1)
                            {
                                tbProperty.TabPages.Add(tbWADD);
                            }
                            a.Clear();
                            for (i = 0; i < dsWAdd.CurrParam.Count; i++)
                            {
                                if (dsWAdd.CurrParam[i].fWrite)
                                {
                                    s = dsWAdd.CurrParam[i].Name;
                                    a.Add(s);
                                }
                            }
                            // dsWAdd is cleared as a whole, and its rows are rebuilt unticked with
                            // "0" as their value.
                            dsWAdd.Clear();
                            for (i = 0; i < dsStructSets.DeviceParam.Count; i++)
                            {
                                if (dsStructSets.DeviceParam[i].Name == b)
                                {
                                    prRows = dsStructSets.DeviceParam[i].GetParametrsRows();
                                    for (j = 0; j < prRows.Length; j++)
                                    {
                                        r = dsWAdd.CurrParam.NewCurrParamRow();
                                        r.Name = prRows[j].Name;
                                        r.DisplayName = prRows[j].NameDisplay;
                                        r.fWrite = false;
                                        r.Value = "0";
                                        dsWAdd.CurrParam.AddCurrParamRow(r);
                                    }
                                }
                            }
                        }
                        else 
                        {
                            // For all other models the extra-settings page is removed if it is
                            // present.
                            f1 = false;
                            for (i = 0; i < tbProperty.TabPages.Count; i++)
                            {
                                if (tbProperty.TabPages[i] == tbWADD)
                                {
                                    tbProperty.TabPages.RemoveAt(i);
                                    break;
                                }
                            }                           
                        }
                        GetColorWrAllSets();
                    }
                    // On the first build with a detected type, both write-all boxes are ticked.
                    if (FirstStart && DevType > 0)
                    {
                        chWrAllCurr.Checked = true;
                        chWrAllSys.Checked = true;
                    }
                    // FirstStart is cleared after the first rebuild that actually runs, even if no
                    // type was known then, so the first-start ticking can happen only on that
                    // pass.
                    FirstStart= false;
                    
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);                
            }
        }
        /// <summary>
        /// определяет тип устройства и обновляет таблицу типа
        /// и список
        /// </summary>
        private void GetTypeDevice()
        {
            // Detection runs only while DevType is negative; a known type is kept until
            // tbNetAdr_TextChanged resets it.
            try
            {
                ParametrValue v;
                if (DevType < 0)
                {
                    while (NetAdr.Length < 8)
                    {
                        NetAdr = "0" + NetAdr;
                    }
                    AddInfo("Определение типа прибора");
                    // A new Pulsar object replaces the previous one on every detection, and
                    // InitPulsar prepares it before the first request.
                    Pul = new PulsarWork.Pulsar();
                    InitPulsar();
                    // The query is made with the model set to Pulsar10, and the device's answer to
                    // "T" is taken as its ModelDevice code.
                    Pul.Model = ModelDevice.Pulsar10;
                    v = Pul.GetCurrPar(NetAdr, "T", "", "", "");
                    if (v.Qualit == ParameterBase.TQuality.BQGood)
                    {
                        // The unboxing cast needs the boxed value to be an int; any other type
                        // throws, and the exception ends in the message box below.
                        DevType = (int)v.Value;
                    }
                    else
                    {
                        DevType = -1;
                        // After a failed query the other speed is tried once: 9600 becomes 19200,
                        // and any other value becomes 9600.
                        if (SpeedPort == 9600) SpeedPort = 19200;
                        else SpeedPort = 9600;
                        // Before the retry, the port is reconfigured from rsinf and the timing and
                        // retry settings are applied again.
                        Pul.ComPort.SetConfig(rsinf);
                        Pul.ComPort.AfteTime = AfteTime;
                        Pul.ComPort.BefoTime = BeforeTime;
                        Pul.ComPort.MaxRepeat = MaxRep;
                        // Short pause of 50 ms before the second query.
                        System.Threading.Thread.Sleep(50);
                        Pul.Model = ModelDevice.Pulsar10;
                        v = Pul.GetCurrPar(NetAdr, "T", "", "", "");
                        // If the second attempt also fails, DevType stays -1 and the port speed is
                        // left at the switched value.
                        if (v.Qualit == ParameterBase.TQuality.BQGood)
                            DevType = (int)v.Value;
                        else
                            DevType = -1;
                    }

                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// сетевой  адрес
        /// </summary>
        private string NetAdr
        {
            get
            {
                return fNetAdr;
            }
            set
            {
                // The address is always kept to exactly eight characters. Short text is padded on
                // the left with zeros ("123" becomes "00000123"), and long text keeps its last
                // eight characters ("1234567890" becomes "34567890").
                while (value.Length < 8)
                {
                    value = "0" + value;
                }
                if (value.Length > 8)
                {
                    value = value.Substring(value.Length - 8, 8);
                }
                fNetAdr = value;
            }
        }
        /// <summary>
        /// обнуление интегральных параметров
        /// </summary>
        /// <param name="result"></param>
        private void ResetDev(AsincRlt result)
        {
            // Runs the integral reset, then the system write, then a final "P" request; each later
            // step depends on the ReadEr value left by the earlier one.
            try
            {
                AsincRlt r = new AsincRlt();
                // The integral reset is skipped for Pulsar24M_RM.
                if (Pul.Model != ModelDevice.Pulsar24M_RM)
                    ResetCurrAll(r);
                // This test passes when ReadEr is false or the model is Pulsar24M_RM. So for
                // Pulsar24M_RM the system write always runs, and for other models it runs only
                // when ReadEr is false after the reset.
                if (!(ReadEr && Pul.Model != ModelDevice.Pulsar24M_RM))
                {
                    AsincRlt res= new AsincRlt();
                    // WriteSys sends the ticked system rows and sets ReadEr to true if any of them
                    // was refused.
                    WriteSys(res);
                    if (!ReadEr)
                    {
                        // Sent only after a fully accepted system write; the quality of its answer
                        // decides the final ReadEr.
                        ParametrValue p = Pul.NewCurrPar(NetAdr, "P", "", "", "", null);
                        if (p.Qualit == ParameterBase.TQuality.BQGood)
                        {
                            ReadEr = false;
                        }
                        else
                        {
                            ReadEr = true; //продолжаем опрос
                        }
                    }
                    
                }
            }
            catch (Exception e)
            {
                // A failed reset or write is shown and reported to the caller as not done.
                MessageBox.Show(e.Message);
                ReadEr = true;
            }
        }
        /// <summary>
        /// Настройка конфигурации заводских установок
        /// </summary>
        private void DefaultConfig()
        {
            // When called from a worker thread, it re-enters itself on the UI thread through
            // Invoke and waits for that call to finish.
            if (this.InvokeRequired)
            {
                this.Invoke(new DefaultDelegate(DefaultConfig));
            }
            else
            {
                dsCurr.CurrParamRow r;
                String s = "";
                if (rBManyDevice.Checked) s = "Группа";
                else s = DevName;
                // Clears the whole dsSys dataset, whereas PrepareGridDev clears only its table.
                dsSys.Clear();
                for (int i = 0; i < dsStructSys.DeviceParam.Count; i++)
                {
                    if (dsStructSys.DeviceParam[i].Name == s)
                    {
                        DsStrutDev.ParametrsRow[] prRows = dsStructSys.DeviceParam[i].GetParametrsRows();
                        for (int j = 0; j < prRows.Length; j++)
                        {
                            r = dsSys.CurrParam.NewCurrParamRow();
                            r.Name = prRows[j].Name;
                            r.DisplayName = prRows[j].NameDisplay;
                            // Every row is ticked and takes the structure's default value where
                            // one is stored, so the next WriteSys sends the whole factory set.
                            r.fWrite = true;
                            if (prRows[j].Value != null)
                            {
                                r.Value = prRows[j].Value;
                            }
                            dsSys.CurrParam.AddCurrParamRow(r);
                        }
                    }
                }
                GetColorWrAllSys();
            }
        }
        /// <summary>
        /// запись изменяемых параметров параллельно
        /// </summary>
        /// <param name="result"></param>
        private void SetVal(AsincRlt result)
        {
            // Builds one request per dsWAdd row, with PVs[i] matched to row i and to result i,
            // sends them in one NewCurrPars call, then writes the status back to each row. PVs is
            // a form field that WriteSys, WriteCurrent and ReadSystem also replace, so two of
            // these running at once would overwrite each other's array.
            try
            {
                PVs = new ParamVal[dsWAdd.CurrParam.Count];
                String av = "";
                for (int i = 0; i < dsWAdd.CurrParam.Count; i++)
                {
                    dsWAdd.CurrParam[i].CommentEr = "";
                }
                for (int i = 0; i < dsWAdd.CurrParam.Count; i++)
                {
                    PVs[i] = new ParamVal();
                    PVs[i].NameP1 = NetAdr;
                    PVs[i].NameP2 = dsWAdd.CurrParam[i].Name;
                    //проверка наличия параметра в текущем типе
                    Boolean f;
                    f = false;
                    // The parameter must appear under DevName in dsStructSets, and the search
                    // stops at the first entry with that name. DevName is used here even in group
                    // mode.
                    for (int j = 0; j < dsStructSets.DeviceParam.Count; j++)
                    {
                        if (dsStructSets.DeviceParam[j].Name == DevName) 
                        {
                            
                            DsStrutDev.ParametrsRow[] p = dsStructSets.DeviceParam[j].GetParametrsRows();
                            for (int k = 0; k < p.Length; k++)
                            {
                                if (p[k].Name == PVs[i].NameP2)
                                {
                                    f = true;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    
                    if (f)
                    {
                        PVs[i].NameP3 = "";
                        PVs[i].NameP4 = "";
                        PVs[i].NameP5 = "";
                        try
                        {
                            // Only ticked rows are given a value here; rows that are present but
                            // unticked get none.
                            if (dsWAdd.CurrParam[i].fWrite)
                            {
                                PVs[i].val = new ParametrValue();
                                av = dsWAdd.CurrParam[i].Value;
                                PVs[i].val.Value = av;
                            }
                        }
                        catch
                        {
                            dsWAdd.CurrParam[i].CommentEr = "Не корр. значение";
                            // A failing row is marked and keeps a null value, so the status pass
                            // below leaves it out.
                            PVs[i].val = null;
                        }
                    }
                    else
                    {
                        // Parameters the detected model does not have are marked and get no value.
                        dsWAdd.CurrParam[i].CommentEr = "П-р отсутствует";
                        PVs[i].val = null;
                    }
                   
                }
                ParametrValue[] r = Pul.NewCurrPars(PVs);
                // ReadEr is cleared before the results are checked and is set again by any refused
                // write.
                ReadEr = false;
                for (int i = 0; i < r.Length; i++)
                {
                    if (r[i] != null && (PVs[i].val != null))
                    {
                        // Rows named "B" get no status text and never set ReadEr, even when their
                        // write fails.
                        if (dsWAdd.CurrParam[i].Name != "B")
                        {
                            if (r[i].Qualit == ParameterBase.TQuality.BQGood)
                            {
                                // Per-row status text is written only in single-device mode; in
                                // group mode only ReadEr records a failure.
                                if (rBOneDevice.Checked)
                                    dsWAdd.CurrParam[i].CommentEr = "Записано";
                            }
                            else
                            {
                                if (rBOneDevice.Checked)
                                    dsWAdd.CurrParam[i].CommentEr = "Не записано";
                                ReadEr = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// запись изменяемых параметров параллельно
        /// </summary>
        /// <param name="result"></param>
        private void WriteSys(AsincRlt result)
        {
            // Follows the same flow as SetVal, but over the system rows and checked against
            // dsStructSys.
            try
            {                
                PVs = new ParamVal[dsSys.CurrParam.Count];
                String av="";
                for (int i = 0; i < dsSys.CurrParam.Count; i++)
                {
                    dsSys.CurrParam[i].CommentEr = "";
                }                
                for (int i = 0; i < dsSys.CurrParam.Count; i++)
                {                    
                    PVs[i] = new ParamVal();
                    PVs[i].NameP1 = NetAdr;
                    PVs[i].NameP2 = dsSys.CurrParam[i].Name;
                    //проверка наличия параметра в текущем типе
                    Boolean f;
                    f = false;
                    // The presence check uses DevName and stops at the first matching structure
                    // entry, also in group mode.
                    for (int j = 0; j < dsStructSys.DeviceParam.Count; j++)
                    {
                        if (dsStructSys.DeviceParam[j].Name == DevName) 
                        {
                            
                            DsStrutDev.ParametrsRow[] p = dsStructSys.DeviceParam[j].GetParametrsRows();
                            for (int k = 0; k < p.Length; k++)
                            {
                                if (p[k].Name == PVs[i].NameP2)
                                {
                                    f = true;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    
                    if (f)
                    {
                        PVs[i].NameP3 = "";
                        PVs[i].NameP4 = "";
                        PVs[i].NameP5 = "";
                        try
                        {
                            if (dsSys.CurrParam[i].fWrite)
                            {
                                PVs[i].val = new ParametrValue();
                                av = dsSys.CurrParam[i].Value;
                                // Parameter "D" is never written from the grid text. It is
                                // replaced with the local clock, in the current culture's format,
                                // at the moment the request is built.
                                if (dsSys.CurrParam[i].Name == "D")
                                {
                                    av = DateTime.Now.ToString();
                                }
                                PVs[i].val.Value = av;
                            }
                        }
                        catch
                        {
                            dsSys.CurrParam[i].CommentEr = "Не корр. значение";
                            PVs[i].val = null;
                        }
                    }
                    else
                    {
                        dsSys.CurrParam[i].CommentEr = "П-р отсутствует";
                        PVs[i].val = null;
                    }
                   
                }
                ParametrValue[] r = Pul.NewCurrPars(PVs);
                ReadEr = false;
                for (int i = 0; i < r.Length; i++)
                {
                    // Only rows that both had a value to send and got a result back are judged;
                    // "B" is skipped as in SetVal.
                    if (r[i] != null && (PVs [i].val!=null))
                    {
                        if (dsSys.CurrParam[i].Name != "B")
                        {
                            if (r[i].Qualit == ParameterBase.TQuality.BQGood)
                            {
                                if (rBOneDevice.Checked)
                                    dsSys.CurrParam[i].CommentEr = "Записано";
                            }
                            else
                            {
                                if (rBOneDevice.Checked)
                                    dsSys.CurrParam[i].CommentEr = "Не записано";
                                ReadEr = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Formats each byte as two lowercase hex digits followed by a space; for example, {0x0A,
        /// 0xFF} gives "0a ff ". On an exception the message is shown and the text built so far is
        /// returned.
        /// </summary>
        private string BsToStr(byte[] Bs)
        {
            string s = "";
            string s1 = "";
            try
            {
                for (int j = 0; j < Bs.Length; j++)
                {
                    s1 = Convert.ToString(Bs[j], 16);
                    if (s1.Length == 1) s1 = "0" + s1;
                    s+= s1 + " ";
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
            return s;
        }
        /// <summary>
        /// пишет входящий поток
        /// </summary>
        /// <param name="Bs"></param>
        private void AddInfoReadBytes(byte[] Bs)
        {// async
            try
            {
                object[] a = new object[]{Bs};
                // In group mode the call goes through the AddInfoReadB delegate with Invoke, which
                // blocks until the UI thread has run it. In single-device mode AddInfoReadByt is
                // called directly and does its own thread check.
                if (rBManyDevice.Checked)
                    this.Invoke(AddInfoReadB, a);
                else
                    AddInfoReadByt(Bs);
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// пишет исходящий поток
        /// </summary>
        /// <param name="Bs"></param>
        private void AddInfoWriteBytes(byte[] Bs)
        {// async
            try
            {
                // Invoke needs a window handle, so when there is none, polling is stopped through
                // StopAll and nothing is logged.
                if (!this.IsHandleCreated)
                {
                    StopAll();
                    return;
                }
                object[] a = new object[] { Bs };
                
                // Group mode goes through the AddInfoWriteB delegate on the UI thread; otherwise
                // AddInfoWriteByt is called directly and marshals itself if needed.
                if (rBManyDevice.Checked)
                    this.Invoke(AddInfoWriteB, a);
                else
                    AddInfoWriteByt(Bs);
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// простая сторока информации
        /// </summary>
        /// <param name="inf"></param>
        private void AddInfo(string inf)
        {// async
            try
            {
                // From a worker thread it re-enters itself on the UI thread first, so the handle
                // check and the group-mode branch below run on the UI thread.
                if (this.InvokeRequired)
                {
                    SetModelDeviceDelegate a = new SetModelDeviceDelegate(AddInfo);
                    object[] b = new object[] { inf };
                    this.Invoke(a, b);
                    return;
                }
                if (!this.IsHandleCreated)
                {
                    StopAll();
                    return;
                }
                object[] ab = new object[] { inf };
                // Already on the UI thread at this point, so Invoke of AddIn runs synchronously.
                if (rBManyDevice.Checked)
                    this.Invoke(AddIn, ab);
                else
                    AddInf(inf);
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// простая сторока добавление
        /// </summary>
        /// <param name="inf"></param>
        private void AddInf(string inf)
        {
            if (this.InvokeRequired)
            {
                SetModelDeviceDelegate a = new SetModelDeviceDelegate(AddInf);
                object[] b = new object[] { inf };
                this.Invoke(a, b);
            }
            else
            {
                // Adds a log row with the text in WriteData and makes that newest row the grid's
                // current row.
                DsInfo.InfoRow inRow = dsInfo.Info.NewInfoRow();
                inRow.WriteData = inf;
                dsInfo.Info.AddInfoRow(inRow);
                dGInfo.CurrentRowIndex = dsInfo.Info.Count - 1;
            }
        }
        /// <summary>
        /// добавление текущей строки
        /// </summary>
        /// <param name="Bs"></param>
        private void AddInfoWriteByt(byte[] Bs)
        {
            if (this.InvokeRequired)
            {
                AddInfoDelegate a = new AddInfoDelegate(AddInfoWriteByt);
                object[] b = new object[] { Bs };
                this.Invoke(a, b);
            }
            else
            {
                // Each outgoing frame starts a new log row, and AddInfoReadByt later adds the
                // matching reply to this same row.
                DsInfo.InfoRow inRow = dsInfo.Info.NewInfoRow();
                inRow.WriteData = BsToStr(Bs);
                dsInfo.Info.AddInfoRow(inRow);
                dGInfo.CurrentRowIndex = dsInfo.Info.Count - 1;
            }
        }
        /// <summary>
        /// добавление ответной строки
        /// </summary>
        /// <param name="Bs"></param>
        private void AddInfoReadByt(byte[] Bs)
        {
            if (this.InvokeRequired)
            {
                AddInfoDelegate a = new AddInfoDelegate(AddInfoReadByt);
                object[] b = new object[] { Bs };
                this.Invoke(a, b);
            }
            else
            {
                // The reply is written into the last log row, next to the request logged before
                // it. This needs at least one row, because an empty log gives index -1.
                DsInfo.InfoRow inRow = dsInfo.Info[dsInfo.Info.Count - 1];
                inRow.ReadData = BsToStr(Bs);
                dGInfo.CurrentRowIndex = dsInfo.Info.Count - 1;
            }
        }
        /// <summary>
        /// запись всех параметров
        /// </summary>
        private void WriteCurrent()
        {
            // Sends every ticked dsCurr2 row in one NewCurrPars call and writes "Записано" or "Не
            // записано" back to each row. Unlike WriteSys and SetVal, it does no structure check
            // and writes status text in group mode too.
            try
            {
                PVs = new ParamVal[dsCurr2.CurrParam.Count];
                string av="";
                for (int i = 0; i < dsCurr2.CurrParam.Count; i++)
                {
                    dsCurr2.CurrParam[i].CommentEr = "";
                }
                for (int i = 0; i < dsCurr2.CurrParam.Count; i++)
                {
                    PVs[i] = new ParamVal();
                    PVs[i].NameP1 = NetAdr;
                    PVs[i].NameP2 = dsCurr2.CurrParam[i].Name;
                    PVs[i].NameP3 = "";
                    PVs[i].NameP4 = "";
                    PVs[i].NameP5 = "";
                    if (dsCurr2.CurrParam[i].fWrite)
                    {
                        try
                        {
                            // val is created before the format check so that a failed check can
                            // reset it to null.
                            PVs[i].val = new ParametrValue();
                            av = dsCurr2.CurrParam[i].Value;
                            // The conversion only checks the text, and the text itself is what
                            // gets sent. For Model below 10 it must parse as a whole number,
                            // otherwise as a double with the current culture's separator. For
                            // example, "12.5" with a Model below 10 throws, so the row is marked
                            // as an incorrect value and is not sent.
                            if (Pul.Model < 10)
                            {
                                long l1 = Convert.ToInt64(av);
                            }
                            else
                            {
                                double l1 = Convert.ToDouble(av);
                            }

                            PVs[i].val.Value = av;
                        }
                        catch
                        {
                            dsCurr2.CurrParam[i].CommentEr = "Не корр. значение";
                            PVs[i].val = null;
                        }
                    }
                }
                // Results are matched to rows by index, as are the entries in PVs.
                ParametrValue[] r = Pul.NewCurrPars(PVs);
                // ReadEr is reset before the loop and is set by any refused write.
                ReadEr = false;
                for (int i = 0; i < r.Length; i++)
                {
                    if (r[i] != null && PVs [i].val != null)
                    {
                        if (r[i].Qualit == ParameterBase.TQuality.BQGood) 
                        {
                            dsCurr2.CurrParam[i].CommentEr = "Записано";
                        }
                        else
                        {
                            dsCurr2.CurrParam[i].CommentEr = "Не записано";
                            ReadEr = true;
                        }
                    }
                    // A ticked row with a value that was not sent; unticked rows and bad values
                    // keep their comment.
                    else if (PVs[i].val != null) dsCurr2.CurrParam[i].CommentEr = "Не записано";
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
        }
        /// <summary>
        /// считывает системные параметры
        /// </summary>
        private void ReadSystem()
        {
            // Clears every system row, requests all of them at once, and fills Value and CommentEr
            // from the answers. GetCurrPars fills PVs[i].val in place, so the results are read
            // back from the same array.
            try
            {
                PVs = new ParamVal[dsSys.CurrParam.Count];
                String s = "";
                for (int i = 0; i < PVs.Length; i++)
                {
                    PVs[i] = new ParamVal();
                    PVs[i].NameP1 = NetAdr;
                    PVs[i].NameP2 = dsSys.CurrParam[i].Name;
                    PVs[i].NameP3 = "";
                    PVs[i].NameP4 = "";
                    PVs[i].NameP5 = "";
                    // Rows are cleared first, so a row with no answer ends up empty rather than
                    // keeping an old value.
                    dsSys.CurrParam[i].Value = "";
                    dsSys.CurrParam[i].CommentEr = "";
                }
                AddInfo ("Чтение системных параметров");
                Pul.GetCurrPars(PVs);
                for (int i = 0; i < PVs.Length; i++)
                {
                    // A null val leaves the row cleared and without a comment.
                    if (PVs[i].val != null)
                    {
                        if (PVs[i].val.Qualit == ParameterBase.TQuality.BQGood)
                        {
                            // Doubles are shown with two decimals and the current culture's group
                            // separators; for example, 1234.5 becomes "1,234.50" under an English
                            // culture.
                            if (PVs[i].val.Value.GetType().ToString() == "System.Double")
                            {
                                double d = (double)PVs[i].val.Value;
                                s = d.ToString("N2");
                            }
                            else
                            {
                                try
                                {
                                    // Other types go through Convert.ToString; if that throws, the
                                    // row shows "Некорр. ответ" but is still marked as read.
                                    s = Convert.ToString(PVs[i].val.Value);

                                }
                                catch
                                {
                                    s = "Некорр. ответ";
                                }
                            }
                            dsSys.CurrParam[i].Value = s;
                            dsSys.CurrParam[i].CommentEr = "Прочитано";
                        }
                        else
                        {
                            // Bad quality clears the value and marks the row "Нет связи".
                            dsSys.CurrParam[i].Value = "";
                            dsSys.CurrParam[i].CommentEr = "Нет связи";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
	}
}
