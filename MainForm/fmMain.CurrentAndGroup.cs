/*
 * Drives a form's work with one or many devices reached through the Pul link. Each single-device
 * handler follows the same order: open the port with rsinf, apply the config and the
 * AfteTime/BeforeTime/MaxRep timings, do the work, then close the port. Group mode stores a job in
 * RunGroup, and OperGroup hands it to a worker thread that walks the dsPulList rows. That thread
 * changes the shared NetAdr, DevType and SpeedPort for each row and reports through
 * SetRegistratorRowValue. Closing the form writes the link settings, the device list and the TCP
 * settings to files.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Threading;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using SerialTepl;
using DeviceWork;
using PulsarWork;


namespace MainForm
{
	public partial class fmMain: System.Windows.Forms.Form
	{
		#region ReadCurr
		/// <summary>
		/// Builds one request per row of dsCurr2.CurrParam, keyed by NetAdr and the row's name.
		/// Array index i always matches row i, and every later loop depends on that. Values and
		/// comments are blanked first, so a row the device does not answer stays empty.
		/// </summary>
		private void ReadCurrent()
		{
			try
			{
				PVs=new ParamVal[dsCurr2.CurrParam.Count];
				int i;
				for (i=0;i<dsCurr2.CurrParam.Count;i++)
				{
					PVs[i]=new ParamVal();
					PVs[i].NameP1=NetAdr;
					PVs[i].NameP2=dsCurr2.CurrParam[i].Name;
					PVs[i].NameP3="";
					PVs[i].NameP4="";
					PVs[i].NameP5="";
					dsCurr2.CurrParam[i].Value="";
					dsCurr2.CurrParam[i].CommentEr="";
				}
				AddInfo("Чтение текущих значений");
				// Fills val on each element; a row whose val stays null keeps its blank text.
				Pul.GetCurrPars(PVs);
				for(i=0;i<PVs.Length;i++)
				{
					if(PVs[i].val!=null)
					{
						switch(PVs[i].val.Qualit)
						{
							case ParameterBase.TQuality.BQGood :
								// Good readings are rounded to five places, e.g. 12.3456789
								// becomes 12.34568. A non-numeric value throws here, and the catch
								// at the end of the method shows the message.
								double d=Convert.ToDouble(PVs[i].val.Value);
								d=Math.Round(d,5);
								dsCurr2.CurrParam[i].Value=d.ToString();
								dsCurr2.CurrParam[i].CommentEr="";
								break;
							case ParameterBase.TQuality.BQNoPower :
								dsCurr2.CurrParam[i].CommentEr="Нет питания";
								break;
							case ParameterBase.TQuality.BQNoSignal :
								dsCurr2.CurrParam[i].CommentEr="Нет сигнала";
								break;
							default:
								dsCurr2.CurrParam[i].CommentEr="Нет связи";
								break;
						}
						// For T103, channels whose names start (IndexOf == 0) with these prefixes
						// are shown as state text. A value of exactly "1" picks the first text;
						// anything else picks the second. That includes "" on a row whose quality
						// was not good.
						if(Pul.Model==DeviceBase.TModel.T103)
						{
							if(dsCurr2.CurrParam[i].Name.IndexOf("PRESON")==0)
							{
								if(dsCurr2.CurrParam[i].Value==1.ToString())
								{
									dsCurr2.CurrParam[i].Value="Нет давления";
								}
								else 
								{
									dsCurr2.CurrParam[i].Value="Есть давление";
								}
							}
							if(dsCurr2.CurrParam[i].Name.IndexOf("RAZNMINON")==0)
							{
								if(dsCurr2.CurrParam[i].Value==1.ToString())
								{
									dsCurr2.CurrParam[i].Value="Ниже пр-ла";
								}
								else 
								{
									dsCurr2.CurrParam[i].Value="Норма";
								}
							}
							if(dsCurr2.CurrParam[i].Name.IndexOf("RAZNMAXON")==0)
							{
								if(dsCurr2.CurrParam[i].Value==1.ToString())
								{
									dsCurr2.CurrParam[i].Value="Выше пр-ла";
								}
								else 
								{
									dsCurr2.CurrParam[i].Value="Норма";
								}
							}
						}
					}
						
				}
				// Line test reads parameter "S", whose byte array gives status byte i for row i. A
				// row that already has a comment from the quality switch keeps it, and its Error
				// flag is not touched. For Dozator1 only byte 0 is used.
				if(TestLineOn&&dsCurr2.CurrParam.Count>0)
				{
					AddInfo("Проверка линий");
					ParametrValue rp=Pul.GetCurrPar(NetAdr,"S","","","");
				
					if(rp.Qualit==ParameterBase.TQuality.BQGood)
					{
					
						byte[]b=(byte[])rp.Value;
						bool Error=false;
						for(i=0;i<b.Length;i++)
						{
							if(DevType==ModelDevice.Dozator1&&i!=0)
							{
								continue;
							}
							else
							{
								if(dsCurr2.CurrParam[i].CommentEr=="")
								{
									Error=DeviceBase.GetQual(Pul.Model,b[i]);
									dsCurr2.CurrParam[i].Error=Error;
									
									dsCurr2.CurrParam[i].CommentEr=DeviceBase.GetCommentErChannel(Pul.Model, b[i]);
								
								}
							}
						}
						
					}
				}
				else
				{
					// Without a line test, every Error flag and comment is cleared, including the
					// quality texts set above.
					for(i=0;i<dsCurr2.CurrParam.Count;i++)
					{
						dsCurr2.CurrParam[i].Error=false;
						dsCurr2.CurrParam[i].CommentEr="";
					}
				}

				// Marks the edited rows as unchanged so the grid holds them as the current state.
				dsCurr2.AcceptChanges();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			
		}
		
		/// <summary>
		/// Device type is detected, and the grid rebuilt, only when DevType is negative; other
		/// handlers reset it to -1 when the address or mode changes.
		/// </summary>
		private void bReadCurrent_Click(object sender, System.EventArgs e)
		{
			try
			{
				bReadCurrent.Enabled=false;
				if(Pul.ComPort.Connect(rsinf))
				{
					Pul.ComPort.SetConfig(rsinf);
					Pul.ComPort.AfteTime=AfteTime;
					Pul.ComPort.BefoTime=BeforeTime;
					Pul.ComPort.MaxRepeat=MaxRep;
					if(DevType<0)
					{
						GetTypeDevice();
						PrepareGridDev();
					}
					ReadCurrent();
					Pul.ComPort.Close();
				}
				else
				{
					AddInf("Ошибка открытия порта");
					Pul.ComPort.Close();
				}
				bReadCurrent.Enabled=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion ReadCurr
		
		

		/// <summary>
		/// In admin mode a running group job and diagnostics are stopped first, then the link
		/// settings go into the first config row and out to ConfigFile.
		/// </summary>
		private void fmMain_Closed(object sender, System.EventArgs e)
		{
			if(fAdmin==true)
			{
				StopAll();
				StopDiagnostics();
			}
			Conf.Config[0].NetAdr=NetAdr;
			Conf.Config[0].PortSpeed=SpeedPort;
			Conf.Config[0].ComPort=Port;
			Conf.Config[0].TestLine=TestLineOn;
			Conf.Config[0].AfteTimeOut=AfteTime;
			Conf.Config[0].BefoTimeOut=BeforeTime;
			Conf.Config[0].MaxRepeat=MaxRep;
			
			Conf.WriteXml(ConfigFile);
			// Status comments are blanked before the group list is saved, so per-run results are
			// not written to Pulsar.pul.
			if(rBManyDevice.Checked==true)
			{
				for(int i=0;i<dsPulList.Regestrator.Count;i++)
				{
					dsPulList.Regestrator[i].Comment="";
				}
				dsPulList.AcceptChanges();
				dsPulList.WriteXml("Pulsar.pul");
			}
			if(fAdmin==true)
			{
				SerialInfo info=new SerialInfo();
				
				// A non-numeric count in the text box is saved as 0, which starts no run.
				int.TryParse(tb_CountDiags.Text,out info.m_Count);
				info.Pause=dt_DiagsPause.Value;
				info.TimeToDiag=dt_TimeDiags.Value;
				// Diagnostics settings are stored with BinaryFormatter; the TCP settings below are
				// stored the same way whatever the mode.
				FileStream SerializationStream = File.Create(SETTINGS_FILE_NAME);
				BinaryFormatter objSerializer = new BinaryFormatter();
				objSerializer.Serialize(SerializationStream, info);
				SerializationStream.Close();

			}
			SerialTCPSettings info2=new SerialTCPSettings();
			info2.TCPClientIP=textBoxIP.Text;
			info2.TCPClientPort=textBoxPortClient.Text;
			info2.TCPServerPort=textBoxPortServer.Text;
			info2.TCPMoxaCmd=textBoxComandPort.Text;
			FileStream SerializationStream2 = File.Create(SETTINGS2_FILE_NAME);
			BinaryFormatter objSerializer2 = new BinaryFormatter();
			objSerializer2.Serialize(SerializationStream2, info2);
			SerializationStream2.Close();
			
		}
		private void CBPort_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				Port=CBPort.Text;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void chTestLine_CheckedChanged(object sender, System.EventArgs e)
		{
			TestLineOn=chTestLine.Checked;
		}
		#region WriteCurr
		/// <summary>
		/// Writes the current values of the one device. An empty dsSys.CurrParam afterwards is
		/// reported as a lost link.
		/// </summary>
		private void bSaveCurrent_Click(object sender, System.EventArgs e)
		{
			try
			{
				bSaveCurrent.Enabled=false;
				if(Pul.ComPort.Connect(rsinf))
				{
					Pul.ComPort.SetConfig(rsinf);
					Pul.ComPort.AfteTime=AfteTime;
					Pul.ComPort.BefoTime=BeforeTime;
					Pul.ComPort.MaxRepeat=MaxRep;
					WriteCurrent();
					if(dsSys.CurrParam.Count==0)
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
				bSaveCurrent.Enabled=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion WriteCurr
		/// <summary>
		/// With one device the reset runs on the UI thread. In group mode ResetCurrAll becomes the
		/// job and OperGroup starts the worker, and the worker's finally block re-enables the
		/// buttons. ftest=false makes each finished row show the done text instead of rTest.
		/// </summary>
		private void bResetCurrent_Click(object sender, System.EventArgs e)
		{
			try
			{
				bResetCurrent.Enabled=false;
				if(rBOneDevice.Checked==true)
				{
					if(Pul.ComPort.Connect(rsinf))
					{
						Pul.ComPort.SetConfig(rsinf);
						Pul.ComPort.AfteTime=AfteTime;
						Pul.ComPort.BefoTime=BeforeTime;
						Pul.ComPort.MaxRepeat=MaxRep;
						AsincRlt rr=new AsincRlt();
						ResetCurrAll(rr);
						if(dsSys.CurrParam.Count==0)
						{
							AddInf("Нет связи");
						}
						Pul.ComPort.Close();
					}
					else
					{
						AddInf("Ошибка открытия порта");
					}
					bResetCurrent.Enabled=true;
				}
				else
				{
					ftest=false;
					bWrAllSys.Enabled=false;
					bResetCurrent.Enabled=false;
					bStop.Enabled=true;
					bTestAll.Enabled=false;
					ThGroup=null;
					RunGroup=new dRunGroup(ResetCurrAll);
					OperGroup();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Asks for parameter "I" with an empty address, and the reply's value becomes the address
		/// text. If the ask fails, the speed is switched once and the ask repeated after 50 ms.
		/// </summary>
		private void bGetDev_Click(object sender, System.EventArgs e)
		{
			try
			{
				bGetDev.Enabled=false;
				if(Pul.ComPort.Connect(rsinf))
				{
					AddInfo("Определение адреса");
					DevType=-1;
					Pul.ComPort.SetConfig(rsinf);
					Pul.ComPort.AfteTime=AfteTime;
					Pul.ComPort.BefoTime=BeforeTime;
					Pul.ComPort.MaxRepeat=MaxRep;
					ParametrValue pair;
				
					pair=Pul.GetCurrPar("","I","","","");
					if(pair.Qualit==ParameterBase.TQuality.BQGood)
					{
						tbNetAdr.Text=(string)pair.Value;
						
						GetTypeDevice();
						PrepareGridDev();
					}
					else
					{
						pair=null;
						DevType=-1;
						// 9600 becomes 19200, and any other speed becomes 9600. The new speed
						// reaches rsinf only when it is an RS232Info.
						if(SpeedPort==9600)
						{
							SpeedPort=19200;
						}
						else
						{
							SpeedPort=9600;
						}
						if(this.rsinf.GetType()==typeof(RS232Info)) ((RS232Info)rsinf).Speed=SpeedPort;
						Pul.ComPort.SetConfig(rsinf);
						Pul.ComPort.AfteTime=AfteTime;
						Pul.ComPort.BefoTime=BeforeTime;
						Pul.ComPort.MaxRepeat=MaxRep;
						Thread.Sleep(50);
						pair=Pul.GetCurrPar("","I","","","");
						if(pair.Qualit==ParameterBase.TQuality.BQGood)
						{
							tbNetAdr.Text=(string)pair.Value;
							GetTypeDevice();
							PrepareGridDev();
						}
						else 
						{
							tbNetAdr.Text="Нет связи";
							AddInf("Нет связи");
						}
					}
					Pul.ComPort.Close();
				}
				else
				{
					tbNetAdr.Text="Порт занят";
					AddInf("Ошибка открытия порта");
				}
				bGetDev.Enabled=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same split as the reset button. A single device gets WriteSys now, a group gets it
		/// through the worker thread.
		/// </summary>
		private void bWrAllSys_Click(object sender, System.EventArgs e)
		{
			bWrAllSys.Enabled=false;
			if(rBOneDevice.Checked==true)
			{
				if(Pul.ComPort.Connect(rsinf))
				{
					Pul.ComPort.SetConfig(rsinf);
					Pul.ComPort.AfteTime=AfteTime;
					Pul.ComPort.BefoTime=BeforeTime;
					Pul.ComPort.MaxRepeat=MaxRep;
					AsincRlt rr=new AsincRlt();
					WriteSys(rr);
					
					if(dsSys.CurrParam.Count==0)
						AddInf("Нет связи");
					Pul.ComPort.Close();
					bWrAllSys.Enabled=true;
				}
				else
				{
					AddInf("Ошибка открытия порта");
					bWrAllSys.Enabled=true;
				}
			}
			else
			{
				ftest=false;
				bWrAllSys.Enabled=false;
				bResetCurrent.Enabled=false;
				bStop.Enabled=true;
				bTestAll.Enabled=false;
				bDefaultSys.Enabled=false;
				ThGroup=null;
				RunGroup=new dRunGroup(WriteSys);
				OperGroup();
			}
		}
		
		private void breadAllSys_Click(object sender, System.EventArgs e)
		{
			try
			{
				breadAllSys.Enabled=false;
				if(Pul.ComPort.Connect(rsinf))
				{
					Pul.ComPort.SetConfig(rsinf);
					Pul.ComPort.AfteTime=AfteTime;
					Pul.ComPort.BefoTime=BeforeTime;
					Pul.ComPort.MaxRepeat=MaxRep;
					// Type is detected only when still unknown, so the system grid matches the
					// device before ReadSystem fills it.
					if(DevType<0)
					{
						GetTypeDevice();
						PrepareGridDev();
					}
					ReadSystem();
					if(dsSys.CurrParam.Count==0)
					{
						AddInf("Нет связи");
					}
					Pul.ComPort.Close();
				}
				else
				{
					AddInf("Ошибка открытия порта");
				}
				breadAllSys.Enabled=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// DefaultConfig runs before ResetDev in both modes. In group mode it runs once, on the UI
		/// thread, before the worker starts.
		/// </summary>
		private void bDefaultSys_Click(object sender, System.EventArgs e)
		{
			try
			{
				bDefaultSys.Enabled=false;
				if(rBOneDevice.Checked==true)
				{
					if(Pul.ComPort.Connect(rsinf))
					{
						Pul.ComPort.SetConfig(rsinf);
						Pul.ComPort.MaxRepeat=MaxRep;
						Pul.ComPort.AfteTime=AfteTime;
						Pul.ComPort.BefoTime=BeforeTime;
						DefaultConfig();
						AsincRlt rr=new AsincRlt();
						ResetDev(rr);
					
						if(dsSys.CurrParam.Count==0)
						AddInf("Нет связи");
						Pul.ComPort.Close();
						bDefaultSys.Enabled=true;
					}
					else
					{
						AddInf("Ошибка открытия порта");
						bDefaultSys.Enabled=true;
					}
				}
				else
				{
					ftest=false;
					bWrAllSys.Enabled=false;
					bResetCurrent.Enabled=false;
					bStop.Enabled=true;
					ThGroup=null;

					DefaultConfig();
					RunGroup=new dRunGroup(ResetDev);
					OperGroup();

				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void dGInfo_Navigate(object sender, System.Windows.Forms.NavigateEventArgs ne)
		{
		}

		/// <summary>
		/// Any switch of mode drops the known device type. Entering group mode loads the saved list
		/// and enables the group buttons.
		/// </summary>
		private void rBManyDevice_CheckedChanged(object sender, System.EventArgs e)
		{
			DevType=-1;
			if(rBManyDevice.Checked==true)
			{
				LoadRegList();
				PrepareGridDev();
				
				bResetCurrent.Enabled=true;
				bWrAllSys.Enabled=true;
				bSaveCurrent.Enabled=false;
				
				bDefaultSys.Enabled=true;
				bDefaultSys.Text="Сброс приборов";
				
				bTestAll.Enabled=true;
				chTestLine.Enabled=false;
				Rowold=-1;
				Addressold="";
				if(fAdmin==true&&!tbProperty.TabPages.Contains(tpDiagnostic))
				{
					tbProperty.TabPages.Add(tpDiagnostic);
				}
			}
			else
			{
				
				// Yes saves the list with comments blanked and then clears it, No only clears it,
				// and Cancel checks the group button again. That raises this handler once more,
				// which reloads the list and stays in group mode.
				const string caption ="Подтверждение сохранения";
				DialogResult result = MessageBox.Show("Сохранить группу приборов?", caption, MessageBoxButtons.YesNoCancel);
				if (result==DialogResult.Yes)
				{
					for(int i=0;i<dsPulList.Regestrator.Count;i++)
					{
						dsPulList.Regestrator[i].Comment="";
					}
					dsPulList.AcceptChanges();
					dsPulList.WriteXml("Pulsar.pul");
					dsPulList.Clear();
				}
				if(result==DialogResult.No )
				{
					dsPulList.Clear();
				}
				if(result!=DialogResult.Yes&&result!=DialogResult.No)
				{
					rBManyDevice.Checked=true;
				}
				else
				{
					// Back in single mode the address is taken from the text box again, since
					// group runs overwrite NetAdr.
					NetAdr=tbNetAdr.Text;
					bDefaultSys.Text="Сброс прибора";
					bTestAll.Enabled=false;
					chTestLine.Enabled=true;
				}
			}
			// Control states follow the mode that is finally checked, so the Cancel path ends with
			// the group controls enabled.
			DevType=-1;
			tbModelDevice.Enabled=!rBManyDevice.Checked;
			tbNetAdr.Enabled=!rBManyDevice.Checked;
			bGetDev.Enabled=!rBManyDevice.Checked;
			bReadCurrent.Enabled=!rBManyDevice.Checked;
			breadAllSys.Enabled=!rBManyDevice.Checked;
			gBManyDevice.Enabled=rBManyDevice.Checked;
		}
		#region Reg
		
		#endregion Reg
		private void gBPropertyDevice_Enter(object sender, System.EventArgs e)
		{
		
		}
		
		/// <summary>
		/// Channel count per DevType code, 16 for any code not listed. ResetCurrAll keeps its own
		/// table with the same values, except that codes 132 and 153 are absent there and get 16.
		/// </summary>
		private int MaxChanel{get{switch(DevType)
									  {
										  case 1:
											  return 6; 
										  case 2: 
											  return 10; 
										  case 3: 
											  return 16; 
										  case 4: 
											  return 16; 
										  case 5: 
											  return 10;
										  case 12: 
											  return 10;
										  case 13: 
											  return 16;
										  case 14: 
											  return 10;
										  case 98:
											  return 1;
										  case 99: 
											  return 16;
										  case 100: 
											  return 10;
										  case 101: 
											  return 16;
										  case 102: 
											  return 2; 
										  case 103: 
											  return 10; 
										  case 120: 
											  return 24; 
										  case 132: 
											  return 1; 
										  case 145: 
											  return 2; 
										  case 148: 
											  return 10; 
										  case 153: 
											  return 4; 
										  case 154: 
											  return 2; 
										  case 166: 
											  return 2; 
										  case 180: 
											  return 4; 
										  case 172: 
											  return 6; 
										  case 171: 
											  return 24; 
										  case 179: 
											  return 32; 
										  default:return 16; 
									  }
                                  }
                                   }
		
		#region Funstion ThreadGroup
		/// <summary>
		/// Zeros every row and marks only the first countWrite rows for writing, then writes them
		/// through WriteCurrent. For DevType 102, rows 0 and 1 are written as "0" and the rest get
		/// fWrite false.
		/// </summary>
		private void ResetCurrAll(AsincRlt result)
		{
			try
			{
				chWrAllCurr.Checked=true;
				int countWrite=0;
				switch(DevType)
				{
					case 1: 
						countWrite=6; 
						break;
					case 2: 
						countWrite=10; 
						break;
					case 3: 
						countWrite=16; 
						break;
					case 4: 
						countWrite=16; 
						break;
					case 5: 
						countWrite=10; 
						break;
					case 12: 
						countWrite=10; 
						break;
					case 13: 
						countWrite=16; 
						break;
					case 14: 
						countWrite=10; 
						break;
					case 98: 
						countWrite=1; 
						break;
					case 99: 
						countWrite=16; 
						break;
					case 100: 
						countWrite=10; 
						break;
					case 101: 
						countWrite=16; 
						break;
					case 102: 
						countWrite=2; 
						break;
					case 103: 
						countWrite=10; 
						break;
					case 120: 
						countWrite=24; 
						break;
					case 145: 
						countWrite=2; 
						break;
					case 154: 
						countWrite=2; 
						break;
					case 166: 
						countWrite=2; 
						break;
					case 180: 
						countWrite=4; 
						break;
					case 172: 
						countWrite=6; 
						break;
					case 171: 
						countWrite=24; 
						break;
					case 179: 
						countWrite=32; 
						break;
					default:countWrite=16; break;							
				}
				for(int i=0;i<dsCurr2.CurrParam.Count;i++)	
				{
					dsCurr2.CurrParam[i].Value="0";
					dsCurr2.CurrParam[i].fWrite=(i<countWrite)?true:false;
				}
					
				GetColorWrAllCurr();
				WriteCurrent();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// Writes the PC's local time, as text, to parameter "D". ReadEr records whether the device
		/// accepted it, which is the flag Workgroup checks after a job.
		/// </summary>
		private void CorrectTime()
		{
			try
			{
				ParametrValue pair;
				pair=Pul.NewCurrPar(NetAdr,"D","","","",DateTime.Now.ToString());
				if(pair.Qualit==ParameterBase.TQuality.BQGood)
				{
					ReadEr=false;
				}
				else
				{
					ReadEr=true;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// The progress bar counts one step per list row. fStop is cleared before the thread
		/// starts, so an earlier stop does not end the new run at once.
		/// </summary>
		private void OperGroup()
		{
			try
			{
				pBRead.Value=0;
				pBRead.Maximum=dsPulList.Regestrator.Count;
				pBRead.Step=1;
				fStop=false;
				// Old status comments are blanked through the same marshalling path the worker
				// uses.
				for(int i=0;i<dsPulList.Regestrator.Count;i++)
					SetRegistratorRowValue(dsPulList.Regestrator[i],"",RegistratorCols.Comment);
				ThsGroup=new ThreadStart(Workgroup);
				ThGroup=new Thread(ThsGroup);
				ThGroup.Start();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion Function ThreadGroup
		private void cMProtocol_Popup(object sender, System.EventArgs e)
		{
			
		}

		private void bStop_Click(object sender, System.EventArgs e)
		{
					
			StopAll();
		}

		/// <summary>
		/// Only raises a flag. The worker checks it after each device, so the device in progress is
		/// finished first.
		/// </summary>
		private void StopAll()
		{
			try
			{
				fStop=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private delegate void SetRegistratorRowValueDelegate(dsPul.RegestratorRow row,object val,RegistratorCols type);

		/// <summary>
		/// Called from the worker thread, it re-enters itself on the UI thread with Invoke, which
		/// blocks until the row is set. If the window handle is gone, the run is stopped and the
		/// update dropped.
		/// </summary>
		private void SetRegistratorRowValue(dsPul.RegestratorRow row,object val,RegistratorCols type)
		{
			try
			{
				if(this.IsHandleCreated==false)
				{
					StopAll();
					return;
				}
				else if(this.InvokeRequired==true)
				{
					// A null row is dropped silently when called from another thread.
					if(row!=null)
					{
						this.Invoke(new SetRegistratorRowValueDelegate(SetRegistratorRowValue),new object[]{row,val,type});
					}
					return;
				}
				switch(type)
				{
					case RegistratorCols.Address:
						row.Adress=val.ToString();
						break;
					case RegistratorCols.Comment:
						row.Comment=val.ToString();
						break;
					case RegistratorCols.Type:
						try
						{
							// Unboxing needs a boxed int, e.g. a boxed long throws. In that case
							// Typ is set to 0, which marks the type as unknown for the next run.
							int i=(int)val;
							row.Typ=(long)i;
						}
						catch(Exception ex)
						{
							MessageBox.Show(ex.Message);
							row.Typ=0;
						}
						break;
					case RegistratorCols.nn:
						try
						{
							// A value that is not a boxed int leaves nn unchanged.
							int i=(int)val;
							row.nn=i;
						}
						catch
						{
							
						}
						break;
					case RegistratorCols.TypeName:
						row.TypName=val.ToString();
						break;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Runs the chosen group job (RunGroup) over every row of the saved device list on a worker
		/// thread, one device at a time on a single open link. Row updates go through
		/// SetRegistratorRowValue so they are marshalled to the UI thread. The loop ends early when
		/// fStop is set by the stop button or on close, and m_EventEndDiag is signalled at the end.
		/// </summary>
		private void Workgroup()
		{
			try
			{
				int p1,typ;
				ThreadStart ts=null;
				if(Pul.ComPort.Connect(rsinf))
				{
					// The link is reopened for a row if it dropped during the previous device.
					for(p1=0;p1<dsPulList.Regestrator.Count;p1++)
					{
						if(Pul.ComPort.Connected==false) 
							Pul.ComPort.Connect(rsinf);
						ReadEr=false;
						try
						{
							// Addresses are left-padded with zeros to eight characters, e.g.
							// "1234" becomes "00001234". If the address cannot be read, "00000000"
							// is stored and used.
							NetAdr=dsPulList.Regestrator[p1].Adress;
							while(NetAdr.Length<8)
							{
								NetAdr="0"+NetAdr;
							}
							SetRegistratorRowValue(dsPulList.Regestrator[p1],NetAdr,RegistratorCols.Address);
						}
						catch
						{
							SetRegistratorRowValue(dsPulList.Regestrator[p1],"00000000",RegistratorCols.Address);
							NetAdr=dsPulList.Regestrator[p1].Adress;
						}
						// A Typ that cannot be read is replaced by 0, so the detection below runs
						// for this row.
						try
						{
							typ=(int)dsPulList.Regestrator[p1].Typ;
						}
						catch
						{
							SetRegistratorRowValue(dsPulList.Regestrator[p1],0,RegistratorCols.Type);
							SetTypeDev(p1);
						}
						// Type 0 means unknown. Detection is tried at the current speed, then
						// again after SpeedPort is set to 19200, and a found type is saved into
						// the row. If both fail, ReadEr skips the job for this device.
						if(dsPulList.Regestrator[p1].Typ==0)
						{
							DevType=-1;
							GetTypeDevice();
							if(DevType>0)
							{
								SetRegistratorRowValue(dsPulList.Regestrator[p1],DevType,RegistratorCols.Type);
								SetTypeDev(p1);
							}
							else
							{
								SpeedPort=19200;
								Pul.ComPort.SetConfig(rsinf);
								DevType=-1;
							
								GetTypeDevice();
								if(DevType>0)
								{
									SetRegistratorRowValue(dsPulList.Regestrator[p1],DevType,RegistratorCols.Type);
									SetTypeDev(p1);
								}
								else
								{
									ReadEr=true;
								}
							}
						
						}
						else
						{
							DevType=(int)dsPulList.Regestrator[p1].Typ;
						}
						// typ now holds the old speed. The four models listed use 19200 and all
						// others 9600, and the link is reconfigured only when that differs. For
						// example, going from a 9600 device to a Pulsar16RM switches to 19200.
						if(!ReadEr)
						{
							typ=SpeedPort;
							if(DevType==ModelDevice.Pulsar10AN||DevType==ModelDevice.Pulsar16RM||DevType==ModelDevice.Pulsar16M_RM||DevType==ModelDevice.Pulsar24M_RM)
							{
								SpeedPort=19200;
							}
							else 
							{
								SpeedPort=9600;
							}
							if(SpeedPort!=typ)
							{
								try
								{
									if(this.rsinf.GetType()==typeof(RS232Info)) ((RS232Info)rsinf).Speed=SpeedPort;
								}
								finally
								{
									Pul.ComPort.SetConfig(rsinf);
									Pul.ComPort.MaxRepeat=MaxRep;
									Pul.ComPort.AfteTime=AfteTime;
									Pul.ComPort.BefoTime=BeforeTime;
								}
							}
			
							// The job reports failure by setting ReadEr. On success the row shows
							// the done text, or rTest during a test run. On failure it shows a
							// link error that depends on whether the port still counts as
							// connected.
							AsincRlt rr=new AsincRlt();
							RunGroup(rr);
							if(ReadEr==false)
							{
								if(ftest==false)
								{
									SetRegistratorRowValue(dsPulList.Regestrator[p1],"Выполнено",RegistratorCols.Comment);
								}
								else
								{
									SetRegistratorRowValue(dsPulList.Regestrator[p1],rTest,RegistratorCols.Comment);
								}
							}
							else 
							{
								if(Pul.ComPort.Connected)
									SetRegistratorRowValue(dsPulList.Regestrator[p1],"Нет связи",RegistratorCols.Comment);
								else
									SetRegistratorRowValue(dsPulList.Regestrator[p1],"Ошибка TCP/IP",RegistratorCols.Comment);
							}
							if(fStop==true)
								break;
						}
						else
						{
							if(Pul.ComPort.Connected)
								SetRegistratorRowValue(dsPulList.Regestrator[p1],"Нет связи",RegistratorCols.Comment);
							else
								SetRegistratorRowValue(dsPulList.Regestrator[p1],"Ошибка TCP/IP",RegistratorCols.Comment);
						}
						// The progress step is posted with BeginInvoke, so the worker does not
						// wait for the UI; the delegate is built once and reused.
						if(this.InvokeRequired)
						{
							if(ts==null)ts=new ThreadStart(delegate{pBRead.Value+=1;});
							this.BeginInvoke(ts);
						}
						if(fStop==true)
							break;
					}			
					// The job is dropped so a later run has to choose its own.
					RunGroup=null;
					Pul.ComPort.Close();
				}
				else
				{
					AddInfo("Ошибка открытия порта");
				}
			}
			catch(Exception ex)
			{
				// An error ends the run as the end of the list does, and is shown in the log.
				AddInfo(ex.Message);
				RunGroup=null;
				Pul.ComPort.Close();
			}
			finally
			{
				// Unless the window is gone, the buttons are restored on the form's thread; then
				// the end is signalled.
				if(this.IsHandleCreated)
					this.Invoke(new DefaultDelegate(delegate
					{
						bWrAllSys.Enabled=true;
						bResetCurrent.Enabled=true;
						bStop.Enabled=false;
						bDefaultSys.Enabled=true;
						bTestAll.Enabled=true;
					}));
				m_EventEndDiag.Set();
			}
		}
	}
}
