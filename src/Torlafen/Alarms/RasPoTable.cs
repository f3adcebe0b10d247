/*
 * Shows a single vehicle's alarms as a table beneath a header with the vehicle name and date
 * range, and turns selected rows into parameters for follow-up reports. InitContent builds the
 * columns, menu entries and index names. SetContent then fills the header from a RasPoParamsObj
 * and adds the rows of ReportData.ResultTable, so ReportData must be assigned before SetContent
 * runs. The stored parameters later supply the vehicle id to both GetParameters overloads, which
 * read each row's index values by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.LangTools;

using XPTable.Models;


namespace Torlafen.Alarms
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class RasPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		private IContainer components = null;
		/// <summary>
		/// Set by SetContent or the Params setter; both GetParameters overloads read MOID or
		/// VehicleName from it, so the menu actions need it set first.
		/// </summary>
		private RasPoParamsObj mParams;
		private Torlafen.Reports.RepHeader RasPoHead;
		private BrwsTableDs TableView;
		/// <summary>
		/// SetContent reads ResultTable from this field without a null check.
		/// </summary>
		private RasPoDataSet mReportData;


		public RasPoTable()
		{
			// InitializeComponent must run first because it creates RasPoHead, which is then
			// handed to the base Header.
			this.InitializeComponent();
			this.Header = RasPoHead;
			this.Localize();
		}

		public RasPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			this.InitializeComponent();
			this.Header = RasPoHead;
			this.Localize();
		}

		public RasPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public Torlafen.Kernel.RasPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}
		 


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RasPoHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RasPoHead
			// 
			this.RasPoHead.BackColor = System.Drawing.Color.White;
			this.RasPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RasPoHead.Location = new System.Drawing.Point(0, 0);
			this.RasPoHead.MainDescName = "Pojazd";
			this.RasPoHead.Name = "RasPoHead";
			this.RasPoHead.Size = new System.Drawing.Size(567, 79);
			this.RasPoHead.TabIndex = 5;
			// 
			// TableView 
			// 
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = XPTable.Models.GridLines.Both;
			this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.IndexCol = -1;
			this.TableView.IndexNameCol = null;
			this.TableView.Location = new System.Drawing.Point(0, 79);
			this.TableView.MultiSelect = true;
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(567, 475);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			this.TableView.TableModel.RowHeight = 45;
			this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);

			// 
			// RasPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RasPoHead);
			this.DoubleBuffered = true;
			this.Name = "RasPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}

		public override bool InitContent()
		{
			BrwsTable = TableView;
			TableView.ColumnModel.HeaderHeight = 24;

			Header = RasPoHead;
			// Becomes true when either position column is visible; only then is the row height
			// enlarged further down.
			bool special = false; 

			AddColumn(new TextColumn(LC.Localizer["AlarmMod.ColAlarmName"], 200), "AlarmName");
			AddColumn(new UTCColumn(LC.Localizer["AlarmMod.ColAlarmStartTime"], 80), "StartTime").Alignment = ColumnAlignment.Left;
			Column stPoz = AddColumn(new TextColumn(LC.Localizer["AlarmMod.ColAlarmStartPoz"], 200), "LocStartHtml");
			stPoz.Alignment = ColumnAlignment.Left;
			// Position text is drawn by GTextRenderer in FixedHeight wrap mode, so how much of it
			// shows depends on the row height chosen below.
			stPoz.Renderer = new GTextRenderer(true, GTextWrapMode.FixedHeight);
			if (stPoz.Visible)
			{
				special = true; 
			}
			AddColumn(new UTCColumn(LC.Localizer["AlarmMod.ColAlarmStop"], 80), "StopTime").Alignment = ColumnAlignment.Left;
			Column stpPoz = AddColumn(new TextColumn(LC.Localizer["AlarmMod.ColAlarmStopPoz"], 200), "LocStopHtml");
			stpPoz.Alignment = ColumnAlignment.Left;
			stpPoz.Renderer = new GTextRenderer(true, GTextWrapMode.FixedHeight);
			if (stpPoz.Visible)
			{
				special = true;
			}
			AddColumn(new TimeSpanColumn(LC.Localizer["AlarmMod.ColTimeEx"], 80), "AlarmTime", true).Alignment = ColumnAlignment.Right;
			AddColumn(new TextColumn(LC.Localizer["AlarmMod.ColAlarmInfo"], 150), "AlarmInfo");
			AddColumn(new UTCColumn(LC.Localizer["AlarmMod.ColDetectTime"], 80), "DetectTime").Alignment = ColumnAlignment.Left;
			// ASP_PO is always offered, FormReportsMap only with the maps module; these are the
			// symbols handled by the two GetParameters overloads.
			AddItemMenu("ASP_PO", true);
			if (AGS.IsMapsModuleLoaded)
			{
				AddItemMenu("FormReportsMap", true);
			}

			if (AGS.IsMapsModuleLoaded)
			{
				if (special)
				{
					// HTMLLines is cached on AGS: the config value, default 4, is read only while
					// it is still 0.
					if (AGS.HTMLLines == 0)
					{
						AGS.HTMLLines = AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
					}
					 
					// Row height is 16 pixels per line for the address lines plus three more; with
					// the default 4 lines that gives 16 * 7 = 112 instead of the designer's 45.
					int lines = AGS.HTMLLines + 3;
					TableView.TableModel.RowHeight = 16 * lines;
					
				}
			}
			TableView.ContextMenuStrip = ContextPopMenu;
			
			// GetParameters reads index values by position (1 StartTime, 2 StopTime, 3 AlarmInfo,
			// 4 IdAlarmType), matching the order added here, so the two must stay in step.
			TableView.IndexNames.Add("IdAlarm");
			TableView.IndexNames.Add("StartTime");
			TableView.IndexNames.Add("StopTime");
			TableView.IndexNames.Add("AlarmInfo");
			TableView.IndexNames.Add("IdAlarmType");
			
			ReportElements.SetTableStyle(BrwsTable);
			// mParams may still be null at this point, in which case the title gets an empty
			// vehicle name until SetContent runs.
			SetReportTitle();
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				 
			}
		}

		public override void ClearContent()
		{
			RasPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		public override void SetContent(IReportParameters param)
		{
			// A parameter object of any other type throws InvalidCastException here.
			mParams = (Torlafen.Kernel.RasPoParamsObj)param;
			
			RasPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RasPoHead.DateTo = mParams.DateStop.ToLocalTime();

			RasPoHead.MainName = mParams.VehicleName;

			this.TableView.BeginUpdate();
			// BeginUpdate/EndUpdate around AddRows makes the table repaint once for the whole
			// ResultTable.
			TableView.AddRows(mReportData.ResultTable);
			this.TableView.EndUpdate();
			SetReportTitle();

			
		}

		void TableView_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.Control) && (e.KeyCode == Keys.A))
			{
				// Ctrl+A selects every row of the table.
				BrwsTable.SelectAllRows();
			}
		}

		public override IReportParameters GetParameters(string symbol, object index)
		{
			if (symbol == "ASP_PO")
			{
				// index must be the row's list of index values; anything else raises
				// ArgumentException.
				if (!(index is IList))
				{
					throw new System.ArgumentException("Parameter \"index\" is not a IList type.");
				}
				IList lst = (IList)index;
				AspPoParamsObj retParams = new AspPoParamsObj();
				// The window is widened by one hour on each side: an alarm from 10:00 to 10:20
				// yields 09:00 to 11:20.
				retParams.DateStart = (DateTime)lst[1];
				retParams.DateStart = retParams.DateStart.AddHours(-1);
				if (lst[2] != System.DBNull.Value)
				{
					retParams.DateStop = (DateTime)lst[2];
					retParams.DateStop = retParams.DateStop.AddHours(1);
				}
				else
				{
					// An alarm with a DBNull stop gets one day less one second from the already
					// shifted start: start 10:00 gives 09:00 to 08:59:59 the next day.
					retParams.DateStop = retParams.DateStart.AddSeconds(86399);
				}
				retParams.MOID = mParams.MOID;
				MeasureObjectsCache moC = AGS.CacheMgr.GetCache(CardFiles.Pojazdy) as MeasureObjectsCache;
				// Without the vehicle or parameter cache no parameters can be built, and the
				// caller receives null.
				if (moC == null)
				{
					return null;
				}
				retParams.VehicleName = moC.GetItem(retParams.MOID).ToString();
				var prCache = AGS.CacheMgr.GetCache(CardFiles.Parametry) as ParametersCache;
				if (prCache == null)
				{
					return null;
				}
				// Keeps each parameter of this vehicle that is a StanSygnalizacja signal or that
				// FormAlarm links to the alarm type at position 4.
				EStandardAlarms alarmType = (EStandardAlarms)lst[4];
				retParams.ParamList = new System.Collections.Generic.List <ParameterObjExt>();
				foreach (ParameterObj prObj in prCache.Items)
				{
					if (prObj.IdMObject == retParams.MOID)
					{
						if (prObj.ParamType == ParamTypes.StanSygnalizacja || FormAlarm(prObj, alarmType))
						{
							retParams.ParamList.Add(new ParameterObjExt(prObj));
						}
					}
				}
				retParams.InitializeParamsLst();
				return retParams;
			}
			else
			{
				return base.GetParameters(symbol, index);
			}
		}

		/// <summary>
		/// Maps an alarm type to the parameter types that belong to it: SpeedLimit matches only
		/// Speed, Group matches StandardData, Speed and StreamingData. An alarm type without a case
		/// returns false, so the caller keeps only its StanSygnalizacja parameters.
		/// </summary>
		bool FormAlarm(ParameterObj obj, EStandardAlarms alarmTpe)
		{
			switch (alarmTpe)
			{
				case EStandardAlarms.Checksum:
				{
					if (obj.ParamType == ParamTypes.DigitalInput)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.Combined:
				{
					if (obj.ParamType == ParamTypes.DigitalInput
						|| obj.ParamType == ParamTypes.CombinedData)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.Extra:
				{
					if (obj.ParamType == ParamTypes.DigitalInput)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.High:
				{
					if (obj.ParamType == ParamTypes.StandardData
						|| obj.ParamType == ParamTypes.Speed)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.LossOfCommunication:
				{
					if (obj.ParamType == ParamTypes.StandardData
						|| obj.ParamType == ParamTypes.Speed)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.Group:
				{
					if (obj.ParamType == ParamTypes.StandardData
						|| obj.ParamType == ParamTypes.Speed
						|| obj.ParamType == ParamTypes.StreamingData)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.GpsRemoteLossOfCommunication:
				{
					if (obj.ParamType == ParamTypes.AnalogDataInput
						|| obj.ParamType == ParamTypes.Speed)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.InputChange:
				{
					if (obj.ParamType == ParamTypes.DigitalInput)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.Low:
				{
					if (obj.ParamType == ParamTypes.Speed
						|| obj.ParamType == ParamTypes.StreamingData)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.SpeedLimit:
				{
					if (obj.ParamType == ParamTypes.Speed)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.NavigationKeys:
				{
					if (obj.ParamType == ParamTypes.ExtendedData
						|| obj.ParamType == ParamTypes.StreamingData)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.PowerSwitch:
				{
					if (obj.ParamType == ParamTypes.Speed)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.SomethingInvalid:
				{
					if (obj.ParamType == ParamTypes.StreamingData)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.UserDefined:
				{
					if (obj.ParamType == ParamTypes.DigitalInput
						|| obj.ParamType == ParamTypes.StreamingData)
					{
						return true;
					}
					break;
				}

				case EStandardAlarms.UserDefinedExt:
				{
					if (obj.ParamType == ParamTypes.DigitalInput
						|| obj.ParamType == ParamTypes.StreamingData)
					{
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds map data for the selected rows; each row with a Tag becomes one route segment
		/// framed in a colour derived from its alarm type.
		/// </summary>
		public override object GetParameters(string symbol, Row[] rows)
		{
			if (symbol == "FormReportsMap")
			{
				List<OneRouteParams> lstParam = new List<OneRouteParams>();
				foreach (Row r in rows)
				{
					if (r.Tag == null)
					{
						continue;
					}
					IList alarmParams = (IList)r.Tag; 
					OneRouteParams item = new OneRouteParams();
					item.Start = (DateTime)alarmParams[1];
					// A DBNull stop value fails the cast and is caught, giving a segment five
					// seconds long from the start time.
					try
					{
						item.Stop = (DateTime)alarmParams[2];
					}
					catch (System.Exception)
					{
						item.Stop = ((DateTime)alarmParams[1]).AddSeconds(5);
					}
					
					// Alarm rows carry no speed or distance, so both are zero.
					item.AvgSpeed = 0.0;
					item.Distance = 0.0;
					item.Desc = (string)alarmParams[3];
					item.FrameColor = GetColor((int)alarmParams[4]);
					lstParam.Add(item);
				}
				Torlafen.Maps.RslotPoMapData mapC = new Torlafen.Maps.RslotPoMapData();
				mapC.MOID = mParams.MOID;
				mapC.VehicleName = mParams.VehicleName;
				MeasureObjectsCache moC = AGS.CacheMgr.GetCache(CardFiles.Pojazdy) as MeasureObjectsCache;
				if (moC == null)
				{
					return null;
				}
				// MeasureObjectsCache supplies the RefName that goes into VehicleRefNr.
				MeasureObjectObj mo = moC.GetItem(mapC.MOID);
				mapC.VehicleRefNr = mo.RefName;
				mapC.RouteData = lstParam;
				return mapC;
			}
			return base.GetParameters(symbol, rows);
		}

		/// <summary>
		/// Seeding Random with the alarm type gives the same sequence each call, so a type always
		/// maps to the same colour. Each channel is drawn from 0 to 254; when the sum exceeds 500,
		/// e.g. 200+180+150=530, a further draw from 1 to 3 picks one channel to set to 0,
		/// darkening the colour.
		/// </summary>
		System.Drawing.Color GetColor(int p)
		{
			System.Random rand = new System.Random(p);
			int r = rand.Next(0, 255);
			int g = rand.Next(0, 255);
			int b = rand.Next(0, 255);
			if ((r + g + b) > 500)
			{
				int choose = rand.Next(1, 4);
				if (choose == 1)
					r = 0;
				if (choose == 2)
					g = 0;
				if (choose == 3)
					b = 0;
			}
			return Color.FromArgb(r, g, b);
		}

		private void SetReportTitle()
		{
			ReportTitle = string.Format("{0} {1}", LC.Localizer["RAS_PO_Label"], mParams != null ? mParams.VehicleName : "");
		}
	} // RasPoTable
} // Torlafen.Alarms
