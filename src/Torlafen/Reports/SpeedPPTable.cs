/*
 * A report view that lays out speed statistics rows, per vehicle, per driver, summary and info, in
 * one grid under a date header. InitContent prepares the grid and column headers, then SetContent
 * takes the parameters, fills the header dates and rebuilds the rows from ReportData.MainList.
 * Each row keeps its source SpeedPPItemRow in Tag, which cell painting, sorting and GetParameters
 * read back. Menu items prepared by SetItemMenu, and a grid double-click, go through
 * MenuItem_Click to GetParameters and then ask the parent report form to open another form for the
 * selected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Reports
{
	public partial class SpeedPPTable : ReportContent, ILocalizable, IFormInitialize
	{
		#region Properties

		/// <summary>
		/// Must be set before SetContent, which reads MainList from it without a null check.
		/// </summary>
		public SpeedPPDataSet	ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		/// <summary>
		/// Replaced by SetContent; GetParameters and SetReportTitle read its dates and RepType.
		/// </summary>
		public SpeedPPParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		#endregion

		#region Types and Definitions

		private		SpeedPPParamsObj	mParams;
		private		SpeedPPDataSet		mReportData;
		
		/// <summary>
		/// Header texts that RefreshColumnsNames swaps between the first two columns.
		/// </summary>
		private		const	 string		Vehicle		= "Pojazd";
		private		const	 string		Driver		= "Kierowca";

		#endregion

		#region Constructors

		/// <summary>
		/// Header is assigned before Localize so the header control is already linked when texts
		/// are applied.
		/// </summary>
		public SpeedPPTable()
		{
			InitializeComponent();

			Header = SpeedPPHead;

			Localize();
		}

		/// <summary>
		/// With a parent, the header's label and header area are hidden, which the parameterless
		/// constructor does not do.
		/// </summary>
		public SpeedPPTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();

			Header = SpeedPPHead;

			SpeedPPHead.ShowLabelName(false);
			SpeedPPHead.HideHeader();

			Localize();
		}

		#endregion

		/// <summary>
		/// ClearContent already refreshes headers, but only with the old flags, so the config value
		/// is stored by SetColumnsNames and RefreshColumnsNames runs again. If the setting is
		/// missing it defaults to true, giving the 20 km/h texts; the first column always gets the
		/// vehicle header here.
		/// </summary>
		public override bool InitContent()
		{
			Header	= SpeedPPHead;

			SetReportTitle();

			this.ClearContent();

			SetProgrammaticSort();

			Grid.InitiateExtension();	
			
			GridTable = Grid;

			bool twenty		= AGS.Config.GetValue(@"/Reports/SpeedPP/Over20Limit", true);
			
			SetColumnsNames(twenty, true);

			RefreshColumnsNames();

			return true;
		}

		/// <summary>
		/// Both default to true, so headers read 20 km/h and vehicle-first until SetColumnsNames
		/// changes them.
		/// </summary>
		private bool						IsTwentyKmh		= true;
		private bool						IsVehicles		= true;

		private void RefreshColumnsNames()
		{
			// For example IsTwentyKmh false gives "... o ponad 50 km/h ..." in all four overspeed
			// headers.
			string limit = IsTwentyKmh ? "20" : "50";
			ColOverSpeedCnt20BA.HeaderText		= String.Format(@"Ilość przekroczeń dozwolonej prędkości o ponad {0} km/h w terenie zabudowanym ", limit);
			ColOverSpeedCnt20nBA.HeaderText		= String.Format(@"Ilość przekroczeń dozwolonej prędkości o ponad {0} km/h poza terenem zabudowanym ", limit);
			ColOverSpeedLen20BA.HeaderText		= String.Format(@"Dystans przekroczeń dozwolonej prędkości o ponad {0} km/h w terenie zabudowanym ", limit);
			ColOverSpeedLen20nBA.HeaderText		= String.Format(@"Dystans przekroczeń dozwolonej prędkości o ponad {0} km/h poz terenem zabudowanym ", limit);

			// The first two column headers are always swapped as a pair, so they match the order
			// the row fillers use.
			ColumnCar.HeaderText				= IsVehicles ? Vehicle : Driver;
			ColWorker.HeaderText				= IsVehicles ? Driver : Vehicle;
		}

		/// <summary>
		/// Only stores the flags; headers change on the next RefreshColumnsNames, run by
		/// ClearContent or InitContent.
		/// </summary>
		public void SetColumnsNames(bool twenty, bool vehicles)
		{
			IsTwentyKmh			= twenty;

			IsVehicles			= vehicles;		
		}

		/// <summary>
		/// If the named form is not found the item is left unchanged. Tag ends up as an ExtraTag
		/// holding the form info and the special value, which is what MenuItem_Click casts it to.
		/// Each call adds another Click subscription, so one call per item keeps the handler from
		/// running twice.
		/// </summary>
		private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
		{
			FormInfo fInfo		= AGS.GetFormByName(report);
			if (fInfo == null)
				return;

			item.Text			= fInfo.MenuItemName;
			item.Image			= fInfo.Image;
			item.Tag			= fInfo;
			item.Click			+= MenuItem_Click;

			// itemText must not be null; the shorter overload passes an empty string.
			if (itemText.Length > 0)
				item.Text		+= itemText;

			ExtraTag ext		= new ExtraTag(fInfo, special);
			item.Tag			= ext;

			// A bold font marks the default item, the one a double-click also opens when it is
			// MIRep1.
			if (isDefault)
				item.Font		= new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
			else
				item.Font		= new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
		}

		private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
		{
			SetItemMenu(item, report, isDefault, @"", null);
		}
		/// <summary>
		/// With no selected row the index stays -1, and GetParameters then falls back to the base
		/// class parameters.
		/// </summary>
		private void MenuItem_Click(object sender, EventArgs e)
		{
			int i		= -1;
			if (Grid.SelectedRows.Count > 0)
			{
				i		= Grid.SelectedRows[0].Index;
			}

			ToolStripItem item		= sender as ToolStripItem;
			if (item == null) return;
			if (item.Tag == null) return;

			ExtraTag et				= (ExtraTag) item.Tag;

			FormInfo fInfo			= et.FormInfo;
			if (fInfo != null)
			{
				// A null result means the row cannot feed that form, so nothing is opened and no
				// access message is shown.
				object prms			= this.GetParameters(fInfo.UniqName, i, et.SpecialParams);
				if (prms == null) return;

				if (!AGS.Glob.User.HasAccessToForm(fInfo))
				{
					TorlafenMessageBox.Show(LC.Localizer[@"Common.NoPrivilages"], LC.Localizer[@"Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return;
				}

				// The new form is opened by messaging the parent report form, passing this
				// plugin's form id, the target form id and the parameters.
				ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.NewForm, ((IFormPlugin)ParentForm).Info.IdForm, fInfo.IdForm, prms));
			}
		}
		/// <summary>
		/// Every column, including those the designer left on automatic sorting, is set to
		/// programmatic so header clicks sort only through Grid_ColumnHeaderMouseClick.
		/// </summary>
		public void SetProgrammaticSort()
		{
			foreach (DataGridViewColumn col in Grid.Columns)
			{
				col.SortMode	= DataGridViewColumnSortMode.Programmatic;
			}
		}

		public void FilterData(string txt)
		{
			return;
		}
		/// <summary>
		/// The value is read in tenths of a percent: for example 456 becomes 45.6 and is shown as
		/// "45.6 %".
		/// </summary>
		private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
		{
			DataGridViewProgressBarXColumn col	= sender as DataGridViewProgressBarXColumn;
			if (col != null)
			{
				double value					= Convert.ToDouble(col.Value);
				value							/= 10.0;
				col.Text						= value.ToString(@"F1") + @" %";
				col.ColorTable					= DevComponents.DotNetBar.eProgressBarItemColor.Normal;
			}
		}
		#region ILocalizable Members

		public override void Localize()
		{
			// Without a localizer the header keeps the designer's text.
			if (LC.Localizer == null)
				return;

 			// header info
			SpeedPPHead.MainDescName	= LC.Localizer[@"StdReports.OrgUnitShort"];

		}

		#endregion
		#region Set and Get Conteng

		/// <summary>
		/// Grid rows are not removed here; ShowResult clears them when new content arrives.
		/// </summary>
		public override void ClearContent()
		{
			SpeedPPHead.ClearContent();

			RefreshColumnsNames();
		}

		/// <summary>
		/// The cast throws if param is not a SpeedPPParamsObj. The header shows local times, while
		/// mParams keeps the original values that GetParameters forwards. The title is set last so
		/// its suffix follows the new RepType.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			mParams							= (SpeedPPParamsObj) param;
			SpeedPPHead.DateFrom			= mParams.DateStart.ToLocalTime();
			SpeedPPHead.DateTo				= mParams.DateStop.ToLocalTime();

			SpeedPPHead.MainName			= @"";
			
			ShowResult(mReportData.MainList, @"");

			SetReportTitle();
		}

		/// <summary>
		/// The filter argument is not read. Rows appear in list order, and row types outside the
		/// five cases are skipped.
		/// </summary>
		private void ShowResult(List<SpeedPPItemRow> list, string filter)
		{
			Grid.PerformLayout();
			Grid.Rows.Clear();

			foreach (SpeedPPItemRow item in list)
			{
				switch (item.RowType)
				{
					case ERowType.Group:
						FillCarRow(item);
						break;
					
					case ERowType.EmptyRow:
						FillEmptyRow(item);
						break;
					
					case ERowType.SubRow:
						FillWorkerRow(item);
						break;
						
					case ERowType.Summary:
						FillSumRow(item);
						break;

					case ERowType.Info:
						FillInfoRow(item);
						break;
				}
			}

			Grid.ResumeLayout();
			// The grid ends in FullRowSelect, the mode the designer sets.
			Grid.SelectionMode	= DataGridViewSelectionMode.RowHeaderSelect;
			Grid.SelectionMode	= DataGridViewSelectionMode.FullRowSelect;
		}

		/// <summary>
		/// Same columns as FillCarRow except the first two: the GetWoName value goes first and the
		/// GetMoName value second. Missing values show as empty cells; lengths and maximum speed
		/// use one decimal and the speed limit none, with the current culture's separator, so
		/// 12.345 km shows as 12.3 or 12,3.
		/// </summary>
		private void FillWorkerRow(SpeedPPItemRow item)
		{
			int idx= Grid.Rows.Add();
			DataGridViewRow row	= Grid.Rows[idx];
			DataGridViewCellStyle style	= new DataGridViewCellStyle();
			
				float fSize								= 8.25F;
				style.Font								= new Font(Grid.Font.FontFamily.Name, fSize);
 			row.DefaultCellStyle	= style;
			row.Height				= GetRowHeight();

			Grid.Rows[idx].Cells[0].Value					= item.GetWoName();
			Grid.Rows[idx].Cells[1].Value					= item.GetMoName();
			Grid.Rows[idx].Cells[2].Value					= item.GetColOrgUnit();
			Grid.Rows[idx].Cells[3].Value					= item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false): @"";
			Grid.Rows[idx].Cells[4].Value					= item.RoutesLen.HasValue ? String.Format(@"{0:F1}", item.RoutesLen.Value) : @"";
			Grid.Rows[idx].Cells[5].Value					= item.SpeedLimit.HasValue ? String.Format(@"{0:F0}", item.SpeedLimit.Value) : @"";
			Grid.Rows[idx].Cells[6].Value					= item.OSLimitCnt.HasValue ? item.OSLimitCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[7].Value					= item.OSLTime.HasValue ? AGS.TimeSpanFormat(item.OSLTime.Value, true, false): @"";
			Grid.Rows[idx].Cells[8].Value					= item.OSLLen.HasValue ? String.Format(@"{0:F1}", item.OSLLen.Value) : @"";
			Grid.Rows[idx].Cells[9].Value					= item.GetOSLAvgSpeedStr();
			Grid.Rows[idx].Cells[10].Value					= item.MaxSpeed.HasValue ? String.Format(@"{0:F1}", item.MaxSpeed.Value) : @"";
			Grid.Rows[idx].Cells[11].Value					= item.BulidAreaCnt.HasValue ? item.BulidAreaCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[12].Value					= item.BulidAreaLen.HasValue ? String.Format(@"{0:F1}", item.BulidAreaLen.Value) : @"";
			Grid.Rows[idx].Cells[13].Value					= item.NoBulidAreaCnt.HasValue ? item.NoBulidAreaCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[14].Value					= item.NoBulidAreaLen.HasValue ? String.Format(@"{0:F1}", item.NoBulidAreaLen.Value) : @"";

			Grid.Rows[idx].Tag								= item;
		}
		/// <summary>
		/// The GetMoName value goes in the first column and the GetWoName value in the second,
		/// matching the vehicle-first headers.
		/// </summary>
		private void FillCarRow(SpeedPPItemRow item)
		{
			int idx= Grid.Rows.Add();
			DataGridViewRow row	= Grid.Rows[idx];
			DataGridViewCellStyle style	= new DataGridViewCellStyle();
			
				float fSize								= 8.25F;
				style.Font								= new Font(Grid.Font.FontFamily.Name, fSize);
 			row.DefaultCellStyle	= style;
			row.Height				= GetRowHeight();

			Grid.Rows[idx].Cells[0].Value					= item.GetMoName();
			Grid.Rows[idx].Cells[1].Value					= item.GetWoName();
			Grid.Rows[idx].Cells[2].Value					= item.GetColOrgUnit();
			Grid.Rows[idx].Cells[3].Value					= item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false): @"";
			Grid.Rows[idx].Cells[4].Value					= item.RoutesLen.HasValue ? String.Format(@"{0:F1}", item.RoutesLen.Value) : @"";
			Grid.Rows[idx].Cells[5].Value					= item.SpeedLimit.HasValue ? String.Format(@"{0:F0}", item.SpeedLimit.Value) : @"";
			Grid.Rows[idx].Cells[6].Value					= item.OSLimitCnt.HasValue ? item.OSLimitCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[7].Value					= item.OSLTime.HasValue ? AGS.TimeSpanFormat(item.OSLTime.Value, true, false): @"";
			Grid.Rows[idx].Cells[8].Value					= item.OSLLen.HasValue ? String.Format(@"{0:F1}", item.OSLLen.Value) : @"";
			Grid.Rows[idx].Cells[9].Value					= item.GetOSLAvgSpeedStr();
			Grid.Rows[idx].Cells[10].Value					= item.MaxSpeed.HasValue ? String.Format(@"{0:F1}", item.MaxSpeed.Value) : @"";
			Grid.Rows[idx].Cells[11].Value					= item.BulidAreaCnt.HasValue ? item.BulidAreaCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[12].Value					= item.BulidAreaLen.HasValue ? String.Format(@"{0:F1}", item.BulidAreaLen.Value) : @"";
			Grid.Rows[idx].Cells[13].Value					= item.NoBulidAreaCnt.HasValue ? item.NoBulidAreaCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[14].Value					= item.NoBulidAreaLen.HasValue ? String.Format(@"{0:F1}", item.NoBulidAreaLen.Value) : @"";

			Grid.Rows[idx].Tag								= item;
		}

		/// <summary>
		/// A summary row puts its row name in the first column, leaves the second empty and takes
		/// its background from AGS.Const.
		/// </summary>
		private void FillSumRow(SpeedPPItemRow item)
		{
			int idx= Grid.Rows.Add();
			DataGridViewRow row	= Grid.Rows[idx];
			DataGridViewCellStyle style	= new DataGridViewCellStyle();

				float fSize								= 8.25F;
				style.Font								= new Font(Grid.Font.FontFamily.Name, fSize);
				style.BackColor							= AGS.Const.SumRowReportTableColor;
 			row.DefaultCellStyle						= style;
			row.Height									= GetRowHeight();

			Grid.Rows[idx].Cells[0].Value						= item.GetRowName();
			Grid.Rows[idx].Cells[1].Value						= @"";
			Grid.Rows[idx].Cells[2].Value						= item.GetColOrgUnit();
			Grid.Rows[idx].Cells[3].Value						= item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : @"";
			Grid.Rows[idx].Cells[4].Value						= item.RoutesLen.HasValue ? String.Format(@"{0:F1}", item.RoutesLen.Value) : @"";
			Grid.Rows[idx].Cells[5].Value						= item.SpeedLimit.HasValue ? String.Format(@"{0:F0}", item.SpeedLimit.Value) : @"";
			Grid.Rows[idx].Cells[6].Value						= item.OSLimitCnt.HasValue ? item.OSLimitCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[7].Value						= item.OSLTime.HasValue ? AGS.TimeSpanFormat(item.OSLTime.Value, true, false) : @"";
			Grid.Rows[idx].Cells[8].Value						= item.OSLLen.HasValue ? String.Format(@"{0:F1}", item.OSLLen.Value) : @"";
			Grid.Rows[idx].Cells[9].Value						= item.GetOSLAvgSpeedStr();
			Grid.Rows[idx].Cells[10].Value						= item.MaxSpeed.HasValue ? String.Format(@"{0:F1}", item.MaxSpeed.Value) : @"";
			Grid.Rows[idx].Cells[11].Value						= item.BulidAreaCnt.HasValue ? item.BulidAreaCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[12].Value						= item.BulidAreaLen.HasValue ? String.Format(@"{0:F1}", item.BulidAreaLen.Value) : @"";
			Grid.Rows[idx].Cells[13].Value						= item.NoBulidAreaCnt.HasValue ? item.NoBulidAreaCnt.Value.ToString() : @"";
			Grid.Rows[idx].Cells[14].Value						= item.NoBulidAreaLen.HasValue ? String.Format(@"{0:F1}", item.NoBulidAreaLen.Value) : @"";

			Grid.Rows[idx].Tag									= item;
		}

		/// <summary>
		/// Every filled row uses this height; empty rows keep the grid default.
		/// </summary>
		private int GetRowHeight()
		{
			return 26;
		}
		/// <summary>
		/// Only the first cell gets text; left and right borders are removed in Grid_CellPainting
		/// so the row reads as one band.
		/// </summary>
		private void FillInfoRow(SpeedPPItemRow item)
		{
			int idx											= Grid.Rows.Add();
			DataGridViewRow row								= Grid.Rows[idx];
			DataGridViewCellStyle style						= new DataGridViewCellStyle();

 			style.BackColor									= AGS.Const.InfoRowReportTableColor;
			style.Font										= new Font(this.Grid.Font.FontFamily.Name, 7.0F, FontStyle.Bold);
			row.DefaultCellStyle							= style;
			row.Height										= GetRowHeight();
			
			DataGridViewCellStyle ncStyle					= new DataGridViewCellStyle();
			ncStyle.Alignment								= DataGridViewContentAlignment.MiddleLeft;
			ncStyle.Format									= "F2";
			ncStyle.SelectionBackColor						= Color.Red;

			row.Cells[0].Style								= ncStyle;
			Grid.Rows[idx].Cells[0].Value					= item.GetRowName();
			Grid.Rows[idx].Tag								= item;
		}

		/// <summary>
		/// Only the Tag is set, so painting can find the row type and drop its side borders.
		/// </summary>
		private void FillEmptyRow(SpeedPPItemRow item)
		{
			int idx= Grid.Rows.Add();
			Grid.Rows[idx].Tag								= item;
		}
		#endregion

		/// <summary>
		/// index must be a boxed int; -1 goes to the base class without the special value. Any
		/// other value must be a valid row index, or the row lookup throws.
		/// </summary>
		public object GetParameters(string symbol, object index, object special)
		{
			if ((int)index == -1)
				return base.GetParameters(symbol, index);

			// Current selected item
			SpeedPPItemRow item = Grid.Rows[(int)index].Tag as SpeedPPItemRow;
			if (item == null)
				return null;
			
			if (symbol == @"RSLOT_PO")
			{
				// Only rows of one vehicle (a vehicle's total, a driver's vehicle) give parameters. For
				// other rows this returns null, and MenuItem_Click then opens nothing.
				if (item == null || (item.RowType != ERowType.SubRow && (item.RowType != ERowType.Group || item.RepType != SpeedPPRepType.Vehicles)))
					return null;

				return new RslotPoParamsObj
				{
					DateStart		= mParams.DateStart,
					DateStop		= mParams.DateStop,
					MOID			= item.IdMo,
					VehicleName		= item.GetMoName()
				};
			}

			// Same row rule as RSLOT_PO: a driver sub-row, or a group row of a vehicles report.
			if (symbol == @"ASP_PO")
			{
				if (item == null || (item.RowType != ERowType.SubRow && (item.RowType != ERowType.Group || item.RepType != SpeedPPRepType.Vehicles)))
					return null;
				
				AspPoParamsObj prmObj		= new AspPoParamsObj();
				prmObj.MOID					= item.IdMo;
				prmObj.VehicleName			= item.GetMoName();
				prmObj.DateStart			= mParams.DateStart;
				prmObj.DateStop				= mParams.DateStop;

				// Adding params
				ParametersCache prmCache	= AGS.CacheMgr.GetCache(DataTypes.CardFiles.Parameters) as ParametersCache;
				// Without the parameter cache no parameters object can be built, so null is
				// returned and nothing opens.
				if (prmCache == null)
					return null;
				
				prmObj.ParamList			= new List<ParameterObjExt>();
				foreach (ParameterObj prm in prmCache.Items)
				{
					if (prm.IdMObject == prmObj.MOID)
					{
						// For the row's vehicle, OBD_ENGPELO and OBD_HSC parameters are taken in
						// every case, while OBD_SPEED ones only when the upper-cased name contains
						// LPG or PB.
						if (prm.ParamType == ParamTypes.OBD_ENGPELO || prm.ParamType == ParamTypes.OBD_HSC)
						{
							prmObj.ParamList.Add(new ParameterObjExt(prm));
						}
						if (prm.ParamType == ParamTypes.OBD_SPEED)
						{
							if (prm.Name.ToUpper().Contains(@"LPG") || prm.Name.ToUpper().Contains(@"PB"))
							{
								prmObj.ParamList.Add(new ParameterObjExt(prm));
							}
						}
					}
				}

				prmObj.InitializeParamsLst();
				return prmObj;
			}
			// Any symbol other than the two handled ones yields null.
			return null;

		}

		/// <summary>
		/// A double-click acts like the first menu item, on the currently selected row; if MIRep1
		/// has no Tag yet, nothing happens.
		/// </summary>
		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			MenuItem_Click(MIRep1, null);
		}

		/// <summary>
		/// Clicking a header sorts ascending first, then flips between descending and ascending;
		/// AllowUserToAddRows is true only while the sort runs.
		/// </summary>
		private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			Grid.AllowUserToAddRows		= true;
			DataGridViewColumn column	= Grid.Columns[e.ColumnIndex];
			SortOrder order				= column.HeaderCell.SortGlyphDirection;
			
			switch (order)
			{
				case SortOrder.None:
					column.HeaderCell.SortGlyphDirection	= SortOrder.Ascending;
					break;
				case SortOrder.Ascending:
					column.HeaderCell.SortGlyphDirection	= SortOrder.Descending;
					break;
				case SortOrder.Descending:
					column.HeaderCell.SortGlyphDirection	= SortOrder.Ascending;
					break;
				default:
					column.HeaderCell.SortGlyphDirection	= SortOrder.Ascending;
					break;
			}
			
			// Other columns lose their glyph so only the sorted column shows a direction.
			foreach (DataGridViewColumn col in Grid.Columns)
			{
				if (!col.Name.Equals(column.Name))
				{
					col.HeaderCell.SortGlyphDirection		= SortOrder.None;
				}
			}

			Grid.Sort(new RowComparerSpeedPPTable(column.HeaderCell.SortGlyphDirection, column));		
			Grid.AllowUserToAddRows		= false;
		}

		private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Header cells have row index -1 and are skipped.
			if (e.RowIndex < 0 || e.RowIndex >= Grid.Rows.Count)
				return;

			SpeedPPItemRow item			= Grid.Rows[e.RowIndex].Tag as SpeedPPItemRow;
			if (item != null)
			{
				if (item.RowType == ERowType.Info)
				{
					e.AdvancedBorderStyle.Right						= DataGridViewAdvancedCellBorderStyle.None;
					e.AdvancedBorderStyle.Left						= DataGridViewAdvancedCellBorderStyle.None;
				}

				if (item.RowType == ERowType.EmptyRow)
				{
					e.AdvancedBorderStyle.Right						= DataGridViewAdvancedCellBorderStyle.None;
					e.AdvancedBorderStyle.Left						= DataGridViewAdvancedCellBorderStyle.None;				
				}
			}
		}

		/// <summary>
		/// Without parameters only the localized title is shown; a Workers report gets the driver
		/// suffix and every other type the vehicle suffix.
		/// </summary>
		private void SetReportTitle()
		{
			string title					= @"";
			if (mParams != null)
			{
				title = mParams.RepType == SpeedPPRepType.Workers ? @" dla kierowców " : @" dla pojazdów ";
			}

			ReportTitle						= string.Format(@"{0}{1}", LC.Localizer[@"StdReports.SPEED_PP_Title"], title);
		}

	}
}
