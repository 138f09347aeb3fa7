/*
 * Handles the form's Excel import and device exchange. Opening a workbook appends its parsed rows
 * to xsdImportExcel.eImportExcel. The save button connects Pul's port, turns each row into three
 * ParamVal entries in the shared PVs array and passes them to Pul.NewCurrPars. The add-on read
 * button fills dsWAdd from Pul.GetCurrPars. The transport radio buttons replace ComPort and must
 * be followed by InitPulsar so that Pul uses the new port; each exchange runs Connect, then
 * SetConfig and timing, then Close.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using ImportExcel;
using DeviceWork;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using PulsarWork;
using SerialTepl;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Data.OleDb;

namespace MainForm
{
	public partial class fmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Connection fields for the TCP transports, held as strings; the constructor sets all four
        /// to empty strings, so none is null after construction.
        /// </summary>
        [Serializable]
        public class SerialTCPSettings
        {
            public String TCPClientIP;
            public String TCPClientPort;
            public String TCPServerPort;
            public String TCPMoxaCmd;
            public SerialTCPSettings()
            {
                TCPClientIP = "";
                TCPClientPort = "";
                TCPServerPort = "";
                TCPMoxaCmd = "";
            }
        }

        /// <summary>
        /// Controls its own binary serialization: GetObjectData and the private constructor must
        /// use the same three keys, or GetValue throws SerializationException when reading.
        /// </summary>
        [Serializable]
        public class SerialInfo : ISerializable
        {
            private DateTime m_Pause = DateTime.MinValue;
            private DateTime m_TimeToDiag = DateTime.MinValue;
            public Int32 m_Count = 0;

            public SerialInfo() { }

            public DateTime Pause
            {
                get { return m_Pause; }
                set { m_Pause = value; }
            }

            public DateTime TimeToDiag
            {
                get { return m_TimeToDiag; }
                set { m_TimeToDiag = value; }
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // SetType records the runtime type, so a derived instance is rebuilt as that type
                // and not as SerialInfo.
                info.SetType(this.GetType());
                info.AddValue("m_Pause", m_Pause);
                info.AddValue("m_TimeToDiag", m_TimeToDiag);
                info.AddValue("m_Count", m_Count);
            }

            private SerialInfo(SerializationInfo info, StreamingContext context)
            {
                m_TimeToDiag = (DateTime)info.GetValue("m_TimeToDiag", typeof(DateTime));
                m_Pause = (DateTime)info.GetValue("m_Pause", typeof(DateTime));
                m_Count = (Int32)info.GetValue("m_Count", typeof(Int32));
            }
        }

        private delegate void AddInfoB(byte[] Bs);

        private delegate void AddInfoDelegate(byte[] bytes);

        public enum Align
        {
            left,
            right,
            center
        };

        /// <summary>
        /// Numbering starts at zero, so Type is 1, TypeName 2, Comment 3 and nn 4.
        /// </summary>
        enum RegistratorCols
        { Address=0, Type, TypeName, Comment, nn }


        private delegate void dAddInfo(string inf);

        #region EventHendling

		/// <summary>
		/// Exception messages serve as internal codes: "1" means the file dialog was cancelled, "2"
		/// means Open or Parse failed. Rows are appended and the table is not cleared first, so
		/// opening twice duplicates them.
		/// </summary>
		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			ImportExcel.ImportExcel excel = null;
			try
			{
				if(!File.Exists(this.textBoxFileName.Text))
				{
					if (this.openFileDialogExcel.ShowDialog (this) == DialogResult.OK)
						this.textBoxFileName.Text = this.openFileDialogExcel.FileName;
					else
					{
						this.textBoxFileName.Clear ();
						// Cancelling empties the path box and goes to the catch, where code "1"
						// does nothing more; excel is still null at that point.
						throw new Exception ("1");
					}
				}

				excel = new ImportExcel.ImportExcel (this.textBoxFileName.Text);
				if (!excel.Open ()) throw new Exception ("2");
				if (!excel.Parse()) throw new Exception ("2");

				object o = null;
				// Null entries are skipped; a non-Item entry makes the cast throw, and the default
				// branch shows the message and closes the workbook.
				for (int i=0; i<excel.ListRegistrators.Count; i++)
				{
					o = excel.ListRegistrators [i];
					if (o != null) 
					{
						Item reg = (Item) o;
						this.xsdImportExcel.eImportExcel.AddeImportExcelRow (
							reg.Name,
							reg.Floor,
							reg.FlatNumber,
							reg.GVSFirst,
							reg.HVSFirst,
							reg.GVSNumber,
							reg.HVSNumber,
							reg.Flat
							);
					}
				}
				excel.Close ();
			}
			catch(Exception f)
			{
				switch(f.Message)
				{
					case "1":
						break;
					case "2":
						// Code "2" is thrown only after the constructor succeeded, so excel is not
						// null here.
						excel.Close ();
						break;
					default:
						// Any other error is shown, and the workbook is closed if it was opened.
						MessageBox.Show (f.Message);
						if (excel != null) excel.Close ();
						break;
				}
			}
		}

		/// <summary>
		/// Fixes the device model to Pulsar16M_RM, applies rsinf and the retry and timing settings
		/// before writing, and closes the port on both the success and failure paths.
		/// </summary>
		private void buttonSaveData_Click(object sender, System.EventArgs e)
		{
            try
            {
                this.bSaveCurrent.Enabled = false;
                DevType = ModelDevice.Pulsar16M_RM;
                if (Pul.ComPort.Connect(rsinf))
                {
                    Pul.ComPort.SetConfig(rsinf);
                    Pul.ComPort.AfteTime = AfteTime;
                    Pul.ComPort.BefoTime = BeforeTime;
                    Pul.ComPort.MaxRepeat = MaxRep;
                    WriteCurrentExcel();
                    DsStrutDev.ParametrsRow[] rpar = dsStruct.DeviceParam[1].GetParametrsRows();
                    // An empty dsSys.CurrParam after the write is reported as no connection.
                    if (dsSys.CurrParam.Count == 0)
                    {
                        AddInf("Нет связи");
                    }
                    Pul.ComPort.Close();
                }
                else
                {
                    Pul.ComPort.Close();
                    AddInf("Ошибка открытия порта");
                }
                this.bSaveCurrent.Enabled = true;
            }
            catch (Exception w)
            { System.Windows.Forms.MessageBox.Show(w.Message); }
        }

        /// <summary>
        /// Создать экземпляр структуры параметр методом
        /// </summary>
        private ParamVal CreateParamValVariable(string NameP1, string NameP2, string NameP3, string NameP4, string NameP5, string sv)
        {
            ParamVal pVal = new ParamVal();
            pVal.NameP1 = NameP1;
            pVal.NameP2 = NameP2;
            pVal.NameP3 = NameP3;
            pVal.NameP4 = NameP4;
            pVal.NameP5 = NameP5;
            // The conversion only checks that sv is a number: an Int64 when Pul.Model is below 10,
            // otherwise a Double. The parsed result is discarded and the original string is
            // stored. For example, "12.5" with model 5 fails, so val becomes null; with model 12
            // it is kept. WriteCurrentExcel later skips null vals.
            try
            {
                pVal.val = new ParametrValue();
                if (Pul.Model < 10)
                {
                    Int64 l = Convert.ToInt64(sv);
                }
                else
                {
                    Double l = Convert.ToDouble(sv);
                }
                pVal.val.Value = sv;
            }
            catch
            {
                pVal.val = null;
            }
            return pVal;
        }

		private void WriteCurrentExcel()
		{
			try
			{
				PVs = null;
                int newCount = xsdImportExcel.eImportExcel.Count;
                int indSys = 0;
                int indSets = 0;
                // Three entries per imported row: the flat number, then the GVS value, then the
                // HVS value.
                PVs = new ParamVal[newCount * 3];
                int j;
                string sv = "";
                // Keeps the last index named Pulsar16M_RM in each dataset, or 0 if none matches.
                // The loop is bounded by dsStructSys, so a shorter dsStructSets throws, and the
                // empty catch swallows that.
                for (int i = 0; i < dsStructSys.DeviceParam.Count; i++)
                {
                    try
                    {
                        if (dsStructSys.DeviceParam[i].Name == "Pulsar16M_RM")
                            indSys = i;
                    }
                    catch { }
                    try
                    {
                        if (dsStructSets.DeviceParam[i].Name == "Pulsar16M_RM")
                            indSets = i;           
                    }
                    catch { }
                }
                int regCount = 0;
                for (int i = 0; i < newCount; i++)
                {
                    // FlatChannel selects parameter rows. For channel 2, the flat number goes to
                    // dsStructSys row 5 (3+j), and the GVS and HVS values go to dsStructSets rows
                    // 4 and 5 (2j and 2j+1). A non-numeric FlatChannel or an out-of-range row ends
                    // the method in the catch, and nothing is sent.
                    j = (int.Parse(xsdImportExcel.eImportExcel[i].FlatChannel));
                    sv = xsdImportExcel.eImportExcel[i].FlatNumber;
                    PVs[regCount++] = CreateParamValVariable(xsdImportExcel.eImportExcel[i].Floor, dsStructSys.DeviceParam[indSys].GetParametrsRows()[3+j].Name, "", "", "", sv);


                    j*=2;
                    sv = xsdImportExcel.eImportExcel[i].GVSFirst;
                    PVs[regCount++] = CreateParamValVariable(xsdImportExcel.eImportExcel[i].Floor, dsStructSets.DeviceParam[indSets].GetParametrsRows()[j].Name, "", "", "", sv);
                    j++;
                    sv = xsdImportExcel.eImportExcel[i].HVSFirst;
                    PVs[regCount++] = CreateParamValVariable(xsdImportExcel.eImportExcel[i].Floor, dsStructSets.DeviceParam[indSets].GetParametrsRows()[j].Name, "", "", "", sv);
                }
                // The returned array is read by the same index as PVs, so PV[i] is the answer for
                // PVs[i].
                ParametrValue[] PV = Pul.NewCurrPars(PVs);
                // ReadEr is reset before the loop and is set by any parameter that has both a
                // reply and a value and was refused; a quality of 192 counts as success.
                ReadEr = false;
                for (int i = 0; i < PV.Length; i++)
                {
                    if (PV[i] == null || PVs[i].val == null) continue;
                    if (PV[i].Qualit != ParameterBase.TQuality.BQGood)
                    {
                        ReadEr = true;
                    }
                }

			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show (e.Message);
			}

		}

        /// <summary>
        /// One handler serves all three radio buttons. It disables every transport input,
        /// re-enables only those for the sender, and creates a new port object of the matching
        /// kind.
        /// </summary>
        private void radioButtonClient_CheckedChanged(object sender, EventArgs e)
        {
            CBPort.Enabled = false;
            textBoxIP.Enabled = false;
            textBoxPortClient.Enabled = false;
            textBoxPortServer.Enabled = false;
            textBoxComandPort.Enabled = false;
            if (sender == radioButtonCOM)
            {
                CBPort.Enabled = true;
                ComPort = new SeriallPort();
            }
            if (sender == radioButtonClient)
            {
                textBoxIP.Enabled = true;
                textBoxPortClient.Enabled = true;
                textBoxComandPort.Enabled = true;
                ComPort = new SerialTCPClientMoxa();
            }
            if (sender == radioButtonServer)
            {
                textBoxPortServer.Enabled = true;
                ComPort = new SerialTCPServer();
            }
            // Without this step Pul would keep the previous port and its callbacks.
            InitPulsar();
        }

        /// <summary>
        /// Связывает прибор Pul с протоколом обмена и текущим портом
        /// </summary>
        private void InitPulsar()
        {
            // Routes sent and received bytes to the logging methods, gives Pul the current port,
            // and gives the port Pul's FindE through a FindEnd delegate.
            Pul.InfoSendBytes = new SerialBytes(AddInfoWriteBytes);
            Pul.InfoGetBytes = new SerialBytes(AddInfoReadBytes);
            Pul.ComPort = ComPort;
            ComPort.FindE = new FindEnd(Pul.FindE);
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
        }

        private void textBoxIP_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Builds one request per dsWAdd row and clears each row's Value and CommentEr before
        /// reading. GetCurrPars fills PVs[i].val in place. There is no catch: an exception closes
        /// the port in finally and then leaves the method without enabling bWrAllSys.
        /// </summary>
        private void btReadAdd_Click(object sender, System.EventArgs e)
        {
            if (Pul.ComPort.Connect(rsinf))
            {
                Pul.ComPort.SetConfig(rsinf);
                Pul.ComPort.MaxRepeat = MaxRep;
                Pul.ComPort.AfteTime = AfteTime;
                Pul.ComPort.BefoTime = BeforeTime;
                try
                {
                    PVs = new ParamVal[dsWAdd.CurrParam.Count];
                    string sv="";
                    for (int i=0;i<dsWAdd.CurrParam.Count;i++)
                    {
                        PVs[i] = new ParamVal();
                        PVs[i].NameP1 = NetAdr;
                        // Names run from one, so row 0 asks for "KAdd1".
                        PVs[i].NameP2 = "KAdd"+(i+1).ToString();
                        PVs[i].NameP3 = "";
                        PVs[i].NameP4 = "";
                        PVs[i].NameP5 = "";
                        dsWAdd.CurrParam[i].Value = "";
                        dsWAdd.CurrParam[i].CommentEr = "";
                    }
                    AddInfo("Чтение добавок каналов");
                    Pul.GetCurrPars(PVs);
                    int read = 0;
                    for (int i = 0; i < PVs.Length; i++)
                    {
                        // Only readings with quality 192 are copied into the table; other rows,
                        // and those left unread after the device stopped answering, stay empty.
                        if (PVs[i].val != null && PVs[i].val.Qualit == ParameterBase.TQuality.BQGood)
                        {
                            dsWAdd.CurrParam[i].Value = PVs[i].val.Value.ToString();
                            read++;
                        }
                            
                    }

                    this.bWriteAdd.Enabled = true;
                    // Connection is judged by the number of rows read with good quality, so
                    // all-bad answers are also reported as no connection.
                    if (read == 0) AddInf("Нет связи");
                }
                finally
                {
                    Pul.ComPort.Close();
                }
                    this.bWrAllSys.Enabled = true; 
     
            }
            else
            {
                AddInf("Ошибка открытия порта");
            }

           
		}

        private void CBPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // numport counts from one: the first list entry gives 1, and no selection (index -1)
            // gives 0.
            numport = CBPort.SelectedIndex + 1;
        }

        private void dGRoup_Navigate(object sender, NavigateEventArgs ne)
        {
        }

        #endregion
    }
}
