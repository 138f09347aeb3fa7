/*
 * Builds and drives the main form's device grids and its repeated diagnostic runs. A search thread
 * probes a range of network addresses and adds each device it finds to the registrator table, and
 * a diagnostic thread runs group checks in a loop until a count or a time limit is reached. Each
 * pass waits on an event, collects the Comment of every registrator row, and at the end writes an
 * HTML report and opens it with explorer. The "write all" checkboxes on the parameter grids and
 * the rows' fWrite flags update each other, guarded by CellChanged and CellChanged2 so a sync in
 * one direction does not rewrite the other. Both threads share NetAdr, DevType, fStop and
 * m_StartDiagnosticsInfo with the form's thread and reach controls through Invoke or BeginInvoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DeviceWork;
using SerialTepl;
using System.IO;
using System.Threading;
using PulsarWork;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace MainForm
{
	/// <summary>
	/// Сводное описание для fmMain.
	/// </summary>
	public partial class fmMain : System.Windows.Forms.Form
	{
		void SetTypeDev(int index)
		{			
			try
			{
				// Turns the row's numeric Typ into its display name; a model not listed gets "Не
				// определена", so a row with any Typ still ends up with a TypeName.
				switch (Convert.ToInt32(dsPulList.Regestrator[index].Typ))
				{
					case ModelDevice.Pulsar6:									
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар-6",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar10:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар-10",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar16:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар-16",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar16RM:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"РадиоПульсар",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar10AN:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар-10Н",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar10M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар-10M",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar16M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар-16M",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar1M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Сч.Воды. Пульсар",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar16M_RM:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"РадиоПульсар-M",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar10NS_M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Регистратор НС",RegistratorCols.TypeName);
						break;
					case ModelDevice.Dozator1:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Дозатор",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar_Pressure:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Контр. перепада",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar24M_RM:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"РадиоПульсар-24М",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar2_M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар2М",RegistratorCols.TypeName);
						break;
					case ModelDevice.PulsarACP10_M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар_АЦП10",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar2M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар2М",RegistratorCols.TypeName);
						break;
					case ModelDevice.Pulsar4M:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар4М",RegistratorCols.TypeName);
						break;
                    case ModelDevice.Pulsar2GSM:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Пульсар2GSM",RegistratorCols.TypeName);
						break;
                    case ModelDevice.Pulsar2M_GPRS:
                        SetRegistratorRowValue(dsPulList.Regestrator[index], "Пульсар2М_GPRS", RegistratorCols.TypeName);
                        break;
                    case ModelDevice.Pulsar16MT2:
                        SetRegistratorRowValue(dsPulList.Regestrator[index], "Пульсар16 2тр.", RegistratorCols.TypeName);
                        break;
                    case ModelDevice.Pulsar_GSM_4AM:
                        SetRegistratorRowValue(dsPulList.Regestrator[index], "Пульсар4GSM_AM", RegistratorCols.TypeName);
                        break;
                    case ModelDevice.Pulsar6M:
                        SetRegistratorRowValue(dsPulList.Regestrator[index], "Пульсар6М", RegistratorCols.TypeName);
                        break;
                    default:
						SetRegistratorRowValue(dsPulList.Regestrator[index],"Не определена",RegistratorCols.TypeName);
						break;
				}
			}
			catch (Exception) 
			{
				// Reached when Typ can't be converted to an integer; the row's type is set to 0
				// and its TypeName is left as it was.
				SetRegistratorRowValue(dsPulList.Regestrator[index],0,RegistratorCols.Type);
			}
		}

		/// <summary>
		/// A row whose address changed while it was current has its type reset to unknown;
		/// the new row and its address are then remembered for the next change.
		/// </summary>
		private void dGRoup_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Rowold of -1 means no row was remembered, so there is nothing to compare.
				if(Rowold >=0)
				{
					// The address saved when the row became current is compared with its address
					// now; an edited address means the stored type no longer describes the device
					// at that address.
					if(dsPulList.Regestrator[Rowold].Adress != Addressold)
					{
						SetRegistratorRowValue(dsPulList.Regestrator[Rowold],"Неопределён",RegistratorCols.TypeName);
						SetRegistratorRowValue(dsPulList.Regestrator[Rowold],0,RegistratorCols.Type);
					}
				}
			}
			catch
			{
			}
			try
			{
				Rowold = dGRoup.CurrentCell.RowNumber;
				Addressold = dsPulList.Regestrator[dGRoup.CurrentCell.RowNumber].Adress;
			}
			catch
			{
				// If there is no current cell or the row index is out of range, the remembered
				// state is cleared so the next change skips the comparison.
				Rowold = -1;
				Addressold = "";
			}
			dtCurr_old = dGRoup.CurrentCell;				
		}

		private void chWrAllCurr_Click(object sender, System.EventArgs e)
		{///////////////Текущие параметры/////////////////
			// While the cell-change handler is syncing this box from the rows, the handler leaves
			// the rows alone.
			if (CellChanged) 
				return;
			if (rBOneDevice.Checked)
			{
				// In single-device mode only the first MaxChanel rows are set, so the table needs
				// at least that many rows; in group mode every row is set.
				for (int row = 0; row < MaxChanel; row++)
					dsCurr2.CurrParam[row].fWrite = chWrAllCurr.Checked;
			}
			else
			{
				for (int row = 0; row < dsCurr2.CurrParam.Count; row++)
					dsCurr2.CurrParam[row].fWrite = chWrAllCurr.Checked;
			}
		}

		private void dGCurrent_Changed(object sender, System.EventArgs e)
		{
				try
				{
					// The checkbox is placed 20 pixels right of the total column width so it sits
					// just past the last column; columns 100, 150 and 80 wide put it at X = 350.
					int Width = 0;
					for(int cnt = 0; cnt < dGCurrent.TableStyles[0].GridColumnStyles.Count; cnt++)
						Width += dGCurrent.TableStyles[0].GridColumnStyles[cnt].Width;
					Point CheckPoint = chWrAllCurr.Location;
					CheckPoint.X = Width+20;
					chWrAllCurr.Location = CheckPoint;
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
		}

		private void dGSystem_Changed(object sender, System.EventArgs e)
		{

			try
			{
				int Width = 0;
				for(int cnt = 0; cnt < dGSystem.TableStyles[0].GridColumnStyles.Count; cnt++)
				{
					Width += dGSystem.TableStyles[0].GridColumnStyles[cnt].Width;
				}

				Point CheckPoint = chWrAllSys.Location;
				CheckPoint.X = Width+20;
				chWrAllSys.Location = CheckPoint;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void dataGrid1_Changed(object sender, System.EventArgs e)
		{
			try
			{
				int Width = 0;
				for(int cnt = 0; cnt < dataGrid1.TableStyles[0].GridColumnStyles.Count; cnt++)
				{
					Width += dataGrid1.TableStyles[0].GridColumnStyles[cnt].Width;
				}

				Point CheckPoint = chWrAllSet.Location;
				CheckPoint.X = Width+20;
				chWrAllSet.Location = CheckPoint;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}


		}

		private void chWrAllSys_CheckedChanged(object sender, System.EventArgs e)
		{/////////////////Системные параметры///////////////
			
			// CellChanged is set by dGSystem_CurrentCellChanged while it syncs the box, so the
			// sync is not pushed back into every row.
			if (CellChanged) 
				return;
			for(int row = 0; row < dsSys.CurrParam.Count; row++)
				dsSys.CurrParam[row].fWrite = chWrAllSys.Checked;				
		}

		void GetColorWrAllSets()
		{
			try
			{
				bool fChecked = false;
				bool IsEqual = true;

				// An empty table leaves fChecked false and IsEqual true, so the box ends up
				// unchecked.
				if (dsWAdd.CurrParam.Count > 0) 
					fChecked = dsWAdd.CurrParam[0].fWrite;

				for (int row = 0; row < dsWAdd.CurrParam.Count; row++)
				{
					IsEqual = IsEqual && dsWAdd.CurrParam[row].fWrite == fChecked;
				}

				// When all rows agree, the state is first cleared from Indeterminate and Checked
				// then copies the common value; rows that differ show the box as Indeterminate.
				if (IsEqual)
				{
					chWrAllSet.CheckState = CheckState.Unchecked;
					chWrAllSet.Checked = fChecked; 
				}
				else
				{
					chWrAllSet.CheckState = CheckState.Indeterminate;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
            
		}
		
		void GetColorWrAllCurr()
		{
			try
			{
				bool fChecked = false;
				bool IsEqual = true;

				if (dsCurr2.CurrParam.Count > 0) 
					fChecked = dsCurr2.CurrParam[0].fWrite;

				for (int row = 0; row < dsCurr2.CurrParam.Count; row++)
				{
					IsEqual = IsEqual && dsCurr2.CurrParam[row].fWrite == fChecked;
				}

				if (IsEqual)
				{
					chWrAllCurr.CheckState = CheckState.Unchecked;

					chWrAllCurr.Checked = fChecked; 
				}
				else
				{
					chWrAllCurr.CheckState = CheckState.Indeterminate;

				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}
		
		void GetColorWrAllSys()
		{
			try
			{
				bool fChecked = false;
				bool IsEqual = true;

				if (dsSys.CurrParam.Count > 0) 
					fChecked = dsSys.CurrParam[0].fWrite;

				for (int row = 0; row < dsSys.CurrParam.Count; row++)
				{
					IsEqual = IsEqual && dsSys.CurrParam[row].fWrite == fChecked;
				}

				if (IsEqual)
				{
					chWrAllSys.CheckState = CheckState.Unchecked;
					chWrAllSys.Checked = fChecked;
				}
				else
				{
					chWrAllSys.CheckState = CheckState.Indeterminate;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		private void dGCurrent_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// The flag stays raised only while the box is synced, so its change handler does not
			// write the box value back into the rows.
			CellChanged = true;
			GetColorWrAllCurr();
			CellChanged = false;
		}

		private void dGSystem_CurrentCellChanged(object sender, System.EventArgs e)
		{
			CellChanged = true;
			GetColorWrAllSys();
			CellChanged = false;
		}

		private void dGSystem_Navigate(object sender, System.Windows.Forms.NavigateEventArgs ne)
		{

		}
			
		private delegate void dRunGroup(AsincRlt result);
		void TestDevice(AsincRlt result)
		{
			try
			{
				// Reads the parameter "B" from the device at NetAdr; good quality clears ReadEr
				// and keeps the value in rTest, any other quality sets ReadEr, and an exception
				// leaves both as they were.
				ParametrValue pv = Pul.GetCurrPar(NetAdr,"B","","","");
				if (pv.Qualit == ParameterBase.TQuality.BQGood)
				{
					ReadEr = false;
					rTest = (string)pv.Value;
				}
				else 
					ReadEr = true;
			}
			catch(Exception) //ошибка чтения
			{
			}
		}
		
		private void bTestAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Disables the buttons that start other work and enables Stop while the group
				// check runs; RunDiagnostic calls this handler too, once per pass.
				Thread.Sleep(20);
				ftest = true;
				bStop.Enabled = true;
				bWrAllSys.Enabled = false;
				bResetCurrent.Enabled = false;
				bTestAll.Enabled = false;
				bDefaultSys.Enabled = false;
				ThGroup = null;
				SpeedPort = 19200;
				// The first press wires TestDevice into RunGroup and starts the group operation; a
				// press while RunGroup is already set stops everything instead.
				if(RunGroup == null)
				{
					RunGroup = new dRunGroup(TestDevice);
					OperGroup();
				}
				else
				{
					StopAll();
					StopDiagnostics();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show( ex.Message);
			}
		}

		void FindDevices()
		{
			// Runs on the search thread; if the port can't be opened no address is probed, and the
			// buttons are still re-enabled below.
			if (Pul.ComPort.Connect(rsinf))
			{
				// The first address is probed before the exit test, so at least one address is
				// always tried; BeginAdr 1 and EndAdr 3 probe 1, 2 and 3 and then stop.
				for (int address=BeginAdr;;)
				{
					NetAdr = address.ToString();
					DevType = -1;
					// GetTypeDevice reports through the shared DevType field, which is reset to -1
					// first so a value from the previous address can't carry over.
					GetTypeDevice(); //проверка типа
					
					if (DevType > 0) //если устройство обнаружено добавления его в список
					{
						AsincRlt result=new AsincRlt();
						object[] o=new object[1];
						o[0]=result;
						// Invoke blocks until the row is added on the form's thread, so NetAdr,
						// DevType and DevName still hold this address's values when InsertRegPul
						// reads them.
						this.Invoke(InsrtRowPulList,o);    
					
					}
					address++;
					// Each probed address advances the bar by one on the form's thread, matching the
					// Maximum of EndAdr - BeginAdr + 1 set before the thread starts.
					this.BeginInvoke(new DefaultDelegate(delegate{pBRead.Value += 1;}));
					// fStop is checked after each address, so a stop request ends the search once
					// the current probe has finished.
					if (address > EndAdr || fStop)
						break;
				}
				AddInf("Закончено");
			}
			else
			{
				AddInf("Порт занят");
			}
			// These controls are changed on the form's thread at the end of the search.
			this.Invoke(new DefaultDelegate(delegate
			{
				bFindDev.Enabled = true;
				bStop.Enabled = false;
				panel5.Enabled = true;
			}));
		}

		private void InsertRegPul(AsincRlt result)
		{
			try
			{
				// The row is built from the shared fields the search thread set for the device
				// just found, so this must run before the search moves on to the next address.
				dsPul.RegestratorRow r = dsPulList.Regestrator.NewRegestratorRow();
				r.Adress = NetAdr;
				r.Typ = DevType;
				r.TypName = DevName;
				dsPulList.Regestrator.AddRegestratorRow(r);
			}	
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void bFindDev_Click(object sender, System.EventArgs e)
		{
			//поток поиска
			try
			{ 
				AddInf("Поиск регистраторов");
				pBRead.Value = 0;
				pBRead.Step = 1;

				try
				{
					// A bound that isn't an integer throws into the inner catch and shows the data
					// error; a start above the end shows the interval message and starts no
					// thread.
					BeginAdr = Convert.ToInt32(tBStartFind.Text.Trim());
					EndAdr = Convert.ToInt32(tBFinishFind.Text.Trim());
					if(BeginAdr <= EndAdr)
					{			
						// The bar maximum is the count of addresses in the inclusive range; 5 to
						// 10 gives 6 steps.
						pBRead.Maximum = EndAdr - BeginAdr +1;
						fStop = false;
						ThsGroup = new ThreadStart(FindDevices);
						ThGroup  = new Thread(ThsGroup);
						ThGroup.Priority = ThreadPriority.Lowest;

						// These controls stay disabled until FindDevices re-enables them when the
						// search ends.
						bFindDev.Enabled  = false;
						bStop.Enabled = true;
						panel5.Enabled = false;
						ThGroup.Start();
					}
					else
					{
						AddInf("Не корректный интервал");
					}
				}
				catch
				{
					AddInf("Ошибка! Проверьте корректность данных");
				}

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}


		}

		//////подключение графических стилей Xp//////
		// Устанавливаем графическую тему XP для контейнера
		// и всех его дочерних элементов.
		private void SetXPStyle(Control contr)
		{
			// Выполняем преобразование элемента в объект Button.
			ButtonBase dum_butt = null;

			// Выясняем базовые типы всех дочерних элементов контейнера.
			foreach (Control item in contr.Controls)
			{
				// Является ли текущий элемент объектом Button.
				if (item is ButtonBase)
				{
					dum_butt = (ButtonBase)(item);
					dum_butt.FlatStyle = FlatStyle.System;// Задаем графическую тему XP.
				}
				
				// Выполняем аналогичные действия для каждого элемента,
				// содержащегося в этом контейнере.
				SetXPStyle(item);
			}
		}
		//////////////////////////////////////////////////
		
		private void fmMain_Load(object sender, System.EventArgs e)
		{
			// Diagnostic settings are only set up for the admin form; the defaults of no pause and
			// 30 seconds of run time stay if the settings file can't be read.
			if (fAdmin)
			{
				//////////устанавливаем графические стили////////
				SetXPStyle(this);
				///////////////////////////
				dt_DiagsPause.Value = new DateTime(2000,1,1,0,0,0);
				dt_TimeDiags.Value = new DateTime(2000,1,1,0,0,30);
				SerialInfo si = new SerialInfo();
				FileStream fs = null;
				try
				{
					// Any failure to open or deserialize the file is swallowed and the stream is
					// closed, so the form always loads.
					fs = File.Open(SETTINGS_FILE_NAME,FileMode.Open,FileAccess.Read,FileShare.None);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					
					si = (SerialInfo)bf.Deserialize(fs);
					fs.Close();
					dt_DiagsPause.Value = si.Pause;
					dt_TimeDiags.Value = si.TimeToDiag;
					tb_CountDiags.Text = si.m_Count.ToString();
				}
				catch
				{
					if(fs != null)
						fs.Close();
				}
			}

			FileStream fs2 = null;
			try
			{			
				// The TCP settings are loaded for every user; if the file is missing or unreadable
				// the text boxes keep their designer values.
				fs2 = File.Open(SETTINGS2_FILE_NAME,FileMode.Open,FileAccess.Read,FileShare.None);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				
				SerialTCPSettings sts=(SerialTCPSettings)bf.Deserialize(fs2);
				textBoxIP.Text=sts.TCPClientIP;
				textBoxPortClient.Text=sts.TCPClientPort;
				textBoxPortServer.Text=sts.TCPServerPort;
				textBoxComandPort.Text=sts.TCPMoxaCmd;		
			}
			catch
			{
			}
			finally
			{
				if(fs2 != null)
					fs2.Close();
			}
		}
		
		string fontTag(string s,int s_sz,string face, string font_sz, string cl)
		{
			// A positive s_sz pads or cuts s to exactly s_sz characters: "abc" with 5 becomes
			// "abc" plus two spaces, and "abcdefg" with 5 becomes "abcde"; zero keeps s as is, and
			// a negative s_sz throws in the string constructor.
			string s1 = new string(' ', s_sz);
			if(s_sz > 0)
			{
				if(s.Length > s1.Length)
				{
					s1 = s.Remove(s1.Length,s.Length - s1.Length);
				}
				else
				{
					s1 = s1.Insert(0, s);
					// After inserting, the string holds s_sz + s.Length characters; taking
					// s.Length of them away from index s_sz leaves exactly s_sz characters.
					s1 = s1.Remove(s_sz, s.Length);
				}
			}
			else
				s1 = s;
			return "<font face=\"" + face + "\" size=\"" + font_sz + "\" color=\"" + cl +"\">" + s1 +"</font>";
		}
		string align(string s,Align alg)
		{
			// The attribute value is the enum member's name, as returned by ToString.
			return "<div align=\"" + alg.ToString() +"\">" + s +"</div>";
		}
		string Italic(string s)
		{
			return "<I>" + s +"</I>";
		}
		string Bold(string s)
		{
			return "<B>" + s +"</B>";
		}
		string Under(string s)
		{
			return "<u>" + s +"</u>";
		}
		string td(string s)
		{
			return "<td>" + s + "</td>";
		}
		string tr(string s)
		{
			return "<tr>" + s +"</tr>";
		}

		private void buttonStartDiagnostics_Click(object sender, EventArgs e)
		{
			StartDiagnostics();
		}

		void Report(DiagnosticReport[] rep)
		{
			// An empty result set or a run that was stopped produces no report.
			if (rep.Length <= 0 || fStop) 
				return;
			String s = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"> <html><head><body>";
			s += "<div align=\"right\">" + DateTime.Now.ToString() + "</div>";
			s += @"<table border=""0"" width=""90%"">";
			s += @"<caption> Результаты прогона :</caption>";

			s += @"<tr>";
			s += @"<td>Адрес</td>";
			s += @"<td>Прибор</td>";
			s += @"<td>Ответы</td>";
			s += @"<td>Процент</td>";
			s += @"<td>Прогонов</td>";
			s += @"</tr>";
			for (int k = 0; k < rep.Length; k++)
			{
				// Each device gets one table row per distinct answer; only the first row shows the
				// address, type and pass count, the others leave those cells blank.
				String[]s_st = SeekDiffStrings(rep[k].Comments);
				for (int e = 0; e < s_st.Length; e++)
				{
					s += @"<tr>";
					if(e == 0)
					{
						s += td(rep[k].address.ToString());
						s += td(rep[k].type);
					}
					else
					{
						s += td(" ");
						s += td(" ");
					}
					s += td(s_st[e]);
					int kol = GetCountString(s_st[e],rep[k].Comments);
					// The percentage uses integer division before it becomes a float: 2 matching
					// answers of 3 give 66, not 66.7.
					float prc = (100 * kol)/rep[k].Comments.Count;
					s += td((prc.ToString()) + " %     [ " + kol.ToString() + " ]") ;
					if(e == 0)
						s += td(rep[k].round.ToString()) ;
					else
						s += td(" ");
					s += @"</tr>";
				}
			}
			s += @"</table></body></head></html>";
			
			// Reports go to a Reports folder beside the executable, created on first use; the file
			// name is built from the current date and time.
			string sPath =Path.GetDirectoryName(Application.ExecutablePath)+@"\Reports";
			string sFile = sPath+@"\"+ @"Rep_" + DateTime.Now.ToShortDateString() +"_" + DateTime.Now.Hour.ToString()+"_"+DateTime.Now.Minute.ToString()+"_"+DateTime.Now.Second.ToString()+".htm";
			
			if(!Directory.Exists(sPath))
				Directory.CreateDirectory(sPath);
			File.CreateText(sFile).Close();
			// The file is written as UTF-16 and then opened with explorer so the report appears to
			// the user.
			StreamWriter wfile = new StreamWriter(sFile,false,Encoding.Unicode);
			wfile.Write(s);
			wfile.Close();
			// запускаем экслорер 
			System.Diagnostics.Process exeProcess=new System.Diagnostics.Process();
			exeProcess.StartInfo.UseShellExecute = false;
			exeProcess.StartInfo.RedirectStandardOutput = true;
			exeProcess.StartInfo.FileName = "explorer";    
			exeProcess.StartInfo.Arguments = sFile;
		
			exeProcess.Start();
		}

		int GetCountString(string s,ArrayList ar) 
		{
			int k = 0;
			try
			{
				// Counts entries whose ToString matches s exactly; if an entry is null the error
				// is shown and the count reached so far is returned.
				for(int i = 0;i < ar.Count;i++)
				{
					if(ar[i].ToString() == s)
						k++;
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return k;	

		}
		String[] SeekDiffStrings(ArrayList list)
		{
			// A null list gives an empty array, so a device with no answers adds no rows to the
			// report and its percentage is never divided.
			if (list == null) 
				return new String[0];
			ArrayList ar = new ArrayList();
			// Keeps the first occurrence of each value in order; "OK", "Нет", "OK" gives "OK",
			// "Нет".
			for(int i = 0;i < list.Count;i++)
			{
				if(!ar.Contains(list[i]))
					ar.Add(list[i]);
			}
			String[] st = new String[ar.Count];
			ar.CopyTo(st, 0);
			return st;
		}
		#region Методы для организации втоматического прогона
		void StartDiagnostics()
		{
			
			// A press while a run is active or sleeping acts as Stop: fStop is raised and
			// StopDiagnostics is called, and since Report returns early when fStop is set, no
			// report is written.
			fStop = false;
			try
			{
				if (m_RunDiagnostic != null)
				{

					if(m_RunDiagnostic.ThreadState == System.Threading.ThreadState.Running || m_RunDiagnostic.ThreadState == ThreadState.WaitSleepJoin)
					{
						fStop = true;
						StopDiagnostics();
					}
				}
				if(fStop)
					return;
				// Only the time part of the picker is used; a pause of 0:01:30 gives a Delay of
				// 90000 ms.
				TimeSpan ts =  new TimeSpan(dt_DiagsPause.Value.Hour, dt_DiagsPause.Value.Minute, dt_DiagsPause.Value.Second);
				//записываем данные										
				try
				{
					m_StartDiagnosticsInfo.Delay = (int)ts.TotalMilliseconds;
					m_StartDiagnosticsInfo.HowLongProcedure = dt_TimeDiags.Value;
					if(rb_DiagsTheCount.Checked)
						m_StartDiagnosticsInfo.Counting = true;
					else
						m_StartDiagnosticsInfo.Counting = false;
					// The count is parsed in both modes, so a non-number or a value of zero or
					// less cancels the start even in time mode.
					m_StartDiagnosticsInfo.count = Convert.ToInt32(tb_CountDiags.Text,10);
				}
				catch
				{
					return;
				}

				if(m_StartDiagnosticsInfo.count <= 0)
					return;
				//скрываем панельку(оставляем только кнопку)
				panel1.Visible = false;
				buttonStartDiagnostics.Text = "Стоп";
				
				// The diagnostic loop runs on its own lower-priority thread so the form stays
				// responsive during the pauses between passes.
				m_RunDiagnostic = new Thread(new ThreadStart(RunDiagnostic));
				m_RunDiagnostic.Priority = ThreadPriority.BelowNormal;
				m_RunDiagnostic.Start();
				
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		void RunDiagnostic()
		{
			try
			{
				// The time limit is the time of day on the picker added to the start moment;
				// 0:00:30 ends the run after the first pass that finishes over 30 seconds later.
				TimeSpan ts = new TimeSpan(m_StartDiagnosticsInfo.HowLongProcedure.Hour,m_StartDiagnosticsInfo.HowLongProcedure.Minute,m_StartDiagnosticsInfo.HowLongProcedure.Second);
				bool HowCount = m_StartDiagnosticsInfo.Counting;
				int count = m_StartDiagnosticsInfo.count;
				DateTime How_Long_Time = DateTime.Now.Add(ts);
				// The report array is sized to the registrator count once; if rows are added or
				// removed during the run, the length check below ends the loop.
				m_ReportAfterDiagnostics = new DiagnosticReport[dsPulList.Regestrator.Count];
				while(!fStop)
				{
					// Each pass clears the event, starts a group check and then blocks on the event
					// until that check signals the end, so passes never overlap.
					m_EventEndDiag.Reset();
					bTestAll_Click(this, new System.EventArgs());
					m_EventEndDiag.WaitOne();
					//Составляем отчёт
					if( m_ReportAfterDiagnostics.Length == dsPulList.Regestrator.Count)
					{
						for(int i = 0;i < m_ReportAfterDiagnostics.Length;i++)
						{
							// DiagnosticReport is a struct, so the array element is changed in
							// place through its index; copying it to a local first would lose
							// these updates.
							if(m_ReportAfterDiagnostics[i].Comments == null)
								m_ReportAfterDiagnostics[i].Comments = new ArrayList();

							m_ReportAfterDiagnostics[i].type = dsPulList.Regestrator[i].TypName;
							m_ReportAfterDiagnostics[i].round++;
							m_ReportAfterDiagnostics[i].Comments.Add(dsPulList.Regestrator[i].Comment);
							m_ReportAfterDiagnostics[i].address = Convert.ToInt32(dsPulList.Regestrator[i].Adress);
						}
						//условие останова
						if(HowCount)
						{
							// In count mode a count of 3 allows three passes; in time mode the
							// limit is checked only after a pass ends, so the last pass can run
							// past it.
							if((--count) <= 0)
								break;
						}
						else
							if(DateTime.Now > How_Long_Time)
								break;
					}
					else
						break;

					//засыпаем на время указанное в паузе
					// The pause is read again on every pass, because changing the pause control
					// updates Delay while the run is going.
					Thread.Sleep(m_StartDiagnosticsInfo.Delay);
				}
				AddInf(" > Прогон завершен");
				// Reached after fStop ends the loop or a stop condition breaks out of it; only a
				// run that reached its limit gets a report, because Report returns early once
				// fStop is set.
				StopDiagnostics();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		delegate void DefaultDelegate();
		void StopDiagnostics()
		{
			// Called from the diagnostic thread and from the form's thread, so it moves itself
			// onto the form's thread before touching controls.
			if (this.InvokeRequired)
			{
				this.Invoke(new DefaultDelegate(StopDiagnostics));
			}
			else
			{
				buttonStartDiagnostics.Text = "Старт";
				panel1.Visible = true;
				Report(m_ReportAfterDiagnostics);
			}
		}
		#region Прогон
		/// <summary>
		/// Settings copied from the controls at start; the thread reads them, and the pause picker
		/// keeps changing Delay while the run goes on.
		/// </summary>
		struct StartDiagnosticsInfo
		{
			#region Параметры
			public int Delay;//пауза между автоматическими опросами
			public int count; // указанное количество повторений
			/// <summary>
			/// True means the run stops after count passes; false means it stops once the time in
			/// HowLongProcedure has passed.
			/// </summary>
			public bool Counting;// определяет каким образом определить обработку
			public DateTime HowLongProcedure; //указывает время обработки
			#endregion
		}
		#endregion
		#region Данные для отчёта
		/// <summary>
		/// One entry per registrator row, holding each pass's answer in Comments and the number of
		/// passes in round.
		/// </summary>
		struct DiagnosticReport
		{
			public int address; //адрес регистратора
			public int round; //количество оопросов
			public System.Collections.ArrayList Comments;//массив ответов					
			public String type;//тип регистратора
			
		}
		#endregion
		#endregion

		private void rb_DiagsTheCount_CheckedChanged(object sender, EventArgs e)
		{
			// Only the control for the chosen stop mode can be edited.
			if(rb_DiagsTheCount.Checked)
			{
				dt_TimeDiags.Enabled = false;
				tb_CountDiags.Enabled = true;
			}
			else if(rb_DiagsTheTime.Checked)
			{
				tb_CountDiags.Enabled = false;
				dt_TimeDiags.Enabled= true;
			}

		}

		private void dt_DiagsPause_ValueChanged(object sender, EventArgs e)
		{
			TimeSpan ts =  new TimeSpan(dt_DiagsPause.Value.Hour, dt_DiagsPause.Value.Minute, dt_DiagsPause.Value.Second);
			// A pause of 0:00:05 gives 5000 ms, which the running loop uses at its next sleep.
			m_StartDiagnosticsInfo.Delay = (int)ts.TotalMilliseconds;
		}

		private void tbProperty_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The diagnostic tab runs over the whole group, so opening it switches to group mode.
			if(tbProperty.TabPages[tbProperty.SelectedIndex].Name == "tpDiagnostic")
				rBManyDevice.Checked = true;

		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		private void but_ClearGroup_Click(object sender, System.EventArgs e)
		{
			dsPulList.Regestrator.Clear();
		}
		private void rBOneDevice_CheckedChanged(object sender, System.EventArgs e)
		{
			
			if(rBOneDevice.Checked)
			{
				// Single-device mode removes the diagnostic tab from the admin form, because the
				// diagnostic run works on a group.
				gBManyDevice.Text = "Группа приборов ";
				if(fAdmin)
				{
					if(tbProperty.TabPages.Contains(tpDiagnostic))
						tbProperty.TabPages.Remove(tpDiagnostic);
				}
			}
		}

		private void bWriteAdd_Click(object sender, System.EventArgs e)
		{
			// The write can overwrite the device's stored data, so it only goes ahead after the
			// user confirms.
			DialogResult dr = MessageBox.Show("Данные учёта могут быть потеряны. Продолжить?","Предупреждение",MessageBoxButtons.OKCancel);
			if (dr == DialogResult.OK)
			{
				if (Pul.ComPort.Connect(rsinf))
				{
					bWriteAdd.Enabled = false;
					// Port settings are applied before SetVal, which runs on the form's thread and
					// returns before the port is closed here.
					Pul.ComPort.SetConfig(rsinf);
					Pul.ComPort.MaxRepeat = MaxRep;
					Pul.ComPort.AfteTime = AfteTime;
					Pul.ComPort.BefoTime = BeforeTime;
					AsincRlt result = new AsincRlt();
					SetVal(result);
					bWriteAdd.Enabled = true;

					// An empty table after the write is reported as no connection.
					if (dsWAdd.CurrParam.Count == 0)
						AddInf("Нет связи");
					
					Pul.ComPort.Close();
					bWrAllSys.Enabled = true;
				}
				else
				{
					AddInf("Ошибка открытия порта");
				}
			}
		}

		private void chWrAllSet_CheckedChanged(object sender, System.EventArgs e)
		{
			// CellChanged2 is the flag for this grid, set while dataGrid1_CurrentCellChanged syncs
			// the box.
			if (CellChanged2) 
				return;
			for(int row = 0; row < dsWAdd.CurrParam.Count; row++)
				dsWAdd.CurrParam[row].fWrite = chWrAllSet.Checked;
		}

		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			CellChanged2 = true;
			GetColorWrAllSets();
			CellChanged2 = false;
		}

		private void tbSysProperty_Click(object sender, System.EventArgs e)
		{
		
		}

		private void dGRoup_ChangeUICues(object sender, System.Windows.Forms.UICuesEventArgs e)
		{			
			try
			{
			}
			catch
			{
			}
		}

		private void dGRoup_VisibleChanged(object sender, System.EventArgs e)
		{
		}

		private void dGRoup_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		private void dsPulList_MergeFailed(object sender, System.Data.MergeFailedEventArgs e)
		{

		}

		private void dGCurrent_Navigate(object sender,NavigateEventArgs ne)
		{
		
		}
		//false - для действий из контекстного меню
		bool fclic = true;
		private void dGRoup_Click(object sender, System.EventArgs e)
		{
			fclic = true;
		
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// Runs the read 999 times, letting the form process its messages between calls so it
			// keeps repainting.
			for (int x = 1; x < 1000; x++)
			{
				breadAllSys_Click(null, null);
				Application.DoEvents();
			}
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void buttonFileName_Click(object sender, EventArgs e)
		{
			// Cancelling the dialog clears the field, so no earlier file name is kept.
			if (openFileDialogExcel.ShowDialog(this)==DialogResult.OK)
				textBoxFileName.Text=openFileDialogExcel.FileName;
			else
				textBoxFileName.Clear();			
		}

		private void dataGridExcel_Navigate(object sender, NavigateEventArgs ne)
		{
		
		}
	}
}
