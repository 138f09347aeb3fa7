/*
 * Holds the main form's controls, its device and connection state, and the startup sequence that
 * prepares them. The constructor first syncs the connection controls to the selected mode and
 * subscribes to the registrar-list and grid-column events. It then reads the saved configuration,
 * or falls back to defaults, and copies the timing values onto the device's port. Next it loads
 * the three parameter-structure XML files, exiting the process if any of them cannot be read, and
 * trims the tab set. Later, setting DevType replaces the device object Pul and refreshes the
 * one-device controls. The rsinf property turns the connection radio buttons into a connection
 * descriptor.
 */
#region ####### using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Data.OleDb;
using System.Text;

using System.Security.Cryptography;
using Encoding=System.Text.Encoding;
using SerialTepl;
using System.Net.Sockets;
using DeviceWork;
using PulsarWork;
using ImportExcel;
#endregion

namespace MainForm
{
	#region ####### fmMain: Class
	/// <summary>
	/// Summary description for fmMain.
	/// </summary>
	public partial class fmMain : System.Windows.Forms.Form
	{
		#region ====== Поля, свойства,  делегаты, константы класса

		/// <summary>
		/// Read at startup; when it is missing or unreadable, the constructor adds a fresh config
		/// row with defaults.
		/// </summary>
		private const string ConfigFile = "Configs.xml";
		private const string SETTINGS2_FILE_NAME = "Configs2.xml";
		private const string SETTINGS_FILE_NAME = "DB51895E-036D-4171-8532-E3E259116393";

		#region элементы формы
		private System.Windows.Forms.GroupBox gBInfo;
		private System.Windows.Forms.Splitter slInfo;
		private System.Windows.Forms.GroupBox gBRegim;
		private System.Windows.Forms.RadioButton rBManyDevice;
		private System.Windows.Forms.RadioButton rBOneDevice;
		private System.Windows.Forms.GroupBox gBPropertyDevice;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbModel;
		private System.Windows.Forms.TextBox tbModelDevice;
		private System.Windows.Forms.Button bGetDev;
		private System.Windows.Forms.TabControl tbProperty;
		private System.Windows.Forms.TabPage tPCurrent;
		private System.Windows.Forms.TabPage tbSysProperty;
		private System.Windows.Forms.DataGrid dGCurrent;
		private System.Windows.Forms.Button bSaveCurrent;
		private System.Windows.Forms.Button bReadCurrent;
		private System.Windows.Forms.Button bResetCurrent;
		private System.Windows.Forms.ComboBox CBPort;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox tbNetAdr;
		private System.Windows.Forms.DataGridTextBoxColumn CDisplay;
		private System.Windows.Forms.Button but_ClearGroup;
		private System.Windows.Forms.TabPage tbWADD;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Button bWriteAdd;
		private dsCurr dsWAdd;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.DataGridBoolColumn dataGridBoolColumn1;
		private System.Windows.Forms.CheckBox chWrAllSet;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button bDefaultSys;
		private System.Windows.Forms.Button breadAllSys;
		private System.Windows.Forms.Button bTestAll;
		private System.Windows.Forms.Button bWrAllSys;
		private System.Windows.Forms.Panel panelSYS;
		private System.Windows.Forms.Panel panelCurr;
		private System.Windows.Forms.CheckBox chWrAllCurr;
		private dsCurr dsCurr2;
		private dsCurr dsSys;
		private System.Windows.Forms.DataGrid dGSystem;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridBoolColumn dataGridBoolColumn2;
		private System.Windows.Forms.CheckBox chWrAllSys;
		private System.Windows.Forms.DataGridTextBoxColumn cn;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageAll;
		private System.Windows.Forms.TabPage tabPageExcelFile;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.TextBox textBoxFileName;
		private System.Windows.Forms.Button buttonFileName;
		private System.Windows.Forms.OpenFileDialog openFileDialogExcel;
		private System.Windows.Forms.DataGrid dataGridExcel;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn11;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn12;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn13;
		private XSDImportExcel xsdImportExcel;
		private System.Windows.Forms.Button buttonSaveData;
		private System.Windows.Forms.TextBox textBoxIP;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxPortClient;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBoxPortServer;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.RadioButton radioButtonCOM;
		private System.Windows.Forms.RadioButton radioButtonClient;
		private System.Windows.Forms.RadioButton radioButtonServer;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxComandPort;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button btReadAdd;
		private System.Windows.Forms.DataGridTableStyle TablCurr;
		private System.Windows.Forms.DataGridTextBoxColumn CValue;
		private System.Windows.Forms.DataGridBoolColumn CError;
		private System.Windows.Forms.DataGridTextBoxColumn CCommentEr;
		private System.Windows.Forms.CheckBox chTestLine;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tBStartFind;
		private System.Windows.Forms.TextBox tBFinishFind;
		private System.Windows.Forms.Button bFindDev;
		private System.Windows.Forms.GroupBox gBManyDevice;
		private System.Windows.Forms.ContextMenu cMProtoc;
		private DsInfo dsInfo;
		private System.Windows.Forms.SaveFileDialog sDlgProtocol;
		private dsPul dsPulList;
		private System.Windows.Forms.ProgressBar pBRead;
		private System.Windows.Forms.Button bStop;
		private System.Windows.Forms.DataGridBoolColumn CWriteProper;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.DataGrid dGInfo;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGrid dGRoup;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private System.Windows.Forms.DataGridTextBoxColumn CAdress;
		private System.Windows.Forms.DataGridTextBoxColumn CType;
		private System.Windows.Forms.DataGridTextBoxColumn CComment;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn CWrite;
		private System.Windows.Forms.DataGridTextBoxColumn CRead;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TabPage tpDiagnostic;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.RadioButton rb_DiagsTheCount;
		private System.Windows.Forms.RadioButton rb_DiagsTheTime;
		private System.Windows.Forms.TextBox tb_CountDiags;
		private System.Windows.Forms.DateTimePicker dt_TimeDiags;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dt_DiagsPause;
		private System.Windows.Forms.Button buttonStartDiagnostics;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Splitter splitter1;
		#endregion

		#region свойства
		/// <summary>
		/// Current device object; the DevType setter replaces it, so other code should read it
		/// through this field rather than keep a copy.
		/// </summary>
		DeviceWork.DeviceBase Pul = new Pulsar();
		bool TestLineOn = false;
		
		/// <summary>
		/// Model code of the connected device; -1 means no model is known, and the DevType setter
		/// then disables the one-device write buttons.
		/// </summary>
		private int fDevType = -1;
		
		/// <summary>
		/// One-based serial port number passed to RS232Info; the constructor derives it from the
		/// port combo box's selected index.
		/// </summary>
		private int numport = -1;
	
		
		private dsConfig Conf = new dsConfig();
		private DeviceWork.DsStrutDev dsStruct = new DeviceWork.DsStrutDev();
		private DeviceWork.DsStrutDev dsStructSys = new DeviceWork.DsStrutDev();
		private DeviceWork.DsStrutDev dsStructSets = new DeviceWork.DsStrutDev();
		/// <summary>
		/// These three timing and retry values keep their defaults when the configuration cannot be
		/// read, because the constructor's fallback branch leaves them alone. The constructor then
		/// copies them onto Pul.ComPort.
		/// </summary>
		private int AfteTime = 50;
		private int BeforeTime = 200;
		private int MaxRep = 3;
		private SerialTepl.SerialPortBase ComPort = new SerialTepl.SerialPortBase();
		/// <summary>
		/// Re-entrancy flag for NumberList: while it is set, a nested call returns at once, so
		/// renumbering that raises row events does not start a second pass.
		/// </summary>
		private bool fnumers = false;
		private bool fAdmin = false;
		private bool FirstStart = true;
		private string fNetAdr = "";
		private string Port;
		private string rTest;
		/// <summary>
		/// -1 means no row has been recorded yet.
		/// </summary>
		private int Rowold = -1;
		private string Addressold = "";
		private bool CellChanged = false;
		private bool ftest = false;
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		private DiagnosticReport[] m_ReportAfterDiagnostics = new DiagnosticReport[0];
		private StartDiagnosticsInfo m_StartDiagnosticsInfo;
		/// <summary>
		/// Created unsignaled, so a wait on it blocks until something sets it.
		/// </summary>
		private ManualResetEvent m_EventEndDiag = new ManualResetEvent(false);
		private bool CellChanged2 = false;
		private System.Windows.Forms.DataGridCell dtCurr_old;
		/// <summary>
		/// Builds the connection descriptor for the checked mode. COM gives a serial setup with the
		/// current speed, even parity and 8 data bits. Client mode connects to a TCP host using the
		/// data port and command port typed by the user. Server mode listens on all local
		/// interfaces at the server port. If a port box holds non-numeric text, int.Parse throws,
		/// and the catch turns that into null.
		/// </summary>
		private object rsinf
		{
			get
			{
				try
				{
					if (radioButtonCOM.Checked)
					{
						return (new RS232Info(numport, SpeedPort, "1", EParity.Even, 8));
						
					}
					else if (radioButtonClient.Checked)
					{
						return (new TCPInfoMoxa(SpeedPort, "1", EParity.Even, 8, textBoxIP.Text, int.Parse(textBoxPortClient.Text), int.Parse(textBoxComandPort.Text), false));
					}
					else if (radioButtonServer.Checked)
					{
						return new TCPInfo("0.0.0.0", int.Parse(textBoxPortServer.Text), true);
					}
					else throw null;
				}
				catch
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Setting this property swaps in a new device object of the matching family, so the
		/// assignment has side effects beyond storing the code.
		/// </summary>
		int DevType
		{
			get
			{
				return fDevType;
			}
			set
			{
				fDevType = value;
				// Codes of 10 and above select the M family, and EDC_PUL256M gets its own class.
				// Lower codes, including -1, fall back to the base Pulsar class.
				if (fDevType >= 10)
				{
					if (fDevType == (int)EDevCod.EDC_PUL256M)
						Pul = new Pulsar256_M();
					else
						Pul = new PulsarM();
				}
				else
					Pul = new Pulsar();
				// InitPulsar runs on the new instance, then Model is set. The setter does this in
				// both one-device and group modes.
				InitPulsar();
				Pul.Model = fDevType;
				// The buttons and the model caption are only touched in one-device mode. In group
				// mode they keep whatever state they had.
				if (rBOneDevice.Checked)
				{
					// Write and reset actions need a known model, so any negative code disables
					// them.
					bSaveCurrent.Enabled =  fDevType>=0;
					bResetCurrent.Enabled =  fDevType>=0;
					bWrAllSys.Enabled = fDevType>=0;
					bDefaultSys.Enabled = fDevType>=0;
					bWriteAdd.Enabled = fDevType>=0;
					if (fDevType>=0)
						Pul.Model = fDevType;
					// Maps the model code to a display caption. An unknown code, including -1,
					// shows the "undefined" text from the default branch.
					switch (fDevType)
					{
						case (int)EDevCod.EDC_PUL6:
							tbModelDevice.Text = "Пульсар-6";
							break;
						case (int)EDevCod.EDC_PUL10:
							tbModelDevice.Text = "Пульсар-10";
							break;
						case (int)EDevCod.EDC_PUL16:
							tbModelDevice.Text = "Пульсар-16";
							break;
						case (int)EDevCod.EDC_RP:
							tbModelDevice.Text = "РадиоПульсар";
							break;
						case (int)EDevCod.EDC_PUL10M:
							tbModelDevice.Text = "Пульсар-10Н";
							break;
						case (int)EDevCod.EDC_PUL10NM:
							tbModelDevice.Text = "Пульсар-10M";
							break;
						case (int)EDevCod.EDC_PUL16M:
							tbModelDevice.Text = "Пульсар-16M";
							break;
						case (int)EDevCod.EDC_PUL6W:
							tbModelDevice.Text = "Сч.Воды. Пульсар";
							break;
						case (int)EDevCod.EDC_RPM:
							tbModelDevice.Text = "РадиоПульсар-M";
							break;
						case (int)EDevCod.EDC_SNR:
							tbModelDevice.Text = "Регистратор НС";
							break;
						case (int)EDevCod.EDC_DOSER:
							tbModelDevice.Text = "Дозатор";
							break;
						case (int)EDevCod.EDC_DP:
							tbModelDevice.Text = "Конт. Перепада";
							break;
						case (int)EDevCod.EDC_DOM:
							tbModelDevice.Text = "Домовой радио";
							break;
						case (int)EDevCod.EDC_PUL24M:
							tbModelDevice.Text = "Пульсар-24М";
							break;
						case (int)EDevCod.EDC_PUL1RADIOM:
							tbModelDevice.Text = "Пульсар1 Радио";
							break;
						case (int)EDevCod.EDC_PULGSM:
							tbModelDevice.Text = "Пульсар2 GSM";
							break;
						case (int)EDevCod.EDC_PULAALM:
							tbModelDevice.Text = "ПульсарАЦП-10М";
							break;
						case (int)EDevCod.EDC_PUL2M:
							tbModelDevice.Text = "Пульсар-2М";
							break;
						case (int)EDevCod.EDC_PUL4M:
							tbModelDevice.Text = "Пульсар-4М";
							break;
						case (int)EDevCod.EDC_PUL24RM:
							tbModelDevice.Text = "Пульсар2М GPRS";
							break;
						case (int)EDevCod.EDC_PUL24PKB:
							tbModelDevice.Text = "Пульсар24РМ_КВ";
							break;
						case (int)EDevCod.EDC_PUL16_2M:
							tbModelDevice.Text = "Пульсар16М_2тр.";
							break;
						case (int)EDevCod.EDC_PUL4GSM_AM:
							tbModelDevice.Text = "Пульсар4GSM_AM";
							break;
						case (int)EDevCod.EDC_PUL6M:
							tbModelDevice.Text = "Пульсар6М";
							break;

						default:
							tbModelDevice.Text = "Не определена";
							break;

					}
				}
			}
		}

		#endregion
		#region  делегаты
		private delegate void SetModelDeviceDelegate(string s);
		/// <summary>
		/// Can be called from a worker thread. Off the UI thread it re-invokes itself through
		/// Invoke, which waits for the UI thread to run it. On the UI thread it writes the group
		/// caption into the model box. The argument s is not used in the UI-thread branch.
		/// </summary>
		private void SetModelDevice(string s)
		{
			try
			{
				if (this.InvokeRequired)
				{
					SetModelDeviceDelegate m = new SetModelDeviceDelegate(SetModelDevice);
					Invoke(m, new object[] { s });
				}
				else
				{
					tbModelDevice.Text = "Группа";
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion
		int SpeedPort = 9600;
		bool ReadEr = false;
		bool fStop = false;
		#endregion
		DeviceWork.ParamVal[] PVs;

	

		/// <summary>
		/// Numbers a new registrar row with its position when its nn is empty. The count shown
		/// is Rows.Count because the row being added is already counted when this fires.
		/// </summary>
		private void OnRowChanged(object sender, dsPul.RegestratorRowChangeEvent e)
		{

			// Rows that already carry a number are left alone, so changes from NumberList do not
			// renumber or update the caption here.
			if ( e.Row.IsnnNull())
			{
				e.Row.nn = dsPulList.Regestrator.Rows.Count;
				gBManyDevice.Text = "Группа приборов , всего "+dsPulList.Regestrator.Rows.Count.ToString()+"   ";

			}
		}
		/// <summary>
		/// Fires before the row is removed, so the caption subtracts one from a count that still
		/// includes it. Renumbering starts at the index equal to the deleted row's nn and uses that
		/// nn as the first new number.
		/// </summary>
		private void OnRowDelete(object sender, dsPul.RegestratorRowChangeEvent e)
		{
			NumberList((int)e.Row.nn, (int)e.Row.nn);
			gBManyDevice.Text = "Группа приборов , всего "+(dsPulList.Regestrator.Rows.Count-1).ToString()+"   ";

		}

		private void OnRowInsert(object sender, dsPul.RegestratorRowChangeEvent e)
		{
			MessageBox.Show("insert="+e.Row.Adress);
		}

		/// <summary>
		/// Writes consecutive numbers from startindex to the end of the table. For example,
		/// startindex 2 and startn 2 in a table of 5 rows set rows 2, 3 and 4 to 2, 3 and 4. A
		/// negative start index does nothing.
		/// </summary>
		private void NumberList(int startindex, int startn)
		{
			if (fnumers || startindex < 0) return;
			fnumers = true;
			for (int i = startindex; i < dsPulList.Regestrator.Rows.Count; i++)
				dsPulList.Regestrator[i].nn = startn + i - startindex;
			fnumers = false;
		}
	

		int BeginAdr=0,EndAdr=0;
		Thread m_RunDiagnostic;

		Thread ThGroup;
		ThreadStart ThsGroup;
		dAddInfo AddIn;
		AddInfoB AddInfoWriteB;
		AddInfoB AddInfoReadB;
		dRunGroup RunGroup;
		dRunGroup InsrtRowPulList;

		#region ########## Конструктор формы
		public fmMain()
		{
			
			InitializeComponent();
			// Called once by hand so the connection controls match the mode selected in the
			// designer before any config is read.
			radioButtonClient_CheckedChanged(radioButtonCOM, EventArgs.Empty);
			// Handlers that keep the registrar numbering and the group count caption up to date.
			dsPulList.Regestrator.RegestratorRowChanged+=new dsPul.RegestratorRowChangeEventHandler(OnRowChanged);

			this.dsPulList.Regestrator.RegestratorRowDeleting += new dsPul.RegestratorRowChangeEventHandler(this.OnRowDelete);

			//Колонки грида таблицы "Текущие параметры"
			this.dGCurrent.TableStyles[0].GridColumnStyles[4].WidthChanged += new EventHandler(dGCurrent_Changed);
			// All five column widths of the current-parameters grid report to one handler.
			this.dGCurrent.TableStyles[0].GridColumnStyles[3].WidthChanged += new EventHandler(dGCurrent_Changed);
			this.dGCurrent.TableStyles[0].GridColumnStyles[2].WidthChanged += new EventHandler(dGCurrent_Changed);
			this.dGCurrent.TableStyles[0].GridColumnStyles[1].WidthChanged += new EventHandler(dGCurrent_Changed);
			this.dGCurrent.TableStyles[0].GridColumnStyles[0].WidthChanged += new EventHandler(dGCurrent_Changed);

			////Колонки грида таблицы "Системные настройки"
			this.dGSystem.TableStyles[0].GridColumnStyles[3].WidthChanged += new EventHandler(dGSystem_Changed);
			this.dGSystem.TableStyles[0].GridColumnStyles[2].WidthChanged += new EventHandler(dGSystem_Changed);
			this.dGSystem.TableStyles[0].GridColumnStyles[1].WidthChanged += new EventHandler(dGSystem_Changed);
			this.dGSystem.TableStyles[0].GridColumnStyles[0].WidthChanged += new EventHandler(dGSystem_Changed);

			////Колонки грида таблицы "Дополнительные"
			this.dataGrid1.TableStyles[0].GridColumnStyles[3].WidthChanged += new EventHandler(dataGrid1_Changed);
			this.dataGrid1.TableStyles[0].GridColumnStyles[2].WidthChanged += new EventHandler(dataGrid1_Changed);
			this.dataGrid1.TableStyles[0].GridColumnStyles[1].WidthChanged += new EventHandler(dataGrid1_Changed);
			this.dataGrid1.TableStyles[0].GridColumnStyles[0].WidthChanged += new EventHandler(dataGrid1_Changed);

			// Delegates built once here and kept in fields so other methods can pass them around
			// or invoke them.
			AddIn = new dAddInfo(AddInf);
			AddInfoWriteB = new AddInfoB(AddInfoWriteByt);
			AddInfoReadB = new AddInfoB(AddInfoReadByt);

			InsrtRowPulList = new dRunGroup(InsertRegPul);
			// Sets up the default Pulsar created at field initialization, before DevType has been
			// assigned.
			InitPulsar();
			
			#endregion
			dsConfig.ConfigRow CR;
			try
			{
				// The first config row supplies every setting. A missing file, a missing row or a
				// null column throws, and the fallback below applies.
				Conf.ReadXml(ConfigFile);
				NetAdr = Conf.Config[0].NetAdr;
				Port = Conf.Config[0].ComPort;
				SpeedPort = Conf.Config[0].PortSpeed;
				TestLineOn = Conf.Config[0].TestLine;
				
				AfteTime = Conf.Config[0].AfteTimeOut;
				BeforeTime = Conf.Config[0].BefoTimeOut;
				MaxRep = Conf.Config[0].MaxRepeat;
				
			}
			catch
			{
				// Adds an empty row so later writes to Conf.Config[0] have a row to hold. Only the
				// address, port, speed and test flag are reset here.
				CR = Conf.Config.NewConfigRow();
				Conf.Config.AddConfigRow(CR);
				NetAdr = "00000000";
				Port = "Com1";
				SpeedPort = 9600;
				TestLineOn = false;
			}
			CBPort.Text = Port;
			tbNetAdr.Text = NetAdr;
			chTestLine.Checked = TestLineOn;
			// The timing settings are copied onto the port of the current Pul. A later DevType
			// change makes a new device object, and InitPulsar is called on it.
			if (ComPort != null)
			{
				Pul.ComPort.AfteTime = AfteTime;
				Pul.ComPort.BefoTime = BeforeTime;
				Pul.ComPort.MaxRepeat = MaxRep;
			}
		
			// Each structure file is required. If one cannot be read, the process ends at once
			// with exit code 0 after a message.
			try{dsStruct.ReadXml("PulsarCurrent.xml");}
			catch
			{
				MessageBox.Show("Файл PulsarCurrent.xml не найден","Ошибка",MessageBoxButtons.OK);
				Environment.Exit(0);
			}
			try{dsStructSys.ReadXml("PulsarSystem.xml");}
			catch
			{
				MessageBox.Show("Файл PulsarSystem.xml не найден","Ошибка",MessageBoxButtons.OK);
				Environment.Exit(0);
			}
			try{dsStructSets.ReadXml("PulsarSets.XML");}
			catch
			{
				MessageBox.Show("Файл PulsarSets.XML не найден","Ошибка",MessageBoxButtons.OK);
				Environment.Exit(0);
			}
			
			// The protocol context menu is rebuilt with a single Save item.
			cMProtoc.MenuItems.Clear();
			MenuItem m = new MenuItem();
			m.Text = "Сохранить";
			m.Click += new EventHandler(SaveProtocol);
			cMProtoc.MenuItems.Add(m);
			// fAdmin is still false here, so the diagnostics tab is removed. The if covers only
			// this statement, so the additional-settings tab is removed in every case.
			if (!fAdmin)
			tbProperty.TabPages.Remove(tpDiagnostic);
			tbProperty.TabPages.Remove(tbWADD);
			tbProperty.SelectedIndex = 0;
			// Turns the zero-based combo index into the one-based number used by RS232Info. The
			// first item gives 1, and no selection (-1) gives 0.
			numport = CBPort.SelectedIndex+1;

		}

		/// <summary>
		/// Opens the save dialog in the current working directory and writes the protocol dataset
		/// as XML only when the user confirms.
		/// </summary>
		private void SaveProtocol(object o, EventArgs a)
		{
			sDlgProtocol.InitialDirectory = System.Environment.CurrentDirectory;
			if (DialogResult.OK == sDlgProtocol.ShowDialog()) dsInfo.WriteXml(sDlgProtocol.FileName);
		}

		#region ##### Dispose

		/// <summary>
		/// Releases the designer-created components when disposing explicitly, then lets the Form
		/// base class release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
	#endregion
}
