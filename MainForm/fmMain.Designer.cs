    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using SerialTepl;
    using PulsarWork;
    using ImportExcel;

    #endregion

    namespace MainForm
    {
        public partial class fmMain: Form
        {
            void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmMain));
				this.gBInfo = new System.Windows.Forms.GroupBox();
				this.dGInfo = new System.Windows.Forms.DataGrid();
				this.cMProtoc = new System.Windows.Forms.ContextMenu();
				this.dsInfo = new MainForm.DsInfo();
				this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
				this.CWrite = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CRead = new System.Windows.Forms.DataGridTextBoxColumn();
				this.pBRead = new System.Windows.Forms.ProgressBar();
				this.slInfo = new System.Windows.Forms.Splitter();
				this.gBRegim = new System.Windows.Forms.GroupBox();
				this.groupBox2 = new System.Windows.Forms.GroupBox();
				this.label11 = new System.Windows.Forms.Label();
				this.textBoxComandPort = new System.Windows.Forms.TextBox();
				this.radioButtonServer = new System.Windows.Forms.RadioButton();
				this.radioButtonClient = new System.Windows.Forms.RadioButton();
				this.radioButtonCOM = new System.Windows.Forms.RadioButton();
				this.label9 = new System.Windows.Forms.Label();
				this.label8 = new System.Windows.Forms.Label();
				this.textBoxPortServer = new System.Windows.Forms.TextBox();
				this.CBPort = new System.Windows.Forms.ComboBox();
				this.textBoxIP = new System.Windows.Forms.TextBox();
				this.textBoxPortClient = new System.Windows.Forms.TextBox();
				this.label4 = new System.Windows.Forms.Label();
				this.label5 = new System.Windows.Forms.Label();
				this.label10 = new System.Windows.Forms.Label();
				this.groupBox1 = new System.Windows.Forms.GroupBox();
				this.rBManyDevice = new System.Windows.Forms.RadioButton();
				this.rBOneDevice = new System.Windows.Forms.RadioButton();
				this.gBPropertyDevice = new System.Windows.Forms.GroupBox();
				this.panel5 = new System.Windows.Forms.Panel();
				this.tbProperty = new System.Windows.Forms.TabControl();
				this.tPCurrent = new System.Windows.Forms.TabPage();
				this.panelCurr = new System.Windows.Forms.Panel();
				this.chWrAllCurr = new System.Windows.Forms.CheckBox();
				this.dGCurrent = new System.Windows.Forms.DataGrid();
				this.dsCurr2 = new MainForm.dsCurr();
				this.TablCurr = new System.Windows.Forms.DataGridTableStyle();
				this.CDisplay = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CValue = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CError = new System.Windows.Forms.DataGridBoolColumn();
				this.CCommentEr = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CWriteProper = new System.Windows.Forms.DataGridBoolColumn();
				this.panel3 = new System.Windows.Forms.Panel();
				this.bSaveCurrent = new System.Windows.Forms.Button();
				this.bReadCurrent = new System.Windows.Forms.Button();
				this.bResetCurrent = new System.Windows.Forms.Button();
				this.chTestLine = new System.Windows.Forms.CheckBox();
				this.tbWADD = new System.Windows.Forms.TabPage();
				this.chWrAllSet = new System.Windows.Forms.CheckBox();
				this.dataGrid1 = new System.Windows.Forms.DataGrid();
				this.dsWAdd = new MainForm.dsCurr();
				this.dataGridTableStyle4 = new System.Windows.Forms.DataGridTableStyle();
				this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridBoolColumn1 = new System.Windows.Forms.DataGridBoolColumn();
				this.panel8 = new System.Windows.Forms.Panel();
				this.btReadAdd = new System.Windows.Forms.Button();
				this.bWriteAdd = new System.Windows.Forms.Button();
				this.tpDiagnostic = new System.Windows.Forms.TabPage();
				this.panel7 = new System.Windows.Forms.Panel();
				this.panel6 = new System.Windows.Forms.Panel();
				this.button1 = new System.Windows.Forms.Button();
				this.dt_DiagsPause = new System.Windows.Forms.DateTimePicker();
				this.label3 = new System.Windows.Forms.Label();
				this.buttonStartDiagnostics = new System.Windows.Forms.Button();
				this.dt_TimeDiags = new System.Windows.Forms.DateTimePicker();
				this.tb_CountDiags = new System.Windows.Forms.TextBox();
				this.rb_DiagsTheTime = new System.Windows.Forms.RadioButton();
				this.rb_DiagsTheCount = new System.Windows.Forms.RadioButton();
				this.tbSysProperty = new System.Windows.Forms.TabPage();
				this.panelSYS = new System.Windows.Forms.Panel();
				this.chWrAllSys = new System.Windows.Forms.CheckBox();
				this.dGSystem = new System.Windows.Forms.DataGrid();
				this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
				this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridBoolColumn2 = new System.Windows.Forms.DataGridBoolColumn();
				this.panel4 = new System.Windows.Forms.Panel();
				this.button2 = new System.Windows.Forms.Button();
				this.bWrAllSys = new System.Windows.Forms.Button();
				this.bTestAll = new System.Windows.Forms.Button();
				this.breadAllSys = new System.Windows.Forms.Button();
				this.bDefaultSys = new System.Windows.Forms.Button();
				this.imageList1 = new System.Windows.Forms.ImageList(this.components);
				this.panel2 = new System.Windows.Forms.Panel();
				this.tbModelDevice = new System.Windows.Forms.TextBox();
				this.label1 = new System.Windows.Forms.Label();
				this.bGetDev = new System.Windows.Forms.Button();
				this.tbNetAdr = new System.Windows.Forms.TextBox();
				this.label2 = new System.Windows.Forms.Label();
				this.cbModel = new System.Windows.Forms.ComboBox();
				this.gBManyDevice = new System.Windows.Forms.GroupBox();
				this.tabControl1 = new System.Windows.Forms.TabControl();
				this.tabPageAll = new System.Windows.Forms.TabPage();
				this.dGRoup = new System.Windows.Forms.DataGrid();
				this.dsPulList = new MainForm.dsPul();
				this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
				this.cn = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CAdress = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CType = new System.Windows.Forms.DataGridTextBoxColumn();
				this.CComment = new System.Windows.Forms.DataGridTextBoxColumn();
				this.panel1 = new System.Windows.Forms.Panel();
				this.bStop = new System.Windows.Forms.Button();
				this.but_ClearGroup = new System.Windows.Forms.Button();
				this.groupBox3 = new System.Windows.Forms.GroupBox();
				this.bFindDev = new System.Windows.Forms.Button();
				this.tBFinishFind = new System.Windows.Forms.TextBox();
				this.tBStartFind = new System.Windows.Forms.TextBox();
				this.label7 = new System.Windows.Forms.Label();
				this.label6 = new System.Windows.Forms.Label();
				this.tabPageExcelFile = new System.Windows.Forms.TabPage();
				this.dataGridExcel = new System.Windows.Forms.DataGrid();
				this.dataGridTableStyle5 = new System.Windows.Forms.DataGridTableStyle();
				this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn11 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn12 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.dataGridTextBoxColumn13 = new System.Windows.Forms.DataGridTextBoxColumn();
				this.panel9 = new System.Windows.Forms.Panel();
				this.buttonSaveData = new System.Windows.Forms.Button();
				this.buttonFileName = new System.Windows.Forms.Button();
				this.textBoxFileName = new System.Windows.Forms.TextBox();
				this.buttonOpen = new System.Windows.Forms.Button();
				this.xsdImportExcel = new ImportExcel.XSDImportExcel();
				this.sDlgProtocol = new System.Windows.Forms.SaveFileDialog();
				this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
				this.splitter1 = new System.Windows.Forms.Splitter();
				this.dsSys = new MainForm.dsCurr();
				this.colorDialog1 = new System.Windows.Forms.ColorDialog();
				this.openFileDialogExcel = new System.Windows.Forms.OpenFileDialog();
				this.gBInfo.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dGInfo)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.dsInfo)).BeginInit();
				this.gBRegim.SuspendLayout();
				this.groupBox2.SuspendLayout();
				this.groupBox1.SuspendLayout();
				this.gBPropertyDevice.SuspendLayout();
				this.panel5.SuspendLayout();
				this.tbProperty.SuspendLayout();
				this.tPCurrent.SuspendLayout();
				this.panelCurr.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dGCurrent)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.dsCurr2)).BeginInit();
				this.panel3.SuspendLayout();
				this.tbWADD.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.dsWAdd)).BeginInit();
				this.panel8.SuspendLayout();
				this.tpDiagnostic.SuspendLayout();
				this.panel6.SuspendLayout();
				this.tbSysProperty.SuspendLayout();
				this.panelSYS.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dGSystem)).BeginInit();
				this.panel4.SuspendLayout();
				this.panel2.SuspendLayout();
				this.gBManyDevice.SuspendLayout();
				this.tabControl1.SuspendLayout();
				this.tabPageAll.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dGRoup)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.dsPulList)).BeginInit();
				this.panel1.SuspendLayout();
				this.groupBox3.SuspendLayout();
				this.tabPageExcelFile.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dataGridExcel)).BeginInit();
				this.panel9.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.xsdImportExcel)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.dsSys)).BeginInit();
				this.SuspendLayout();
				// 
				// gBInfo
				// 
				this.gBInfo.Controls.Add(this.dGInfo);
				this.gBInfo.Controls.Add(this.pBRead);
				this.gBInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.gBInfo.Location = new System.Drawing.Point(0, 545);
				this.gBInfo.Name = "gBInfo";
				this.gBInfo.Size = new System.Drawing.Size(944, 160);
				this.gBInfo.TabIndex = 0;
				this.gBInfo.TabStop = false;
				this.gBInfo.Text = "Обмен";
				// 
				// dGInfo
				// 
				this.dGInfo.CaptionVisible = false;
				this.dGInfo.ContextMenu = this.cMProtoc;
				this.dGInfo.DataMember = "";
				this.dGInfo.DataSource = this.dsInfo.Info;
				this.dGInfo.Dock = System.Windows.Forms.DockStyle.Fill;
				this.dGInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				this.dGInfo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dGInfo.Location = new System.Drawing.Point(3, 16);
				this.dGInfo.Name = "dGInfo";
				this.dGInfo.Size = new System.Drawing.Size(938, 129);
				this.dGInfo.TabIndex = 2;
				this.dGInfo.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
				this.dGInfo.Navigate += new System.Windows.Forms.NavigateEventHandler(this.dGInfo_Navigate);
				// 
				// dsInfo
				// 
				this.dsInfo.DataSetName = "DsInfo";
				this.dsInfo.Locale = new System.Globalization.CultureInfo("en-US");
				this.dsInfo.Namespace = "http://tempuri.org/DsInfo.xsd";
				this.dsInfo.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
				// 
				// dataGridTableStyle1
				// 
				this.dataGridTableStyle1.DataGrid = this.dGInfo;
				this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.CWrite,
            this.CRead});
				this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGridTableStyle1.MappingName = "Info";
				this.dataGridTableStyle1.ReadOnly = true;
				// 
				// CWrite
				// 
				this.CWrite.Format = "";
				this.CWrite.FormatInfo = null;
				this.CWrite.HeaderText = "                       Запрос";
				this.CWrite.MappingName = "WriteData";
				this.CWrite.NullText = "";
				this.CWrite.ReadOnly = true;
				this.CWrite.Width = 200;
				// 
				// CRead
				// 
				this.CRead.Format = "";
				this.CRead.FormatInfo = null;
				this.CRead.HeaderText = "                                 Ответ";
				this.CRead.MappingName = "ReadData";
				this.CRead.NullText = "";
				this.CRead.ReadOnly = true;
				this.CRead.Width = 500;
				// 
				// pBRead
				// 
				this.pBRead.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.pBRead.Location = new System.Drawing.Point(3, 145);
				this.pBRead.Name = "pBRead";
				this.pBRead.Size = new System.Drawing.Size(938, 12);
				this.pBRead.TabIndex = 1;
				// 
				// slInfo
				// 
				this.slInfo.BackColor = System.Drawing.SystemColors.ControlDark;
				this.slInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.slInfo.Location = new System.Drawing.Point(0, 542);
				this.slInfo.Name = "slInfo";
				this.slInfo.Size = new System.Drawing.Size(944, 3);
				this.slInfo.TabIndex = 1;
				this.slInfo.TabStop = false;
				// 
				// gBRegim
				// 
				this.gBRegim.Controls.Add(this.groupBox2);
				this.gBRegim.Controls.Add(this.groupBox1);
				this.gBRegim.Dock = System.Windows.Forms.DockStyle.Top;
				this.gBRegim.Location = new System.Drawing.Point(0, 0);
				this.gBRegim.Name = "gBRegim";
				this.gBRegim.Size = new System.Drawing.Size(944, 168);
				this.gBRegim.TabIndex = 2;
				this.gBRegim.TabStop = false;
				// 
				// groupBox2
				// 
				this.groupBox2.Controls.Add(this.label11);
				this.groupBox2.Controls.Add(this.textBoxComandPort);
				this.groupBox2.Controls.Add(this.radioButtonServer);
				this.groupBox2.Controls.Add(this.radioButtonClient);
				this.groupBox2.Controls.Add(this.radioButtonCOM);
				this.groupBox2.Controls.Add(this.label9);
				this.groupBox2.Controls.Add(this.label8);
				this.groupBox2.Controls.Add(this.textBoxPortServer);
				this.groupBox2.Controls.Add(this.CBPort);
				this.groupBox2.Controls.Add(this.textBoxIP);
				this.groupBox2.Controls.Add(this.textBoxPortClient);
				this.groupBox2.Controls.Add(this.label4);
				this.groupBox2.Controls.Add(this.label5);
				this.groupBox2.Controls.Add(this.label10);
				this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
				this.groupBox2.Location = new System.Drawing.Point(3, 16);
				this.groupBox2.Name = "groupBox2";
				this.groupBox2.Size = new System.Drawing.Size(938, 106);
				this.groupBox2.TabIndex = 16;
				this.groupBox2.TabStop = false;
				this.groupBox2.Text = "Способ связи";
				// 
				// label11
				// 
				this.label11.Location = new System.Drawing.Point(464, 88);
				this.label11.Name = "label11";
				this.label11.Size = new System.Drawing.Size(72, 16);
				this.label11.TabIndex = 24;
				this.label11.Text = "Командный";
				// 
				// textBoxComandPort
				// 
				this.textBoxComandPort.Location = new System.Drawing.Point(536, 80);
				this.textBoxComandPort.Name = "textBoxComandPort";
				this.textBoxComandPort.Size = new System.Drawing.Size(56, 20);
				this.textBoxComandPort.TabIndex = 23;
				// 
				// radioButtonServer
				// 
				this.radioButtonServer.Location = new System.Drawing.Point(40, 48);
				this.radioButtonServer.Name = "radioButtonServer";
				this.radioButtonServer.Size = new System.Drawing.Size(120, 24);
				this.radioButtonServer.TabIndex = 22;
				this.radioButtonServer.Text = "Moxa TCP клиент";
				this.radioButtonServer.CheckedChanged += new System.EventHandler(this.radioButtonClient_CheckedChanged);
				// 
				// radioButtonClient
				// 
				this.radioButtonClient.Location = new System.Drawing.Point(40, 80);
				this.radioButtonClient.Name = "radioButtonClient";
				this.radioButtonClient.Size = new System.Drawing.Size(120, 24);
				this.radioButtonClient.TabIndex = 21;
				this.radioButtonClient.Text = "Moxa TCP сервер";
				this.radioButtonClient.CheckedChanged += new System.EventHandler(this.radioButtonClient_CheckedChanged);
				// 
				// radioButtonCOM
				// 
				this.radioButtonCOM.Checked = true;
				this.radioButtonCOM.Location = new System.Drawing.Point(40, 16);
				this.radioButtonCOM.Name = "radioButtonCOM";
				this.radioButtonCOM.Size = new System.Drawing.Size(88, 24);
				this.radioButtonCOM.TabIndex = 20;
				this.radioButtonCOM.TabStop = true;
				this.radioButtonCOM.Text = "СОМ порт";
				this.radioButtonCOM.CheckedChanged += new System.EventHandler(this.radioButtonClient_CheckedChanged);
				// 
				// label9
				// 
				this.label9.Location = new System.Drawing.Point(168, 56);
				this.label9.Name = "label9";
				this.label9.Size = new System.Drawing.Size(40, 16);
				this.label9.TabIndex = 18;
				this.label9.Text = "Порт";
				// 
				// label8
				// 
				this.label8.Location = new System.Drawing.Point(168, 24);
				this.label8.Name = "label8";
				this.label8.Size = new System.Drawing.Size(40, 16);
				this.label8.TabIndex = 17;
				this.label8.Text = "Порт";
				// 
				// textBoxPortServer
				// 
				this.textBoxPortServer.Location = new System.Drawing.Point(232, 48);
				this.textBoxPortServer.Name = "textBoxPortServer";
				this.textBoxPortServer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				this.textBoxPortServer.Size = new System.Drawing.Size(56, 20);
				this.textBoxPortServer.TabIndex = 16;
				// 
				// CBPort
				// 
				this.CBPort.Items.AddRange(new object[] {
            "Com1",
            "Com2",
            "Com3",
            "Com4",
            "Com5",
            "Com6",
            "Com7",
            "Com8",
            "Com9",
            "Com10",
            "Com11",
            "Com12",
            "Com13",
            "Com14",
            "Com15",
            "Com16"});
				this.CBPort.Location = new System.Drawing.Point(232, 16);
				this.CBPort.Name = "CBPort";
				this.CBPort.Size = new System.Drawing.Size(88, 21);
				this.CBPort.TabIndex = 6;
				this.CBPort.Text = "Com1";
				this.CBPort.SelectedIndexChanged += new System.EventHandler(this.CBPort_SelectedIndexChanged);
				this.CBPort.TextChanged += new System.EventHandler(this.CBPort_TextChanged);
				// 
				// textBoxIP
				// 
				this.textBoxIP.Location = new System.Drawing.Point(232, 80);
				this.textBoxIP.Name = "textBoxIP";
				this.textBoxIP.Size = new System.Drawing.Size(120, 20);
				this.textBoxIP.TabIndex = 10;
				this.textBoxIP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxIP_KeyDown);
				// 
				// textBoxPortClient
				// 
				this.textBoxPortClient.Location = new System.Drawing.Point(400, 80);
				this.textBoxPortClient.Name = "textBoxPortClient";
				this.textBoxPortClient.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				this.textBoxPortClient.Size = new System.Drawing.Size(56, 20);
				this.textBoxPortClient.TabIndex = 11;
				// 
				// label4
				// 
				this.label4.Location = new System.Drawing.Point(168, 88);
				this.label4.Name = "label4";
				this.label4.Size = new System.Drawing.Size(64, 8);
				this.label4.TabIndex = 12;
				this.label4.Text = "IP адресс";
				// 
				// label5
				// 
				this.label5.Location = new System.Drawing.Point(360, 88);
				this.label5.Name = "label5";
				this.label5.Size = new System.Drawing.Size(40, 16);
				this.label5.TabIndex = 13;
				this.label5.Text = "Порт";
				// 
				// label10
				// 
				this.label10.Location = new System.Drawing.Point(168, 88);
				this.label10.Name = "label10";
				this.label10.Size = new System.Drawing.Size(64, 16);
				this.label10.TabIndex = 12;
				this.label10.Text = "IP адресс";
				// 
				// groupBox1
				// 
				this.groupBox1.Controls.Add(this.rBManyDevice);
				this.groupBox1.Controls.Add(this.rBOneDevice);
				this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.groupBox1.Location = new System.Drawing.Point(3, 122);
				this.groupBox1.Name = "groupBox1";
				this.groupBox1.Size = new System.Drawing.Size(938, 43);
				this.groupBox1.TabIndex = 15;
				this.groupBox1.TabStop = false;
				this.groupBox1.Text = "Вид работы";
				// 
				// rBManyDevice
				// 
				this.rBManyDevice.Location = new System.Drawing.Point(520, 13);
				this.rBManyDevice.Name = "rBManyDevice";
				this.rBManyDevice.Size = new System.Drawing.Size(120, 24);
				this.rBManyDevice.TabIndex = 0;
				this.rBManyDevice.Text = "Группа приборов";
				this.toolTip1.SetToolTip(this.rBManyDevice, "Работа с сетью приборов");
				this.rBManyDevice.CheckedChanged += new System.EventHandler(this.rBManyDevice_CheckedChanged);
				// 
				// rBOneDevice
				// 
				this.rBOneDevice.Checked = true;
				this.rBOneDevice.Location = new System.Drawing.Point(28, 13);
				this.rBOneDevice.Name = "rBOneDevice";
				this.rBOneDevice.Size = new System.Drawing.Size(96, 24);
				this.rBOneDevice.TabIndex = 1;
				this.rBOneDevice.TabStop = true;
				this.rBOneDevice.Text = "Один прибор";
				this.toolTip1.SetToolTip(this.rBOneDevice, "Работа с одним прибором");
				this.rBOneDevice.CheckedChanged += new System.EventHandler(this.rBOneDevice_CheckedChanged);
				// 
				// gBPropertyDevice
				// 
				this.gBPropertyDevice.Controls.Add(this.panel5);
				this.gBPropertyDevice.Controls.Add(this.panel2);
				this.gBPropertyDevice.Dock = System.Windows.Forms.DockStyle.Left;
				this.gBPropertyDevice.Location = new System.Drawing.Point(0, 168);
				this.gBPropertyDevice.Name = "gBPropertyDevice";
				this.gBPropertyDevice.Size = new System.Drawing.Size(520, 374);
				this.gBPropertyDevice.TabIndex = 3;
				this.gBPropertyDevice.TabStop = false;
				this.gBPropertyDevice.Text = "Прибор";
				this.gBPropertyDevice.Enter += new System.EventHandler(this.gBPropertyDevice_Enter);
				// 
				// panel5
				// 
				this.panel5.Controls.Add(this.tbProperty);
				this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panel5.Location = new System.Drawing.Point(3, 56);
				this.panel5.Name = "panel5";
				this.panel5.Size = new System.Drawing.Size(514, 315);
				this.panel5.TabIndex = 7;
				// 
				// tbProperty
				// 
				this.tbProperty.Controls.Add(this.tPCurrent);
				this.tbProperty.Controls.Add(this.tbWADD);
				this.tbProperty.Controls.Add(this.tpDiagnostic);
				this.tbProperty.Controls.Add(this.tbSysProperty);
				this.tbProperty.Dock = System.Windows.Forms.DockStyle.Fill;
				this.tbProperty.ImageList = this.imageList1;
				this.tbProperty.Location = new System.Drawing.Point(0, 0);
				this.tbProperty.Name = "tbProperty";
				this.tbProperty.SelectedIndex = 0;
				this.tbProperty.Size = new System.Drawing.Size(514, 315);
				this.tbProperty.TabIndex = 0;
				this.tbProperty.SelectedIndexChanged += new System.EventHandler(this.tbProperty_SelectedIndexChanged);
				// 
				// tPCurrent
				// 
				this.tPCurrent.Controls.Add(this.panelCurr);
				this.tPCurrent.Controls.Add(this.panel3);
				this.tPCurrent.ImageIndex = 2;
				this.tPCurrent.Location = new System.Drawing.Point(4, 23);
				this.tPCurrent.Name = "tPCurrent";
				this.tPCurrent.Size = new System.Drawing.Size(506, 288);
				this.tPCurrent.TabIndex = 0;
				this.tPCurrent.Text = "Текущие показания";
				// 
				// panelCurr
				// 
				this.panelCurr.Controls.Add(this.chWrAllCurr);
				this.panelCurr.Controls.Add(this.dGCurrent);
				this.panelCurr.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panelCurr.Location = new System.Drawing.Point(0, 0);
				this.panelCurr.Name = "panelCurr";
				this.panelCurr.Size = new System.Drawing.Size(506, 224);
				this.panelCurr.TabIndex = 7;
				// 
				// chWrAllCurr
				// 
				this.chWrAllCurr.BackColor = System.Drawing.SystemColors.Control;
				this.chWrAllCurr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				this.chWrAllCurr.ForeColor = System.Drawing.SystemColors.ControlText;
				this.chWrAllCurr.Location = new System.Drawing.Point(448, 4);
				this.chWrAllCurr.Name = "chWrAllCurr";
				this.chWrAllCurr.Size = new System.Drawing.Size(16, 16);
				this.chWrAllCurr.TabIndex = 6;
				this.chWrAllCurr.UseVisualStyleBackColor = false;
				this.chWrAllCurr.CheckedChanged += new System.EventHandler(this.chWrAllCurr_Click);
				// 
				// dGCurrent
				// 
				this.dGCurrent.AllowSorting = false;
				this.dGCurrent.CaptionVisible = false;
				this.dGCurrent.DataMember = "";
				this.dGCurrent.DataSource = this.dsCurr2.CurrParam;
				this.dGCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
				this.dGCurrent.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dGCurrent.Location = new System.Drawing.Point(0, 0);
				this.dGCurrent.Name = "dGCurrent";
				this.dGCurrent.Size = new System.Drawing.Size(506, 224);
				this.dGCurrent.TabIndex = 0;
				this.dGCurrent.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.TablCurr});
				this.dGCurrent.CurrentCellChanged += new System.EventHandler(this.dGCurrent_CurrentCellChanged);
				this.dGCurrent.Navigate += new System.Windows.Forms.NavigateEventHandler(this.dGCurrent_Navigate);
				// 
				// dsCurr2
				// 
				this.dsCurr2.DataSetName = "dsCurr";
				this.dsCurr2.Locale = new System.Globalization.CultureInfo("en-US");
				this.dsCurr2.Namespace = "http://tempuri.org/dsCurr.xsd";
				this.dsCurr2.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
				// 
				// TablCurr
				// 
				this.TablCurr.AllowSorting = false;
				this.TablCurr.DataGrid = this.dGCurrent;
				this.TablCurr.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.CDisplay,
            this.CValue,
            this.CError,
            this.CCommentEr,
            this.CWriteProper});
				this.TablCurr.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.TablCurr.MappingName = "CurrParam";
				// 
				// CDisplay
				// 
				this.CDisplay.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CDisplay.Format = "";
				this.CDisplay.FormatInfo = null;
				this.CDisplay.HeaderText = "Каналы";
				this.CDisplay.MappingName = "DisplayName";
				this.CDisplay.ReadOnly = true;
				this.CDisplay.Width = 125;
				// 
				// CValue
				// 
				this.CValue.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CValue.Format = "";
				this.CValue.FormatInfo = null;
				this.CValue.HeaderText = "Показание";
				this.CValue.MappingName = "Value";
				this.CValue.NullText = "";
				this.CValue.Width = 75;
				// 
				// CError
				// 
				this.CError.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CError.HeaderText = "Линия";
				this.CError.MappingName = "Error";
				this.CError.NullText = "";
				this.CError.ReadOnly = true;
				this.CError.Width = 45;
				// 
				// CCommentEr
				// 
				this.CCommentEr.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CCommentEr.Format = "";
				this.CCommentEr.FormatInfo = null;
				this.CCommentEr.HeaderText = "Статус";
				this.CCommentEr.MappingName = "CommentEr";
				this.CCommentEr.NullText = "";
				this.CCommentEr.ReadOnly = true;
				this.CCommentEr.Width = 90;
				// 
				// CWriteProper
				// 
				this.CWriteProper.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CWriteProper.AllowNull = false;
				this.CWriteProper.HeaderText = "Записывать    .";
				this.CWriteProper.MappingName = "fWrite";
				this.CWriteProper.NullText = "";
				this.CWriteProper.NullValue = "False";
				this.CWriteProper.Width = 95;
				// 
				// panel3
				// 
				this.panel3.Controls.Add(this.bSaveCurrent);
				this.panel3.Controls.Add(this.bReadCurrent);
				this.panel3.Controls.Add(this.bResetCurrent);
				this.panel3.Controls.Add(this.chTestLine);
				this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel3.Location = new System.Drawing.Point(0, 224);
				this.panel3.Name = "panel3";
				this.panel3.Size = new System.Drawing.Size(506, 64);
				this.panel3.TabIndex = 6;
				// 
				// bSaveCurrent
				// 
				this.bSaveCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bSaveCurrent.Location = new System.Drawing.Point(416, 8);
				this.bSaveCurrent.Name = "bSaveCurrent";
				this.bSaveCurrent.Size = new System.Drawing.Size(80, 23);
				this.bSaveCurrent.TabIndex = 1;
				this.bSaveCurrent.Text = "Записать";
				this.bSaveCurrent.Click += new System.EventHandler(this.bSaveCurrent_Click);
				// 
				// bReadCurrent
				// 
				this.bReadCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bReadCurrent.Location = new System.Drawing.Point(312, 8);
				this.bReadCurrent.Name = "bReadCurrent";
				this.bReadCurrent.Size = new System.Drawing.Size(96, 24);
				this.bReadCurrent.TabIndex = 2;
				this.bReadCurrent.Text = "Прочитать все";
				this.bReadCurrent.Click += new System.EventHandler(this.bReadCurrent_Click);
				// 
				// bResetCurrent
				// 
				this.bResetCurrent.Location = new System.Drawing.Point(8, 8);
				this.bResetCurrent.Name = "bResetCurrent";
				this.bResetCurrent.Size = new System.Drawing.Size(112, 23);
				this.bResetCurrent.TabIndex = 3;
				this.bResetCurrent.Text = "Сброс показаний";
				this.bResetCurrent.Click += new System.EventHandler(this.bResetCurrent_Click);
				// 
				// chTestLine
				// 
				this.chTestLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.chTestLine.Location = new System.Drawing.Point(312, 40);
				this.chTestLine.Name = "chTestLine";
				this.chTestLine.Size = new System.Drawing.Size(120, 20);
				this.chTestLine.TabIndex = 4;
				this.chTestLine.Text = "Тест линий связи";
				this.chTestLine.CheckedChanged += new System.EventHandler(this.chTestLine_CheckedChanged);
				// 
				// tbWADD
				// 
				this.tbWADD.Controls.Add(this.chWrAllSet);
				this.tbWADD.Controls.Add(this.dataGrid1);
				this.tbWADD.Controls.Add(this.panel8);
				this.tbWADD.Location = new System.Drawing.Point(4, 23);
				this.tbWADD.Name = "tbWADD";
				this.tbWADD.Size = new System.Drawing.Size(506, 288);
				this.tbWADD.TabIndex = 4;
				this.tbWADD.Text = "Показания счётчика в момент подкл. к квартирному мод.";
				// 
				// chWrAllSet
				// 
				this.chWrAllSet.BackColor = System.Drawing.SystemColors.Control;
				this.chWrAllSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				this.chWrAllSet.ForeColor = System.Drawing.SystemColors.ControlText;
				this.chWrAllSet.Location = new System.Drawing.Point(443, 4);
				this.chWrAllSet.Name = "chWrAllSet";
				this.chWrAllSet.Size = new System.Drawing.Size(16, 16);
				this.chWrAllSet.TabIndex = 6;
				this.chWrAllSet.UseVisualStyleBackColor = false;
				this.chWrAllSet.CheckedChanged += new System.EventHandler(this.chWrAllSet_CheckedChanged);
				// 
				// dataGrid1
				// 
				this.dataGrid1.CaptionVisible = false;
				this.dataGrid1.DataMember = "";
				this.dataGrid1.DataSource = this.dsWAdd.CurrParam;
				this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Left;
				this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGrid1.Location = new System.Drawing.Point(0, 0);
				this.dataGrid1.Name = "dataGrid1";
				this.dataGrid1.Size = new System.Drawing.Size(520, 224);
				this.dataGrid1.TabIndex = 3;
				this.dataGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle4});
				this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
				// 
				// dsWAdd
				// 
				this.dsWAdd.DataSetName = "dsWAdd";
				this.dsWAdd.Locale = new System.Globalization.CultureInfo("en-US");
				this.dsWAdd.Namespace = "http://tempuri.org/dsCurr.xsd";
				this.dsWAdd.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
				// 
				// dataGridTableStyle4
				// 
				this.dataGridTableStyle4.DataGrid = this.dataGrid1;
				this.dataGridTableStyle4.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn5,
            this.dataGridTextBoxColumn6,
            this.dataGridTextBoxColumn7,
            this.dataGridBoolColumn1});
				this.dataGridTableStyle4.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGridTableStyle4.MappingName = "CurrParam";
				// 
				// dataGridTextBoxColumn5
				// 
				this.dataGridTextBoxColumn5.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridTextBoxColumn5.Format = "";
				this.dataGridTextBoxColumn5.FormatInfo = null;
				this.dataGridTextBoxColumn5.HeaderText = "Параметр";
				this.dataGridTextBoxColumn5.MappingName = "DisplayName";
				this.dataGridTextBoxColumn5.NullText = "";
				this.dataGridTextBoxColumn5.Width = 160;
				// 
				// dataGridTextBoxColumn6
				// 
				this.dataGridTextBoxColumn6.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridTextBoxColumn6.Format = "";
				this.dataGridTextBoxColumn6.FormatInfo = null;
				this.dataGridTextBoxColumn6.HeaderText = "Значение";
				this.dataGridTextBoxColumn6.MappingName = "Value";
				this.dataGridTextBoxColumn6.NullText = "";
				this.dataGridTextBoxColumn6.Width = 80;
				// 
				// dataGridTextBoxColumn7
				// 
				this.dataGridTextBoxColumn7.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridTextBoxColumn7.Format = "";
				this.dataGridTextBoxColumn7.FormatInfo = null;
				this.dataGridTextBoxColumn7.HeaderText = "Статус";
				this.dataGridTextBoxColumn7.MappingName = "CommentEr";
				this.dataGridTextBoxColumn7.NullText = "";
				this.dataGridTextBoxColumn7.Width = 95;
				// 
				// dataGridBoolColumn1
				// 
				this.dataGridBoolColumn1.AllowNull = false;
				this.dataGridBoolColumn1.HeaderText = "Записывать";
				this.dataGridBoolColumn1.MappingName = "fWrite";
				this.dataGridBoolColumn1.NullText = "";
				this.dataGridBoolColumn1.NullValue = "False";
				this.dataGridBoolColumn1.Width = 90;
				// 
				// panel8
				// 
				this.panel8.Controls.Add(this.btReadAdd);
				this.panel8.Controls.Add(this.bWriteAdd);
				this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel8.Location = new System.Drawing.Point(0, 224);
				this.panel8.Name = "panel8";
				this.panel8.Size = new System.Drawing.Size(506, 64);
				this.panel8.TabIndex = 2;
				// 
				// btReadAdd
				// 
				this.btReadAdd.Location = new System.Drawing.Point(344, 8);
				this.btReadAdd.Name = "btReadAdd";
				this.btReadAdd.Size = new System.Drawing.Size(75, 23);
				this.btReadAdd.TabIndex = 1;
				this.btReadAdd.Text = "Прочитать";
				this.btReadAdd.Click += new System.EventHandler(this.btReadAdd_Click);
				// 
				// bWriteAdd
				// 
				this.bWriteAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bWriteAdd.Location = new System.Drawing.Point(424, 8);
				this.bWriteAdd.Name = "bWriteAdd";
				this.bWriteAdd.Size = new System.Drawing.Size(75, 23);
				this.bWriteAdd.TabIndex = 0;
				this.bWriteAdd.Text = "Установить";
				this.bWriteAdd.Click += new System.EventHandler(this.bWriteAdd_Click);
				// 
				// tpDiagnostic
				// 
				this.tpDiagnostic.Controls.Add(this.panel7);
				this.tpDiagnostic.Controls.Add(this.panel6);
				this.tpDiagnostic.ImageIndex = 0;
				this.tpDiagnostic.Location = new System.Drawing.Point(4, 23);
				this.tpDiagnostic.Name = "tpDiagnostic";
				this.tpDiagnostic.Size = new System.Drawing.Size(506, 288);
				this.tpDiagnostic.TabIndex = 3;
				this.tpDiagnostic.Text = "Прогон";
				// 
				// panel7
				// 
				this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panel7.Location = new System.Drawing.Point(0, 0);
				this.panel7.Name = "panel7";
				this.panel7.Size = new System.Drawing.Size(506, 208);
				this.panel7.TabIndex = 1;
				// 
				// panel6
				// 
				this.panel6.Controls.Add(this.button1);
				this.panel6.Controls.Add(this.dt_DiagsPause);
				this.panel6.Controls.Add(this.label3);
				this.panel6.Controls.Add(this.buttonStartDiagnostics);
				this.panel6.Controls.Add(this.dt_TimeDiags);
				this.panel6.Controls.Add(this.tb_CountDiags);
				this.panel6.Controls.Add(this.rb_DiagsTheTime);
				this.panel6.Controls.Add(this.rb_DiagsTheCount);
				this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel6.Location = new System.Drawing.Point(0, 208);
				this.panel6.Name = "panel6";
				this.panel6.Size = new System.Drawing.Size(506, 80);
				this.panel6.TabIndex = 0;
				// 
				// button1
				// 
				this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.button1.Location = new System.Drawing.Point(424, 8);
				this.button1.Name = "button1";
				this.button1.Size = new System.Drawing.Size(72, 23);
				this.button1.TabIndex = 8;
				this.button1.Text = "Печать";
				this.button1.Visible = false;
				this.button1.Click += new System.EventHandler(this.button1_Click);
				// 
				// dt_DiagsPause
				// 
				this.dt_DiagsPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.dt_DiagsPause.Format = System.Windows.Forms.DateTimePickerFormat.Time;
				this.dt_DiagsPause.Location = new System.Drawing.Point(424, 56);
				this.dt_DiagsPause.Name = "dt_DiagsPause";
				this.dt_DiagsPause.ShowUpDown = true;
				this.dt_DiagsPause.Size = new System.Drawing.Size(72, 20);
				this.dt_DiagsPause.TabIndex = 7;
				this.dt_DiagsPause.ValueChanged += new System.EventHandler(this.dt_DiagsPause_ValueChanged);
				// 
				// label3
				// 
				this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.label3.Location = new System.Drawing.Point(280, 56);
				this.label3.Name = "label3";
				this.label3.Size = new System.Drawing.Size(144, 16);
				this.label3.TabIndex = 6;
				this.label3.Text = "Пауза между прогонами :";
				// 
				// buttonStartDiagnostics
				// 
				this.buttonStartDiagnostics.Location = new System.Drawing.Point(280, 8);
				this.buttonStartDiagnostics.Name = "buttonStartDiagnostics";
				this.buttonStartDiagnostics.Size = new System.Drawing.Size(80, 24);
				this.buttonStartDiagnostics.TabIndex = 4;
				this.buttonStartDiagnostics.Text = "Старт";
				this.buttonStartDiagnostics.Click += new System.EventHandler(this.buttonStartDiagnostics_Click);
				// 
				// dt_TimeDiags
				// 
				this.dt_TimeDiags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.dt_TimeDiags.Enabled = false;
				this.dt_TimeDiags.Format = System.Windows.Forms.DateTimePickerFormat.Time;
				this.dt_TimeDiags.Location = new System.Drawing.Point(168, 48);
				this.dt_TimeDiags.Name = "dt_TimeDiags";
				this.dt_TimeDiags.ShowUpDown = true;
				this.dt_TimeDiags.Size = new System.Drawing.Size(80, 20);
				this.dt_TimeDiags.TabIndex = 3;
				// 
				// tb_CountDiags
				// 
				this.tb_CountDiags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.tb_CountDiags.Location = new System.Drawing.Point(168, 8);
				this.tb_CountDiags.Name = "tb_CountDiags";
				this.tb_CountDiags.Size = new System.Drawing.Size(80, 20);
				this.tb_CountDiags.TabIndex = 2;
				this.tb_CountDiags.Text = "5";
				// 
				// rb_DiagsTheTime
				// 
				this.rb_DiagsTheTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.rb_DiagsTheTime.Location = new System.Drawing.Point(64, 40);
				this.rb_DiagsTheTime.Name = "rb_DiagsTheTime";
				this.rb_DiagsTheTime.Size = new System.Drawing.Size(104, 32);
				this.rb_DiagsTheTime.TabIndex = 1;
				this.rb_DiagsTheTime.Text = "Длительность прогона";
				this.toolTip1.SetToolTip(this.rb_DiagsTheTime, "Продолжительность прогона c учётом пауз");
				this.rb_DiagsTheTime.CheckedChanged += new System.EventHandler(this.rb_DiagsTheCount_CheckedChanged);
				// 
				// rb_DiagsTheCount
				// 
				this.rb_DiagsTheCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.rb_DiagsTheCount.Checked = true;
				this.rb_DiagsTheCount.Location = new System.Drawing.Point(64, 8);
				this.rb_DiagsTheCount.Name = "rb_DiagsTheCount";
				this.rb_DiagsTheCount.Size = new System.Drawing.Size(104, 24);
				this.rb_DiagsTheCount.TabIndex = 0;
				this.rb_DiagsTheCount.TabStop = true;
				this.rb_DiagsTheCount.Text = "Число раз";
				this.rb_DiagsTheCount.CheckedChanged += new System.EventHandler(this.rb_DiagsTheCount_CheckedChanged);
				// 
				// tbSysProperty
				// 
				this.tbSysProperty.Controls.Add(this.panelSYS);
				this.tbSysProperty.Controls.Add(this.panel4);
				this.tbSysProperty.ImageIndex = 1;
				this.tbSysProperty.Location = new System.Drawing.Point(4, 23);
				this.tbSysProperty.Name = "tbSysProperty";
				this.tbSysProperty.Size = new System.Drawing.Size(506, 288);
				this.tbSysProperty.TabIndex = 2;
				this.tbSysProperty.Text = "Параметры";
				this.tbSysProperty.Click += new System.EventHandler(this.tbSysProperty_Click);
				// 
				// panelSYS
				// 
				this.panelSYS.Controls.Add(this.chWrAllSys);
				this.panelSYS.Controls.Add(this.dGSystem);
				this.panelSYS.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panelSYS.Location = new System.Drawing.Point(0, 0);
				this.panelSYS.Name = "panelSYS";
				this.panelSYS.Size = new System.Drawing.Size(506, 224);
				this.panelSYS.TabIndex = 10;
				// 
				// chWrAllSys
				// 
				this.chWrAllSys.Location = new System.Drawing.Point(478, 4);
				this.chWrAllSys.Name = "chWrAllSys";
				this.chWrAllSys.Size = new System.Drawing.Size(11, 15);
				this.chWrAllSys.TabIndex = 12;
				this.chWrAllSys.Visible = false;
				this.chWrAllSys.CheckedChanged += new System.EventHandler(this.chWrAllSys_CheckedChanged);
				// 
				// dGSystem
				// 
				this.dGSystem.AllowSorting = false;
				this.dGSystem.CaptionVisible = false;
				this.dGSystem.DataMember = "";
				this.dGSystem.Dock = System.Windows.Forms.DockStyle.Fill;
				this.dGSystem.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dGSystem.Location = new System.Drawing.Point(0, 0);
				this.dGSystem.Name = "dGSystem";
				this.dGSystem.Size = new System.Drawing.Size(506, 224);
				this.dGSystem.TabIndex = 11;
				this.dGSystem.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle3});
				this.dGSystem.CurrentCellChanged += new System.EventHandler(this.dGSystem_CurrentCellChanged);
				// 
				// dataGridTableStyle3
				// 
				this.dataGridTableStyle3.DataGrid = this.dGSystem;
				this.dataGridTableStyle3.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3,
            this.dataGridBoolColumn2});
				this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGridTableStyle3.MappingName = "CurrParam";
				// 
				// dataGridTextBoxColumn1
				// 
				this.dataGridTextBoxColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridTextBoxColumn1.Format = "";
				this.dataGridTextBoxColumn1.FormatInfo = null;
				this.dataGridTextBoxColumn1.HeaderText = "Параметр";
				this.dataGridTextBoxColumn1.MappingName = "DisplayName";
				this.dataGridTextBoxColumn1.Width = 130;
				// 
				// dataGridTextBoxColumn2
				// 
				this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridTextBoxColumn2.Format = "";
				this.dataGridTextBoxColumn2.FormatInfo = null;
				this.dataGridTextBoxColumn2.HeaderText = "Значение";
				this.dataGridTextBoxColumn2.MappingName = "Value";
				this.dataGridTextBoxColumn2.Width = 140;
				// 
				// dataGridTextBoxColumn3
				// 
				this.dataGridTextBoxColumn3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridTextBoxColumn3.Format = "";
				this.dataGridTextBoxColumn3.FormatInfo = null;
				this.dataGridTextBoxColumn3.HeaderText = "Статус";
				this.dataGridTextBoxColumn3.MappingName = "CommentEr";
				this.dataGridTextBoxColumn3.Width = 90;
				// 
				// dataGridBoolColumn2
				// 
				this.dataGridBoolColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.dataGridBoolColumn2.AllowNull = false;
				this.dataGridBoolColumn2.HeaderText = "Записывать .";
				this.dataGridBoolColumn2.MappingName = "fWrite";
				this.dataGridBoolColumn2.NullText = "";
				this.dataGridBoolColumn2.NullValue = "False";
				this.dataGridBoolColumn2.Width = 95;
				// 
				// panel4
				// 
				this.panel4.Controls.Add(this.button2);
				this.panel4.Controls.Add(this.bWrAllSys);
				this.panel4.Controls.Add(this.bTestAll);
				this.panel4.Controls.Add(this.breadAllSys);
				this.panel4.Controls.Add(this.bDefaultSys);
				this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel4.Location = new System.Drawing.Point(0, 224);
				this.panel4.Name = "panel4";
				this.panel4.Size = new System.Drawing.Size(506, 64);
				this.panel4.TabIndex = 9;
				// 
				// button2
				// 
				this.button2.Location = new System.Drawing.Point(216, 8);
				this.button2.Name = "button2";
				this.button2.Size = new System.Drawing.Size(75, 23);
				this.button2.TabIndex = 10;
				this.button2.Text = "Цикл";
				this.button2.Click += new System.EventHandler(this.button2_Click);
				// 
				// bWrAllSys
				// 
				this.bWrAllSys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bWrAllSys.Location = new System.Drawing.Point(416, 8);
				this.bWrAllSys.Name = "bWrAllSys";
				this.bWrAllSys.Size = new System.Drawing.Size(80, 23);
				this.bWrAllSys.TabIndex = 9;
				this.bWrAllSys.Text = "Записать";
				this.bWrAllSys.Click += new System.EventHandler(this.bWrAllSys_Click);
				// 
				// bTestAll
				// 
				this.bTestAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bTestAll.Enabled = false;
				this.bTestAll.Location = new System.Drawing.Point(312, 40);
				this.bTestAll.Name = "bTestAll";
				this.bTestAll.Size = new System.Drawing.Size(96, 23);
				this.bTestAll.TabIndex = 8;
				this.bTestAll.Text = "Диагностика";
				this.toolTip1.SetToolTip(this.bTestAll, "Тест прибора");
				this.bTestAll.Click += new System.EventHandler(this.bTestAll_Click);
				// 
				// breadAllSys
				// 
				this.breadAllSys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.breadAllSys.Location = new System.Drawing.Point(312, 8);
				this.breadAllSys.Name = "breadAllSys";
				this.breadAllSys.Size = new System.Drawing.Size(96, 24);
				this.breadAllSys.TabIndex = 7;
				this.breadAllSys.Text = "Прочитать все";
				this.breadAllSys.Click += new System.EventHandler(this.breadAllSys_Click);
				// 
				// bDefaultSys
				// 
				this.bDefaultSys.Location = new System.Drawing.Point(8, 8);
				this.bDefaultSys.Name = "bDefaultSys";
				this.bDefaultSys.Size = new System.Drawing.Size(112, 23);
				this.bDefaultSys.TabIndex = 6;
				this.bDefaultSys.Text = "Сброс прибора";
				this.toolTip1.SetToolTip(this.bDefaultSys, "Сбросить показания прибора, установить текущее время и т.д.");
				this.bDefaultSys.Click += new System.EventHandler(this.bDefaultSys_Click);
				// 
				// imageList1
				// 
				this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
				this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
				this.imageList1.Images.SetKeyName(0, "");
				this.imageList1.Images.SetKeyName(1, "");
				this.imageList1.Images.SetKeyName(2, "");
				// 
				// panel2
				// 
				this.panel2.Controls.Add(this.tbModelDevice);
				this.panel2.Controls.Add(this.label1);
				this.panel2.Controls.Add(this.bGetDev);
				this.panel2.Controls.Add(this.tbNetAdr);
				this.panel2.Controls.Add(this.label2);
				this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
				this.panel2.Location = new System.Drawing.Point(3, 16);
				this.panel2.Name = "panel2";
				this.panel2.Size = new System.Drawing.Size(514, 40);
				this.panel2.TabIndex = 6;
				// 
				// tbModelDevice
				// 
				this.tbModelDevice.Location = new System.Drawing.Point(51, 8);
				this.tbModelDevice.Name = "tbModelDevice";
				this.tbModelDevice.Size = new System.Drawing.Size(159, 20);
				this.tbModelDevice.TabIndex = 1;
				this.tbModelDevice.Text = "tB";
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(5, 10);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(48, 16);
				this.label1.TabIndex = 0;
				this.label1.Text = "Модель";
				// 
				// bGetDev
				// 
				this.bGetDev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bGetDev.Location = new System.Drawing.Point(424, 8);
				this.bGetDev.Name = "bGetDev";
				this.bGetDev.Size = new System.Drawing.Size(80, 22);
				this.bGetDev.TabIndex = 4;
				this.bGetDev.Text = "Определить";
				this.bGetDev.Click += new System.EventHandler(this.bGetDev_Click);
				// 
				// tbNetAdr
				// 
				this.tbNetAdr.Location = new System.Drawing.Point(304, 8);
				this.tbNetAdr.Name = "tbNetAdr";
				this.tbNetAdr.Size = new System.Drawing.Size(100, 20);
				this.tbNetAdr.TabIndex = 3;
				this.tbNetAdr.Text = "textBox1";
				this.tbNetAdr.TextChanged += new System.EventHandler(this.tbNetAdr_TextChanged);
				// 
				// label2
				// 
				this.label2.Location = new System.Drawing.Point(216, 10);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(88, 16);
				this.label2.TabIndex = 2;
				this.label2.Text = "Сетевой адрес";
				// 
				// cbModel
				// 
				this.cbModel.Location = new System.Drawing.Point(96, 24);
				this.cbModel.Name = "cbModel";
				this.cbModel.Size = new System.Drawing.Size(104, 21);
				this.cbModel.TabIndex = 4;
				this.cbModel.Text = "comboBox1";
				// 
				// gBManyDevice
				// 
				this.gBManyDevice.Controls.Add(this.tabControl1);
				this.gBManyDevice.Dock = System.Windows.Forms.DockStyle.Fill;
				this.gBManyDevice.Enabled = false;
				this.gBManyDevice.Location = new System.Drawing.Point(520, 168);
				this.gBManyDevice.Name = "gBManyDevice";
				this.gBManyDevice.Size = new System.Drawing.Size(424, 374);
				this.gBManyDevice.TabIndex = 4;
				this.gBManyDevice.TabStop = false;
				this.gBManyDevice.Text = "Группа приборов";
				// 
				// tabControl1
				// 
				this.tabControl1.Controls.Add(this.tabPageAll);
				this.tabControl1.Controls.Add(this.tabPageExcelFile);
				this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
				this.tabControl1.Location = new System.Drawing.Point(3, 16);
				this.tabControl1.Name = "tabControl1";
				this.tabControl1.SelectedIndex = 0;
				this.tabControl1.Size = new System.Drawing.Size(418, 355);
				this.tabControl1.TabIndex = 8;
				// 
				// tabPageAll
				// 
				this.tabPageAll.Controls.Add(this.dGRoup);
				this.tabPageAll.Controls.Add(this.panel1);
				this.tabPageAll.Location = new System.Drawing.Point(4, 22);
				this.tabPageAll.Name = "tabPageAll";
				this.tabPageAll.Size = new System.Drawing.Size(410, 329);
				this.tabPageAll.TabIndex = 0;
				this.tabPageAll.Text = "Общее";
				// 
				// dGRoup
				// 
				this.dGRoup.CaptionVisible = false;
				this.dGRoup.DataMember = "";
				this.dGRoup.DataSource = this.dsPulList.Regestrator;
				this.dGRoup.Dock = System.Windows.Forms.DockStyle.Fill;
				this.dGRoup.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dGRoup.Location = new System.Drawing.Point(0, 0);
				this.dGRoup.Name = "dGRoup";
				this.dGRoup.Size = new System.Drawing.Size(410, 253);
				this.dGRoup.TabIndex = 7;
				this.dGRoup.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle2});
				this.dGRoup.CurrentCellChanged += new System.EventHandler(this.dGRoup_CurrentCellChanged);
				this.dGRoup.Navigate += new System.Windows.Forms.NavigateEventHandler(this.dGRoup_Navigate);
				this.dGRoup.VisibleChanged += new System.EventHandler(this.dGRoup_VisibleChanged);
				this.dGRoup.Click += new System.EventHandler(this.dGRoup_Click);
				this.dGRoup.Paint += new System.Windows.Forms.PaintEventHandler(this.dGRoup_Paint);
				this.dGRoup.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.dGRoup_ChangeUICues);
				// 
				// dsPulList
				// 
				this.dsPulList.DataSetName = "RegList";
				this.dsPulList.Locale = new System.Globalization.CultureInfo("ru-RU");
				this.dsPulList.Namespace = "http://tempuri.org/XMLSchema.xsd";
				this.dsPulList.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
				this.dsPulList.MergeFailed += new System.Data.MergeFailedEventHandler(this.dsPulList_MergeFailed);
				// 
				// dataGridTableStyle2
				// 
				this.dataGridTableStyle2.DataGrid = this.dGRoup;
				this.dataGridTableStyle2.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.cn,
            this.CAdress,
            this.CType,
            this.CComment});
				this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGridTableStyle2.MappingName = "Regestrator";
				// 
				// cn
				// 
				this.cn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.cn.Format = "";
				this.cn.FormatInfo = null;
				this.cn.HeaderText = "n/n";
				this.cn.MappingName = "nn";
				this.cn.ReadOnly = true;
				this.cn.Width = 40;
				// 
				// CAdress
				// 
				this.CAdress.Format = "";
				this.CAdress.FormatInfo = null;
				this.CAdress.HeaderText = "  Адрес";
				this.CAdress.MappingName = "Adress";
				this.CAdress.Width = 75;
				// 
				// CType
				// 
				this.CType.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CType.Format = "";
				this.CType.FormatInfo = null;
				this.CType.HeaderText = "Тип";
				this.CType.MappingName = "TypName";
				this.CType.ReadOnly = true;
				this.CType.Width = 110;
				// 
				// CComment
				// 
				this.CComment.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
				this.CComment.Format = "";
				this.CComment.FormatInfo = null;
				this.CComment.HeaderText = "    Комментарий";
				this.CComment.MappingName = "Comment";
				this.CComment.ReadOnly = true;
				this.CComment.Width = 120;
				// 
				// panel1
				// 
				this.panel1.Controls.Add(this.bStop);
				this.panel1.Controls.Add(this.but_ClearGroup);
				this.panel1.Controls.Add(this.groupBox3);
				this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel1.Location = new System.Drawing.Point(0, 253);
				this.panel1.Name = "panel1";
				this.panel1.Size = new System.Drawing.Size(410, 76);
				this.panel1.TabIndex = 6;
				// 
				// bStop
				// 
				this.bStop.Location = new System.Drawing.Point(280, 8);
				this.bStop.Name = "bStop";
				this.bStop.Size = new System.Drawing.Size(72, 24);
				this.bStop.TabIndex = 5;
				this.bStop.Text = "Стоп";
				this.toolTip1.SetToolTip(this.bStop, "Остановить текущую операцию");
				this.bStop.Click += new System.EventHandler(this.bStop_Click);
				// 
				// but_ClearGroup
				// 
				this.but_ClearGroup.Location = new System.Drawing.Point(280, 40);
				this.but_ClearGroup.Name = "but_ClearGroup";
				this.but_ClearGroup.Size = new System.Drawing.Size(72, 23);
				this.but_ClearGroup.TabIndex = 5;
				this.but_ClearGroup.Text = "Очистить";
				this.but_ClearGroup.Click += new System.EventHandler(this.but_ClearGroup_Click);
				// 
				// groupBox3
				// 
				this.groupBox3.Controls.Add(this.bFindDev);
				this.groupBox3.Controls.Add(this.tBFinishFind);
				this.groupBox3.Controls.Add(this.tBStartFind);
				this.groupBox3.Controls.Add(this.label7);
				this.groupBox3.Controls.Add(this.label6);
				this.groupBox3.Location = new System.Drawing.Point(0, 0);
				this.groupBox3.Name = "groupBox3";
				this.groupBox3.Size = new System.Drawing.Size(248, 72);
				this.groupBox3.TabIndex = 1;
				this.groupBox3.TabStop = false;
				this.groupBox3.Text = "Поиск приборов";
				// 
				// bFindDev
				// 
				this.bFindDev.Location = new System.Drawing.Point(168, 16);
				this.bFindDev.Name = "bFindDev";
				this.bFindDev.Size = new System.Drawing.Size(64, 23);
				this.bFindDev.TabIndex = 4;
				this.bFindDev.Text = "Поиск";
				this.toolTip1.SetToolTip(this.bFindDev, "Поиск приборов с адресами в указанном диапазоне");
				this.bFindDev.Click += new System.EventHandler(this.bFindDev_Click);
				// 
				// tBFinishFind
				// 
				this.tBFinishFind.Location = new System.Drawing.Point(88, 40);
				this.tBFinishFind.Name = "tBFinishFind";
				this.tBFinishFind.Size = new System.Drawing.Size(64, 20);
				this.tBFinishFind.TabIndex = 3;
				this.tBFinishFind.Text = "100";
				// 
				// tBStartFind
				// 
				this.tBStartFind.Location = new System.Drawing.Point(88, 16);
				this.tBStartFind.Name = "tBStartFind";
				this.tBStartFind.Size = new System.Drawing.Size(64, 20);
				this.tBStartFind.TabIndex = 2;
				this.tBStartFind.Text = "0";
				// 
				// label7
				// 
				this.label7.Location = new System.Drawing.Point(8, 40);
				this.label7.Name = "label7";
				this.label7.Size = new System.Drawing.Size(72, 23);
				this.label7.TabIndex = 1;
				this.label7.Text = "Конеч. ном.";
				// 
				// label6
				// 
				this.label6.Location = new System.Drawing.Point(16, 16);
				this.label6.Name = "label6";
				this.label6.Size = new System.Drawing.Size(64, 16);
				this.label6.TabIndex = 0;
				this.label6.Text = "Нач. ном.";
				// 
				// tabPageExcelFile
				// 
				this.tabPageExcelFile.Controls.Add(this.dataGridExcel);
				this.tabPageExcelFile.Controls.Add(this.panel9);
				this.tabPageExcelFile.Location = new System.Drawing.Point(4, 22);
				this.tabPageExcelFile.Name = "tabPageExcelFile";
				this.tabPageExcelFile.Size = new System.Drawing.Size(410, 329);
				this.tabPageExcelFile.TabIndex = 1;
				this.tabPageExcelFile.Text = "Из файла";
				// 
				// dataGridExcel
				// 
				this.dataGridExcel.CaptionVisible = false;
				this.dataGridExcel.DataMember = "";
				this.dataGridExcel.DataSource = this.xsdImportExcel.eImportExcel;
				this.dataGridExcel.Dock = System.Windows.Forms.DockStyle.Fill;
				this.dataGridExcel.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGridExcel.Location = new System.Drawing.Point(0, 0);
				this.dataGridExcel.Name = "dataGridExcel";
				this.dataGridExcel.Size = new System.Drawing.Size(410, 271);
				this.dataGridExcel.TabIndex = 1;
				this.dataGridExcel.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle5});
				this.dataGridExcel.Navigate += new System.Windows.Forms.NavigateEventHandler(this.dataGridExcel_Navigate);
				// 
				// dataGridTableStyle5
				// 
				this.dataGridTableStyle5.DataGrid = this.dataGridExcel;
				this.dataGridTableStyle5.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn4,
            this.dataGridTextBoxColumn8,
            this.dataGridTextBoxColumn9,
            this.dataGridTextBoxColumn10,
            this.dataGridTextBoxColumn11,
            this.dataGridTextBoxColumn12,
            this.dataGridTextBoxColumn13});
				this.dataGridTableStyle5.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this.dataGridTableStyle5.MappingName = "eImportExcel";
				// 
				// dataGridTextBoxColumn4
				// 
				this.dataGridTextBoxColumn4.Format = "";
				this.dataGridTextBoxColumn4.FormatInfo = null;
				this.dataGridTextBoxColumn4.HeaderText = "Квартира";
				this.dataGridTextBoxColumn4.MappingName = "Flat";
				this.dataGridTextBoxColumn4.Width = 75;
				// 
				// dataGridTextBoxColumn8
				// 
				this.dataGridTextBoxColumn8.Format = "";
				this.dataGridTextBoxColumn8.FormatInfo = null;
				this.dataGridTextBoxColumn8.HeaderText = "Этажник";
				this.dataGridTextBoxColumn8.MappingName = "Floor";
				this.dataGridTextBoxColumn8.Width = 75;
				// 
				// dataGridTextBoxColumn9
				// 
				this.dataGridTextBoxColumn9.Format = "";
				this.dataGridTextBoxColumn9.FormatInfo = null;
				this.dataGridTextBoxColumn9.HeaderText = "Квартирник";
				this.dataGridTextBoxColumn9.MappingName = "FlatNumber";
				this.dataGridTextBoxColumn9.Width = 75;
				// 
				// dataGridTextBoxColumn10
				// 
				this.dataGridTextBoxColumn10.Format = "";
				this.dataGridTextBoxColumn10.FormatInfo = null;
				this.dataGridTextBoxColumn10.HeaderText = "ГВС";
				this.dataGridTextBoxColumn10.MappingName = "GVSFirst";
				this.dataGridTextBoxColumn10.Width = 75;
				// 
				// dataGridTextBoxColumn11
				// 
				this.dataGridTextBoxColumn11.Format = "";
				this.dataGridTextBoxColumn11.FormatInfo = null;
				this.dataGridTextBoxColumn11.HeaderText = "ХВС";
				this.dataGridTextBoxColumn11.MappingName = "HVSFirst";
				this.dataGridTextBoxColumn11.Width = 75;
				// 
				// dataGridTextBoxColumn12
				// 
				this.dataGridTextBoxColumn12.Format = "";
				this.dataGridTextBoxColumn12.FormatInfo = null;
				this.dataGridTextBoxColumn12.HeaderText = "ГВС";
				this.dataGridTextBoxColumn12.MappingName = "GVSNumber";
				this.dataGridTextBoxColumn12.Width = 75;
				// 
				// dataGridTextBoxColumn13
				// 
				this.dataGridTextBoxColumn13.Format = "";
				this.dataGridTextBoxColumn13.FormatInfo = null;
				this.dataGridTextBoxColumn13.HeaderText = "ХВС";
				this.dataGridTextBoxColumn13.MappingName = "HVSNumber";
				this.dataGridTextBoxColumn13.Width = 75;
				// 
				// panel9
				// 
				this.panel9.Controls.Add(this.buttonSaveData);
				this.panel9.Controls.Add(this.buttonFileName);
				this.panel9.Controls.Add(this.textBoxFileName);
				this.panel9.Controls.Add(this.buttonOpen);
				this.panel9.Dock = System.Windows.Forms.DockStyle.Bottom;
				this.panel9.Location = new System.Drawing.Point(0, 271);
				this.panel9.Name = "panel9";
				this.panel9.Size = new System.Drawing.Size(410, 58);
				this.panel9.TabIndex = 0;
				// 
				// buttonSaveData
				// 
				this.buttonSaveData.Location = new System.Drawing.Point(125, 32);
				this.buttonSaveData.Name = "buttonSaveData";
				this.buttonSaveData.Size = new System.Drawing.Size(128, 23);
				this.buttonSaveData.TabIndex = 3;
				this.buttonSaveData.Text = "Запись данных";
				this.buttonSaveData.Click += new System.EventHandler(this.buttonSaveData_Click);
				// 
				// buttonFileName
				// 
				this.buttonFileName.Location = new System.Drawing.Point(264, 6);
				this.buttonFileName.Name = "buttonFileName";
				this.buttonFileName.Size = new System.Drawing.Size(23, 20);
				this.buttonFileName.TabIndex = 2;
				this.buttonFileName.Text = "...";
				this.buttonFileName.Click += new System.EventHandler(this.buttonFileName_Click);
				// 
				// textBoxFileName
				// 
				this.textBoxFileName.Location = new System.Drawing.Point(6, 6);
				this.textBoxFileName.Name = "textBoxFileName";
				this.textBoxFileName.Size = new System.Drawing.Size(248, 20);
				this.textBoxFileName.TabIndex = 1;
				// 
				// buttonOpen
				// 
				this.buttonOpen.Location = new System.Drawing.Point(297, 6);
				this.buttonOpen.Name = "buttonOpen";
				this.buttonOpen.Size = new System.Drawing.Size(75, 20);
				this.buttonOpen.TabIndex = 0;
				this.buttonOpen.Text = "Загрузить";
				this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
				// 
				// xsdImportExcel
				// 
				this.xsdImportExcel.DataSetName = "XSDImportExcel";
				this.xsdImportExcel.Locale = new System.Globalization.CultureInfo("ru-RU");
				this.xsdImportExcel.Namespace = "http://tempuri.org/XSDImportExcel.xsd";
				this.xsdImportExcel.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
				// 
				// sDlgProtocol
				// 
				this.sDlgProtocol.FileName = "Protocol.xml";
				this.sDlgProtocol.Filter = "Файл протокола|*.xml";
				// 
				// toolTip1
				// 
				this.toolTip1.AutomaticDelay = 700;
				// 
				// splitter1
				// 
				this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
				this.splitter1.Location = new System.Drawing.Point(941, 168);
				this.splitter1.Name = "splitter1";
				this.splitter1.Size = new System.Drawing.Size(3, 374);
				this.splitter1.TabIndex = 5;
				this.splitter1.TabStop = false;
				// 
				// dsSys
				// 
				this.dsSys.DataSetName = "dsCurr";
				this.dsSys.Locale = new System.Globalization.CultureInfo("en-US");
				this.dsSys.Namespace = "http://tempuri.org/dsCurr.xsd";
				this.dsSys.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
				// 
				// fmMain
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(944, 705);
				this.Controls.Add(this.splitter1);
				this.Controls.Add(this.gBManyDevice);
				this.Controls.Add(this.gBPropertyDevice);
				this.Controls.Add(this.slInfo);
				this.Controls.Add(this.gBInfo);
				this.Controls.Add(this.gBRegim);
				this.Name = "fmMain";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "TestPort V3";
				this.Closed += new System.EventHandler(this.fmMain_Closed);
				this.Load += new System.EventHandler(this.fmMain_Load);
				this.gBInfo.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dGInfo)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.dsInfo)).EndInit();
				this.gBRegim.ResumeLayout(false);
				this.groupBox2.ResumeLayout(false);
				this.groupBox2.PerformLayout();
				this.groupBox1.ResumeLayout(false);
				this.gBPropertyDevice.ResumeLayout(false);
				this.panel5.ResumeLayout(false);
				this.tbProperty.ResumeLayout(false);
				this.tPCurrent.ResumeLayout(false);
				this.panelCurr.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dGCurrent)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.dsCurr2)).EndInit();
				this.panel3.ResumeLayout(false);
				this.tbWADD.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.dsWAdd)).EndInit();
				this.panel8.ResumeLayout(false);
				this.tpDiagnostic.ResumeLayout(false);
				this.panel6.ResumeLayout(false);
				this.panel6.PerformLayout();
				this.tbSysProperty.ResumeLayout(false);
				this.panelSYS.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dGSystem)).EndInit();
				this.panel4.ResumeLayout(false);
				this.panel2.ResumeLayout(false);
				this.panel2.PerformLayout();
				this.gBManyDevice.ResumeLayout(false);
				this.tabControl1.ResumeLayout(false);
				this.tabPageAll.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dGRoup)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.dsPulList)).EndInit();
				this.panel1.ResumeLayout(false);
				this.groupBox3.ResumeLayout(false);
				this.groupBox3.PerformLayout();
				this.tabPageExcelFile.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dataGridExcel)).EndInit();
				this.panel9.ResumeLayout(false);
				this.panel9.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.xsdImportExcel)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.dsSys)).EndInit();
				this.ResumeLayout(false);

            }
        }
    }
