/*
 * Shows the frames downloaded from one device as a virtual list with one column per chosen
 * parameter, plus a two-series chart, difference marking between two parameters and CSV export.
 * BTN_GetData asks DiagConn for the device's data. OnDevFramesReceive takes only messages for
 * SerialNumber, hands the bytes to the view model on the UI thread and calls LoadFrames, which
 * fills FilteredFrames for the frame list. One ParamViewInfo per parameter is shared by the
 * parameter list, the frame column Tags and the comparison combos, so Checked, ColumnIndex and
 * ColumnWidth changed through any of them show everywhere. InitContent must run before use and
 * ClearContent on close, and the chosen parameters and frame filters are saved under the view
 * model's Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using Torlafen.Service.Devices;
using DevComponents.DotNetBar;
using Steema.TeeChart.Styles;
using WeifenLuo.WinFormsUI.Docking;
using Shared.Communication3;
using Torlafen.Utils;

namespace Torlafen.Service
{
	public class FRMDeviceFramesContent : DockContent, IFormInitialize, ILocalizable
	{
		/// <summary>
		/// Has the same signature as the frame message handler, so BeginInvoke can call
		/// OnDevFramesReceive again with the same two arguments.
		/// </summary>
		private delegate void DevFramesDelegate(MSG_DevDataFilter option, byte[] devData);
		/// <summary>
		/// Holds the view state of one frame parameter. One instance per parameter lives in
		/// ParamInfoList and is referenced from FilteredParamInfoList, the column Tags and the
		/// comparison combos.
		/// </summary>
		private class ParamViewInfo : IEquatable<ParamViewInfo>
		{
			public readonly IFrameParameter ParameterInfo;
			/// <summary>
			/// -1 means no column in the frame list. Int32.MaxValue means just checked and waiting
			/// for renumbering. Any other value is a display position counted from
			/// DynamicColStartIndex.
			/// </summary>
			public int ColumnIndex { get; set; }
			/// <summary>
			/// The 60 pixel default holds until the user resizes the column or ReadParamConfig
			/// restores a saved width.
			/// </summary>
			public int ColumnWidth { get; set; }
			/// <summary>
			/// Decides whether the parameter is saved to config, offered in the comparison combos
			/// and written to the CSV export.
			/// </summary>
			public bool Checked { get; set; }
			/// <summary>
			/// Sets the text color of the row in the parameter list. MarkExistingParams sets it to
			/// blue, and ClearParamMark resets it to black.
			/// </summary>
			public Color MarkColor { get; set; }
			public ParamViewInfo(IFrameParameter parameterInfo)
			{
				this.ParameterInfo = parameterInfo;
				this.ColumnIndex = -1;
				this.ColumnWidth = 60;
				this.MarkColor = Color.Black;
			}
			/// <summary>
			/// Equality and hash use ParamKey only. Two entries that differ only in Bitmask compare
			/// equal, which affects combo selection restore. ReadParamConfig matches on key and
			/// bitmask explicitly.
			/// </summary>
			public bool Equals(ParamViewInfo other)
			{
				return other != null && ParameterInfo.ParamKey.Equals(other.ParameterInfo.ParamKey);
			}
			public override string ToString()
			{
				return ParameterInfo.ToString();
			}
			public override bool Equals(object obj)
			{
				return this.Equals(obj as ParamViewInfo);
			}
			public override int GetHashCode()
			{
				// Uses ParamKey, as Equals does, so equal objects share a hash code.
				return this.ParameterInfo.ParamKey.GetHashCode();
			}
		}
		public Form ParentForm;
		private ulong SerialNumberValue;
		/// <summary>
		/// Besides showing the number in the header label, the decimal string of this value filters
		/// incoming frame messages and goes into the download request.
		/// </summary>
		public ulong SerialNumber
		{
			get => SerialNumberValue;
			set
			{
				SerialNumberValue = value;
				this.L_SerialNumber.Text = "<div align=\"center\"><h3><b>" + value.ToString() + "</b></h3></div>";
			}
		}
		/// <summary>
		/// Column 0 holds the direction arrow. Parameter columns and their ColumnIndex values start
		/// here.
		/// </summary>
		private const int DynamicColStartIndex = 1;
		/// <summary>
		/// Holds every parameter of the current subtype, sorted by key and then by bitmask.
		/// SetParamsList rebuilds it with new objects, which drops any Checked state not restored
		/// from config.
		/// </summary>
		private readonly List<ParamViewInfo> ParamInfoList = new List<ParamViewInfo>();
		/// <summary>
		/// Backs the virtual rows of LVE_Params, so LVE_Params.VirtualListSize must always equal
		/// its Count.
		/// </summary>
		private readonly List<ParamViewInfo> FilteredParamInfoList = new List<ParamViewInfo>();
		/// <summary>
		/// Backs the virtual rows of LVE_Frames. It is replaced only by LoadFrames and emptied when
		/// a new download is accepted.
		/// </summary>
		private readonly List<FrameViewItem> FilteredFrames = new List<FrameViewItem>();
		private readonly IFrameViewModel ViewModel;
		/// <summary>
		/// SetChartCombo ends in RefreshChart, which clears this flag during InitContent. After
		/// that, only an accepted download sets it again.
		/// </summary>
		private bool ChartShouldRefresh = true;

		/// <summary>
		/// Only stores the view model and builds the controls. Lists, columns, config and
		/// subscriptions are set up later by InitContent.
		/// </summary>
		public FRMDeviceFramesContent(IFrameViewModel viewModel)
		{
			this.ViewModel = viewModel;
			InitializeComponent();
			this.BtnFind.Image = Torlafen.ResData.Properties.Resources.magnifier16;
			this.BtnClear.Image = Torlafen.ResData.Properties.Resources.Delete16grey;
		}

		public void Localize()
		{
		}

		#region IFormInitialize Members

		public bool InitContent()
		{
			// The event carries data for every device. OnDevFramesReceive drops messages for other
			// serial numbers.
			DiagConn.DevFramesMessageEvent += OnDevFramesReceive;

			// Order matters. SetParamsList reads the selected subtype, so the subtype combo is
			// filled first. ReadConfig matches saved Ids against the frame type list, so that list
			// is filled first. SetColumns uses the column indices restored by ReadConfig.
			SetDeviceSubtypesCombo();
			SetParamsList();
			SetFrameTypeList();

			ReadConfig();
			SetColumns();

			// Setting From first fires DTI_From_ValueChanged against the designer's To value. To
			// is then set explicitly, so the range ends as the two-hour preset.
			this.DTI_From.Value = DateTime.Now.AddHours(-2);
			this.DTI_To.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

			// Runs after ReadConfig, so the combos list the parameters whose Checked state was
			// restored. Setting the threshold to 1 fires II_Diff_MinD_ValueChanged, which only
			// switches marking off.
			SetDiffCombo();
			this.II_Diff_MinD.Value = 1;

			SetChartCombo();

			// Subscribed last, so selecting the first subtype during setup does not trigger a full
			// reload.
			this.CBE_DeviceSubtype.SelectedValueChanged += CBE_DeviceSubtype_SelectedValueChanged;

			// Always reports success.
			return true;
		}

		public void ClearContent()
		{
			// Unsubscribing stops a closed window from handling frame messages.
			DiagConn.DevFramesMessageEvent -= OnDevFramesReceive;
		}

		#endregion

		#region Config Changed

		private bool IsCfgReading;

		private void ReadConfig()
		{
			// While set, SaveConfig and the filter handlers ignore the programmatic check changes
			// below. This prevents a half-read config from being saved back.
			IsCfgReading = true;

			ReadParamConfig();

			// The path includes ViewModel.Name, so each view model keeps its own frame filter
			// selection.
			var frmNode = Config.SelectSingleNode("/Main/Diagnostic/" + ViewModel.Name + "/SelectedFramesTypes");
			if (frmNode == null)
			{
				// With no saved node, only frames received from the device are shown. Setting
				// Checked fires FF_CheckedChanged, which returns at once while IsCfgReading is
				// set.
				ChB_FF_Received.Checked = true;
			}
			else
			{
				// Every entry must parse as an integer. -1, -2 and -3 set the three check boxes.
				// Other values are looked up by frame type Id, and a value with no match checks
				// nothing.
				var list = frmNode.InnerText.Split(',');
				foreach (string txt in list)
				{
					int id = Int32.Parse(txt);
					switch (id)
					{
					case -1:
						ChB_FF_All.Checked = true;
						continue;
					case -2:
						ChB_FF_Received.Checked = true;
						continue;
					case -3:
						ChB_FF_Sent.Checked = true;
						continue;
					}
					for (int i = 0; i < ChBL_FF_FrameTypes.Items.Count; i++)
					{
						FrameTypeInfo item = (FrameTypeInfo)ChBL_FF_FrameTypes.Items[i];
						if (item.Id == id)
						{
							// SetItemChecked raises ItemCheck, whose handler also returns early
							// while IsCfgReading is set.
							ChBL_FF_FrameTypes.SetItemChecked(i, true);
							break;
						}
					}
				}
			}

			// Cleared only after every box is set, so later user changes reload the frames and
			// save the config again.
			IsCfgReading = false;
		}

		private void ReadParamConfig()
		{
			// Each ParamInfo node has Key, an optional BM that defaults to 0, a column index CI
			// and a width CW. The method only sets Checked to true and clears nothing, so it
			// relies on SetParamsList having just built unchecked objects.
			var list = Config.SelectNodes("/Main/Diagnostic/" + ViewModel.Name + "/SelectedParams/ParamInfo");

			if (list != null)
			{
				foreach (XmlNode node in list)
				{
					if (node.Attributes != null)
					{
						try
						{
							int pKey = Int32.Parse(node.Attributes["Key"].Value);
							ulong bitMask = 0;
							if (node.Attributes["BM"] != null)
							{
								bitMask = UInt64.Parse(node.Attributes["BM"].Value);
							}
							// Saved entries for parameters missing from the current subtype are
							// skipped. Malformed entries are dropped silently by the catch below.
							ParamViewInfo pvInfo = ParamInfoList.FirstOrDefault(item => item.ParameterInfo.ParamKey == pKey && item.ParameterInfo.Bitmask == bitMask);
							if (pvInfo == null)
							{
								continue;
							}
							// Checked is set before CI and CW are parsed. An entry whose CI does
							// not parse stays checked with ColumnIndex -1, and one whose CW does
							// not parse keeps width 60.
							pvInfo.Checked = true;
							// Gaps in saved indices do no harm, because SetColumns renumbers them
							// through PrepareParametersToDisplay.
							pvInfo.ColumnIndex = Int32.Parse(node.Attributes["CI"].Value);
							pvInfo.ColumnWidth = Int32.Parse(node.Attributes["CW"].Value);
						}
						catch {}
					}
				}
			}
		}

		private void SaveConfig()
		{
			if (this.IsCfgReading)
			{
				return;
			}

			// The SelectedParams node is written with an empty value and then fetched again, so
			// the ParamInfo children below are created under it.
			Config.PutValue("/Main/Diagnostic/" + ViewModel.Name + "/SelectedParams", "");
			var spRootNode = Config.SelectSingleNode("/Main/Diagnostic/" + ViewModel.Name + "/SelectedParams");

			// Only checked parameters are written. BM is always written, even when it is 0, so
			// ReadParamConfig can match key and bitmask exactly.
			foreach (ParamViewInfo pvInfo in this.ParamInfoList)
			{
				if (pvInfo.Checked)
				{
					var paramInfoNode = Config.CreateNode(spRootNode, XmlNodeType.Element, "ParamInfo");
					Config.CreateAttribute(paramInfoNode, "Key", pvInfo.ParameterInfo.ParamKey.ToString());
					Config.CreateAttribute(paramInfoNode, "BM", pvInfo.ParameterInfo.Bitmask.ToString());
					Config.CreateAttribute(paramInfoNode, "CI", pvInfo.ColumnIndex.ToString());
					Config.CreateAttribute(paramInfoNode, "CW", pvInfo.ColumnWidth.ToString());
				}
			}

			// "-10" always leads the saved list, so the node exists even when no box is checked.
			// ReadConfig then skips its default of checking Received. The switch ignores -10, and
			// it matches a frame type only if one has that Id.
			var frmVal = "-10";
			if (ChB_FF_All.Checked)
			{
				frmVal += ",-1";
			}
			if (ChB_FF_Received.Checked)
			{
				frmVal += ",-2";
			}
			if (ChB_FF_Sent.Checked)
			{
				frmVal += ",-3";
			}
			foreach (FrameTypeInfo item in ChBL_FF_FrameTypes.CheckedItems)
			{
				frmVal += "," + item.Id;
			}
			Config.PutValue("/Main/Diagnostic/" + ViewModel.Name + "/SelectedFramesTypes", frmVal);

			// Runs after every column move, width change, check change and filter change, apart
			// from changes made while IsCfgReading is set.
			Config.SaveConfig();
		}
		#endregion

		#region Init UI

		private void SetParamsList()
		{
			// The old ParamViewInfo objects are dropped here. Column tags and combo items keep
			// pointing at them until SetColumns and the combo rebuilds run.
			this.ParamInfoList.Clear();
			int subtype = GetSelectedSubtype();
			var list = ViewModel.GetFrameParams(subtype);
			this.ParamInfoList.AddRange(list.Select(x => new ParamViewInfo(x))
										.OrderBy(x => x.ParameterInfo.ParamKey)
										.ThenBy(x => x.ParameterInfo.Bitmask));
			// Rebuilds the visible list with the current search text, so a search typed earlier
			// stays applied after a subtype change.
			FilterParametersList();
		}

		/// <summary>
		/// Returns 0 when the device type has no subtypes and the combo is hidden.
		/// </summary>
		private int GetSelectedSubtype()
		{
			// SelectedItem is null when the combo has no items.
			var selItem = CBE_DeviceSubtype.SelectedItem;
			if (selItem is DeviceSubtype deviceSubtype)
			{
				return deviceSubtype.Subtype;
			}
			return 0;
		}

		private void SetDeviceSubtypesCombo()
		{
			// Called only from InitContent, before the SelectedValueChanged handler is attached,
			// so selecting index 0 does not reload anything.
			this.CBE_DeviceSubtype.Items.Clear();
			var subtypes = ViewModel.GetDeviceSubtypes();
			foreach (var subtypeInfo in subtypes)
			{
				this.CBE_DeviceSubtype.Items.Add(subtypeInfo);
			}
			if (this.CBE_DeviceSubtype.Items.Count > 0)
			{
				this.CBE_DeviceSubtype.SelectedIndex = 0;
				this.LDeviceSubtype.Visible = true;
				this.CBE_DeviceSubtype.Visible = true;
			}
			else
			{
				this.LDeviceSubtype.Visible = false;
				this.CBE_DeviceSubtype.Visible = false;
			}
		}

		/// <summary>
		/// Runs the parameter-dependent part of InitContent again. The previous diff picks survive
		/// only if the new subtype has a parameter with the same ParamKey, because combo restore
		/// matches by Equals. LoadFrames then reads the frames again for the new parameter set.
		/// </summary>
		private void CBE_DeviceSubtype_SelectedValueChanged(object sender, EventArgs e)
		{
			SetParamsList();
			ReadParamConfig();
			SetColumns();
			SetDiffCombo();
			SetChartCombo();
			LoadFrames();
		}

		private void FilterParametersList()
		{
			// The virtual size is zeroed first so the list view does not ask for rows while the
			// backing list is rebuilt.
			this.LVE_Params.VirtualListSize = 0;
			this.FilteredParamInfoList.Clear();

			// The lowered text is matched against lowered Name and Description, so searching "tem"
			// finds a parameter named "Temp".
			string text = TBoxFind.Text.ToLower();

			// An empty search text shows every parameter. Name and Description are matched
			// case-insensitively.
			if (string.IsNullOrEmpty(text))
			{
				this.FilteredParamInfoList.AddRange(this.ParamInfoList);
				// The size is set after the list is filled, so every row the control asks for
				// exists.
				this.LVE_Params.VirtualListSize = this.FilteredParamInfoList.Count;
				return;
			}

			foreach (ParamViewInfo pvInfo in this.ParamInfoList)
			{
				if (pvInfo.ParameterInfo.ParamId.Contains(text)
					|| pvInfo.ParameterInfo.Description.ToLower().Contains(text)
					|| pvInfo.ParameterInfo.Name.ToLower().Contains(text))
				{
					this.FilteredParamInfoList.Add(pvInfo);
				}
			}
			this.LVE_Params.VirtualListSize = this.FilteredParamInfoList.Count;
		}

		/// <summary>
		/// Returns the parameters that have a column, ordered by ColumnIndex and renumbered from
		/// DynamicColStartIndex without gaps. Example: indices 3, 7 and Int32.MaxValue become 1, 2
		/// and 3. The renumbered values are written back to the shared ParamViewInfo objects.
		/// </summary>
		private IList<ParamViewInfo> PrepareParametersToDisplay()
		{
			// Includes entries at Int32.MaxValue. List.Sort is not stable, so several parameters
			// checked in one click may take their new columns in any order among themselves.
			var result = this.ParamInfoList.Where(pv => pv.ColumnIndex >= 0).ToList();
			result.Sort((i1, i2) => i1.ColumnIndex.CompareTo(i2.ColumnIndex));
			int colIdx = DynamicColStartIndex;
			foreach (ParamViewInfo pvInfo in result)
			{
				pvInfo.ColumnIndex = colIdx;
				colIdx++;
			}
			return result;
		}

		/// <summary>
		/// Only column 0 (the direction arrow) is fixed. Every column from index 1 is reused for a
		/// selected parameter, so the designer headers after column 0 are overwritten or removed.
		/// </summary>
		private void SetColumns()
		{
			var selectedParams = PrepareParametersToDisplay();

			int listIdx = 0;
			int columnIdx;
			// Reuses existing headers from index 1 in list order. After renumbering, each
			// ColumnIndex equals the physical column index, so display order matches physical
			// order.
			for (columnIdx = DynamicColStartIndex; columnIdx < this.LVE_Frames.Columns.Count; columnIdx++)
			{
				if (listIdx >= selectedParams.Count)
				{
					break;
				}
				var pv = selectedParams[listIdx];
				this.LVE_Frames.Columns[columnIdx].Text = pv.ParameterInfo.Name;
				this.LVE_Frames.Columns[columnIdx].Width = pv.ColumnWidth;
				this.LVE_Frames.Columns[columnIdx].DisplayIndex = pv.ColumnIndex;
				// The Tag lets LVE_Frames_RetrieveVirtualItem and LVE_Frames_ColumnWidthChanged
				// find the parameter of a column.
				this.LVE_Frames.Columns[columnIdx].Tag = pv;
				listIdx++;
			}

			// Runs only when more parameters are selected than columns exist after the fixed one.
			while (listIdx < selectedParams.Count)
			{
				var pv = selectedParams[listIdx];
				var columnHeader = this.LVE_Frames.Columns.Add(pv.ParameterInfo.Name);
				columnHeader.Width = pv.ColumnWidth;
				columnHeader.DisplayIndex = pv.ColumnIndex;
				columnHeader.Tag = pv;
				listIdx++;
			}

			// Leaves exactly one fixed column plus one column per selected parameter.
			while (this.LVE_Frames.Columns.Count - 1 > selectedParams.Count)
			{
				this.LVE_Frames.Columns.RemoveAt(this.LVE_Frames.Columns.Count - 1);
			}

			// Redraws so the rows are fetched again for the new column layout.
			this.LVE_Frames.Refresh();
		}

		private void SetDiffCombo()
		{
			// The picks are read before Clear, because clearing the items drops the selection.
			ParamViewInfo par1 = (ParamViewInfo)CBE_Diff_P1.SelectedItem;
			ParamViewInfo par2 = (ParamViewInfo)CBE_Diff_P2.SelectedItem;

			// Both combos list the checked parameters in ParamInfoList order. Setting a selection
			// below fires their SelectedIndexChanged handlers, which also switch marking off.
			CBE_Diff_P1.Items.Clear();
			CBE_Diff_P2.Items.Clear();
			foreach (ParamViewInfo pvInfo in this.ParamInfoList)
			{
				if (pvInfo.Checked)
				{
					CBE_Diff_P1.Items.Add(pvInfo);
				}
			}
			foreach (ParamViewInfo pvInfo in this.ParamInfoList)
			{
				if (pvInfo.Checked)
				{
					CBE_Diff_P2.Items.Add(pvInfo);
				}
			}

			// Restores the earlier choices when an equal item is still listed. Otherwise the first
			// checked parameter is picked.
			CBE_Diff_P1.SelectedItem = par1;
			CBE_Diff_P2.SelectedItem = par2;
			if (CBE_Diff_P1.SelectedItem == null && CBE_Diff_P1.Items.Count > 0)
			{
				CBE_Diff_P1.SelectedIndex = 0;
			}
			if (CBE_Diff_P2.SelectedItem == null && CBE_Diff_P2.Items.Count > 0)
			{
				CBE_Diff_P2.SelectedIndex = 0;
			}

			// The compared pair may have changed, so difference marking is switched off until the
			// user turns it on again.
			this.BTX_Diff_MarkAll.Checked = false;
		}

		private void ClearParamMark()
		{
			// Resets every parameter, including those hidden by the search text.
			foreach (ParamViewInfo pv in this.ParamInfoList)
			{
				pv.MarkColor = Color.Black;
			}
			this.LVE_Params.Refresh();
		}

		private void MarkExistingParams()
		{
			// Matches on ParamKey only, so all bitmask variants of a key found in the frames turn
			// blue.
			var existedParams = ViewModel.GetKeysOfExistingParametersInFrames();
			foreach (ParamViewInfo pv in this.ParamInfoList)
			{
				pv.MarkColor = existedParams.Contains(pv.ParameterInfo.ParamKey) ? Color.Blue : Color.Black;
			}
			this.LVE_Params.Refresh();
		}


		private void SetChartCombo()
		{
			this.CBE_Chart_P1.Items.Clear();
			this.CBE_Chart_P2.Items.Clear();

			// The placeholder at index 0 turns a series off. RefreshChart adds a series only when
			// a ParamViewInfo is selected. Clearing the items drops the selection, so a rebuild
			// always starts with no series shown.
			this.CBE_Chart_P1.Items.Add("--------");
			this.CBE_Chart_P2.Items.Add("--------");
			foreach (ParamViewInfo pvInfo in this.ParamInfoList)
			{
				if (pvInfo.ParameterInfo.IsDrawableOnChart)
				{
					CBE_Chart_P1.Items.Add(pvInfo);
					CBE_Chart_P2.Items.Add(pvInfo);
				}
			}

			// After Clear nothing is selected, and the placeholder guarantees at least one item,
			// so index 0 is always chosen. That fires CBE_Chart_P_SelectedIndexChanged, so
			// RefreshChart runs and clears ChartShouldRefresh.
			if (CBE_Chart_P1.SelectedItem == null && CBE_Chart_P1.Items.Count > 0)
			{
				CBE_Chart_P1.SelectedIndex = 0;
			}
			if (CBE_Chart_P2.SelectedItem == null && CBE_Chart_P2.Items.Count > 0)
			{
				CBE_Chart_P2.SelectedIndex = 0;
			}
		}

		private void RefreshChart()
		{
			// Marks the chart as current. The tab switch redraws only after BTN_GetData sets the
			// flag again. Combo changes always redraw.
			ChartShouldRefresh = false;
			// PS1 and PS2 are removed and added back only when a parameter is chosen for them, so
			// a series set to the placeholder also leaves the legend.
			TCH_Params.Series.Clear();
			if (CBE_Chart_P1.SelectedItem is ParamViewInfo pvInfo1)
			{
				RefreshLine(PS1, pvInfo1);
				TCH_Params.Series.Add(PS1);
			}

			if (CBE_Chart_P2.SelectedItem is ParamViewInfo pvInfo2)
			{
				RefreshLine(PS2, pvInfo2);
				TCH_Params.Series.Add(PS2);
			}

			TCH_Params.Refresh();
		}

		private void RefreshLine(Line line, ParamViewInfo paramViewInfo)
		{
			// Chart data is fetched by key and bitmask together, as in the frame columns.
			var pKey = new ParameterFullKey(paramViewInfo.ParameterInfo.ParamKey, paramViewInfo.ParameterInfo.Bitmask);
			var pointsInTime = ViewModel.GetChartData(pKey);
			
			line.Title = paramViewInfo.ParameterInfo.Name;
			line.Clear();
			// Starting at 0 fixes the axis minimum at 0. With no points the axis becomes 0..0.
			long maxValue = 0;
			foreach (var pointInTime in pointsInTime)
			{
				line.Add(pointInTime.Time, pointInTime.Value);
				if (maxValue < pointInTime.Value)
				{
					maxValue = pointInTime.Value;
				}
			}
			// PS1 uses the left axis and PS2 the right one, as set in the designer, so each
			// parameter gets its own scale.
			line.GetVertAxis.Title.Caption = paramViewInfo.ParameterInfo.Name;
			// A maximum of exactly 1 gets an axis of 0..5 so 0/1 values are not pressed against
			// the top. Other values get 20% headroom, e.g. a maximum of 50 gives an axis of 0..60.
			line.GetVertAxis.SetMinMax(0, maxValue == 1 ? 5 : maxValue * 1.2);
		}


		private void SetFrameTypeList()
		{
			// No Clear is done. Called once from InitContent, before ReadConfig looks up the saved
			// Ids among these FrameTypeInfo items.
			var frameTypes = ViewModel.GetFrameTypes();
			foreach (var frameType in frameTypes)
			{
				ChBL_FF_FrameTypes.Items.Add(frameType);
			}
		}
		#endregion

		#region Functionality

		private void LoadFrames()
		{
			var frmFilter = new FrameFilter
			{
				AllFrames = ChB_FF_All.Checked,
				ReceivedFromDevice = ChB_FF_Received.Checked,
				SentToDevice = ChB_FF_Sent.Checked
			};
			// Custom frame types are passed by Id, the same Ids that SaveConfig stores.
			foreach (FrameTypeInfo frameType in ChBL_FF_FrameTypes.CheckedItems)
			{
				frmFilter.CustomFrames.Add(frameType.Id);
			}

			FrameParameterCompareOptions cmpOptions = null;
			// Marking runs only when it is switched on and both combos have a selection. Otherwise
			// no colors are computed.
			if (BTX_Diff_MarkAll.Checked && CBE_Diff_P1.SelectedItem != null && CBE_Diff_P2.SelectedItem != null)
			{
				cmpOptions = new FrameParameterCompareOptions
				{
					FirstParamFullKey = new ParameterFullKey(((ParamViewInfo)CBE_Diff_P1.SelectedItem).ParameterInfo.ParamKey, ((ParamViewInfo)CBE_Diff_P1.SelectedItem).ParameterInfo.Bitmask),
					SecondParamFullKey = new ParameterFullKey(((ParamViewInfo)CBE_Diff_P2.SelectedItem).ParameterInfo.ParamKey, ((ParamViewInfo)CBE_Diff_P2.SelectedItem).ParameterInfo.Bitmask),
					MaxDifference = II_Diff_MinD.Value
				};
			}

			try
			{
				// Cleared inside the try, and filled only after success. If GetFrames or
				// CompareValues throws, the list stays empty, and the finally block shrinks the
				// view to match.
				this.FilteredFrames.Clear();

				// ToList builds the sequence once, so the objects that CompareValues colors are
				// the same ones stored in FilteredFrames.
				var tmpFrames = ViewModel.GetFrames(frmFilter).ToList();

				if (cmpOptions != null)
				{
					CompareValues(tmpFrames, cmpOptions);
				}

				this.FilteredFrames.AddRange(tmpFrames);
			}
			catch (Exception ex)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, ex);
			}
			finally
			{
				this.LVE_Frames.VirtualListSize = this.FilteredFrames.Count;
				this.LVE_Frames.Refresh();
			}
		}

		/// <summary>
		/// A pair is marked red when only one of the two parameters is in the frame, or when their
		/// NaN state differs. It is also marked when the values differ by at least MaxDifference.
		/// Example: 10 and 12 with MaxDifference 1 give 2 ≥ 1, so both are red. With MaxDifference
		/// 0 every present pair is red.
		/// </summary>
		private void CompareValues(IEnumerable<FrameViewItem> frames, FrameParameterCompareOptions compareOptions)
		{
			foreach (FrameViewItem frame in frames)
			{
				// A missing key leaves par1 or par2 null. When both are missing, nothing is
				// marked.
				frame.Parameters.TryGetValue(compareOptions.FirstParamFullKey, out var par1);
				frame.Parameters.TryGetValue(compareOptions.SecondParamFullKey, out var par2);

				if (par1 == null && par2 != null)
				{
					par2.MarkColor = Color.Red;
				}
				else if (par1 != null && par2 == null)
				{
					par1.MarkColor = Color.Red;
				}
				else if (par1 != null)
				{
					bool isEqual = false;
					if (par1.IsNaN == par2.IsNaN)
					{
						if (Math.Abs(par1.CompareValue - par2.CompareValue) < compareOptions.MaxDifference)
						{
							isEqual = true;
						}
					}
					if (!isEqual)
					{
						par1.MarkColor = Color.Red;
						par2.MarkColor = Color.Red;
					}
				}
			}
		}

		/// <summary>
		/// Events for other serial numbers are dropped before marshalling. The method then
		/// re-enters itself on the UI thread through BeginInvoke.
		/// </summary>
		private void OnDevFramesReceive(MSG_DevDataFilter option, byte[] devData)
		{
			// Compared as decimal strings, which matches the S_SerialNo set in BTN_GetData_Click.
			if (option.S_SerialNo != SerialNumber.ToString())
			{
				return;
			}

			if (this.InvokeRequired)
			{
				// BeginInvoke queues the call and returns at once. The queued call passes the
				// serial check again on the UI thread before reaching the else branch.
				this.BeginInvoke(new DevFramesDelegate(OnDevFramesReceive), new object[] { option, devData });
			}
			else
			{
				try
				{
					// A failed SetData is only logged. LoadFrames still runs and shows whatever
					// the view model holds.
					this.ViewModel.SetData(devData);
				}
				catch (Exception ex)
				{
					FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, ex);
				}
				LoadFrames();

				// The range shown comes from the pickers at arrival time. If they were changed
				// after the request, it can differ from the range requested.
				this.L_SerialNumber.Text = "<div align=\"center\"><h4><b>" + SerialNumber.ToString() + "</b></h4>" +
										   this.DTI_From.Value.ToString("yyyy.MM.dd HH:mm") + " - " +
										   this.DTI_To.Value.ToString("yyyy.MM.dd HH:mm") + "</div>";
			}
		}

		#endregion

		#region Controls events

		private void LVE_Frames_ColumnReordered(object sender, ColumnReorderedEventArgs e)
		{
			// Column 0 must stay first, so any reorder into or out of it is cancelled.
			if (e.NewDisplayIndex < DynamicColStartIndex || e.OldDisplayIndex < DynamicColStartIndex)
			{
				e.Cancel = true;
				return;
			}

			// Unchecked parameters keep -1, which lies outside both ranges below and never moves.
			if (e.OldDisplayIndex == e.NewDisplayIndex)
			{
				return;
			}

			// Moving left shifts the columns between the new and old position one step right.
			// Example: moving 4 to 2 turns 4 into 2, 2 into 3 and 3 into 4. The branch below does
			// the mirror image for moves to the right.
			if (e.OldDisplayIndex > e.NewDisplayIndex)
			{
				foreach (ParamViewInfo pvInfo in this.ParamInfoList)
				{
					if (pvInfo.ColumnIndex == e.OldDisplayIndex)
					{
						pvInfo.ColumnIndex = e.NewDisplayIndex;
					}
					else if (pvInfo.ColumnIndex >= e.NewDisplayIndex && pvInfo.ColumnIndex < e.OldDisplayIndex)
					{
						pvInfo.ColumnIndex++;
					}
				}
			}
			// Example for a move to the right, from 2 to 4: 2 becomes 4, 3 becomes 2 and 4 becomes
			// 3.
			if (e.OldDisplayIndex < e.NewDisplayIndex)
			{
				foreach (ParamViewInfo pvInfo in this.ParamInfoList)
				{
					if (pvInfo.ColumnIndex == e.OldDisplayIndex)
					{
						pvInfo.ColumnIndex = e.NewDisplayIndex;
					}
					else if (pvInfo.ColumnIndex > e.OldDisplayIndex && pvInfo.ColumnIndex <= e.NewDisplayIndex)
					{
						pvInfo.ColumnIndex--;
					}
				}
			}

			// If the reorder is not cancelled, the list view applies it itself. ColumnIndex only
			// mirrors it, so the new order can be saved.
			this.SaveConfig();
		}

		private void LVE_Frames_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Only parameter columns carry a ParamViewInfo tag. Width changes on column 0 are not
			// saved.
			var pvInfo = this.LVE_Frames.Columns[e.ColumnIndex].Tag as ParamViewInfo;
			if (pvInfo == null)
			{
				return;
			}
			// The new width is kept on the shared object, so SetColumns reuses it when it rebuilds
			// the headers.
			pvInfo.ColumnWidth = this.LVE_Frames.Columns[e.ColumnIndex].Width;
			this.SaveConfig();
		}

		private void LVE_Frames_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// Returns without an item when the sender is not the expected list view type.
			var lvFrames = sender as DevComponents.DotNetBar.Controls.ListViewEx;
			if (lvFrames == null)
			{
				return;
			}

			// A virtual list view needs an item with a sub-item for every column, even for a row
			// index past FilteredFrames. The item is built before the range check for that reason.
			e.Item = new ListViewItem("");
			for (int i = e.Item.SubItems.Count; i < lvFrames.Columns.Count; i++)
			{
				e.Item.SubItems.Add("");
			}

			if (this.FilteredFrames.Count <= e.ItemIndex)
			{
				return;
			}

			var frame = this.FilteredFrames[e.ItemIndex];

			// "->" marks a frame received from the device, and "<-" marks one sent to it.
			e.Item.Text = frame.FromDevice ? "->" : "<-";
			e.Item.Tag = frame;

			// Cells of parameters missing from the frame keep their empty text.
			for (int i = DynamicColStartIndex; i < lvFrames.Columns.Count; i++)
			{
				var pvInfo = lvFrames.Columns[i].Tag as ParamViewInfo;
				if (pvInfo != null)
				{
					if (frame.Parameters.TryGetValue(new ParameterFullKey(pvInfo.ParameterInfo.ParamKey, pvInfo.ParameterInfo.Bitmask), out var par))
					{
						e.Item.SubItems[i].Text = par.Value;
						// Carries the red mark that CompareValues set on this frame's parameter.
						e.Item.SubItems[i].ForeColor = par.MarkColor;
					}
				}
			}
		}

		private void LVE_Frames_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var lv = sender as ListView;
			if (lv == null)
			{
				return;
			}

			// HitTest on a virtual list view fetches the row through RetrieveVirtualItem, so Tag
			// holds the FrameViewItem for real rows.
			var hi = lv.HitTest(e.Location);
			// Blank rows past FilteredFrames have no Tag and are ignored.
			if (hi.Item == null || hi.Item.Tag == null)
			{
				return;
			}

			FrameViewItem frame = (FrameViewItem)hi.Item.Tag;

			FRMFrameInfo frameInfo = new FRMFrameInfo();
			// The modal dialog shows the raw bytes, their colors and extra text that the view
			// model gives for this frame.
			frameInfo.SetContent(ViewModel.GetFrameBytes(frame), ViewModel.GetFrameBytesColors(frame), ViewModel.GetFrameExtraInfo(frame));
			frameInfo.ShowDialog();
		}

		private void LVE_Params_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			// The index counts rows of the filtered list, and VirtualListSize keeps it within
			// FilteredParamInfoList.
			var pvInfo = this.FilteredParamInfoList[e.ItemIndex];

			if (pvInfo.ParameterInfo == null)
			{
				return;
			}

			// The three texts fill the ID, Name and Description headers from the designer in that
			// order.
			e.Item = new ListViewItem(pvInfo.ParameterInfo.ParamId);
			e.Item.SubItems.Add(pvInfo.ParameterInfo.Name);
			e.Item.SubItems.Add(pvInfo.ParameterInfo.Description);

			e.Item.Tag = pvInfo;
			// Shows the stored state. Clicks on the box are handled in LVE_Params_MouseClick
			// rather than by the list view.
			e.Item.Checked = pvInfo.Checked;
			e.Item.ForeColor = pvInfo.MarkColor;
		}

		private void LVE_Params_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			// Default drawing runs first. An unchecked row then gets an empty 14×14 box painted
			// near its left edge.
			e.DrawDefault = true;

			Rectangle r = ((ListView)sender).GetItemRect(e.ItemIndex, ItemBoundsPortion.Entire);
			if (!e.Item.Checked)
			{
				ControlPaint.DrawCheckBox(e.Graphics, r.Left + 4, r.Top + 2, 14, 14, ButtonState.Normal);
			}
		}

		private void LVE_Params_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		private void LVE_Params_MouseClick(object sender, MouseEventArgs e)
		{
			ListView lv = (ListView)sender;
			ListViewHitTestInfo hit = lv.HitTest(e.Location);
			// Only clicks on the check box area toggle anything. Clicks elsewhere only change the
			// selection.
			if (hit.Location == ListViewHitTestLocations.StateImage)
			{
				var pvInfo = hit.Item.Tag as ParamViewInfo;
				if (pvInfo == null)
				{
					return;
				}
				// When the clicked row is part of the selection, every selected row gets the
				// clicked row's new state. Selected indices refer to FilteredParamInfoList.
				bool isChecked = !pvInfo.Checked;
				if (!hit.Item.Selected)
				{
					pvInfo.Checked = isChecked;
					// Int32.MaxValue sorts a newly checked parameter after every shown column.
					// PrepareParametersToDisplay then renumbers it to the next free index. -1
					// hides the column.
					pvInfo.ColumnIndex = pvInfo.Checked ? Int32.MaxValue : -1;
					lv.Invalidate(hit.Item.Bounds);
				}
				else
				{
					foreach (int idx in lv.SelectedIndices)
					{
						pvInfo = this.FilteredParamInfoList[idx];
						// Rows already in the target state keep their current column position.
						if (pvInfo.Checked != isChecked)
						{
							pvInfo.Checked = isChecked;
							pvInfo.ColumnIndex = pvInfo.Checked ? Int32.MaxValue : -1;
						}
					}
					lv.Invalidate();
				}

				// SetColumns renumbers the Int32.MaxValue entries into the next columns,
				// SaveConfig stores the result, and SetDiffCombo lists the new checked set. The
				// chart combos stay as they are, because they list drawable parameters whether
				// checked or not.
				SetColumns();
				SaveConfig();
				SetDiffCombo();
			}
		}

		/// <summary>
		/// All presets end at 23:59:59 today. 2D starts at midnight yesterday, and 5D starts at
		/// midnight four days ago.
		/// </summary>
		private void BTN_Last2H_Click(object sender, EventArgs e)
		{
			// Example: at 10:30 From becomes 08:30 today and To becomes 23:59:59 today.
			this.DTI_From.Value = DateTime.Now.AddHours(-2);
			this.DTI_To.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
		}

		private void BTN_Last1D_Click(object sender, EventArgs e)
		{
			// 1D covers today alone, from midnight to 23:59:59.
			this.DTI_From.Value = DateTime.Now.Date;
			this.DTI_To.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
		}

		private void BTN_Last2D_Click(object sender, EventArgs e)
		{
			this.DTI_From.Value = DateTime.Now.Date.AddDays(-1);
			this.DTI_To.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
		}

		private void BTN_Last5D_Click(object sender, EventArgs e)
		{
			this.DTI_From.Value = DateTime.Now.Date.AddDays(-4);
			this.DTI_To.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
		}

		/// <summary>
		/// If the range would exceed 7 days or drop under 1 second, To moves to 23:59:59 on From's
		/// day.
		/// </summary>
		private void DTI_From_ValueChanged(object sender, EventArgs e)
		{
			// Example: To on the 10th, From moved to the 20th at 08:00. The span is negative, so
			// To becomes the 20th at 23:59:59, and the To handler then sees a span under a day and
			// changes nothing.
			var span = DTI_To.Value - DTI_From.Value;

			if (span.TotalDays > 7 || span.TotalSeconds < 1)
			{
				DTI_To.Value = DTI_From.Value.Date.AddDays(1).AddSeconds(-1);
			}
		}

		/// <summary>
		/// Both checks use the span from before any change. The 7-day fix sets From to midnight six
		/// days before To's date. Example: To on the 10th at 23:59:59 gives From on the 4th at
		/// 00:00.
		/// </summary>
		private void DTI_To_ValueChanged(object sender, EventArgs e)
		{
			var span = DTI_To.Value - DTI_From.Value;

			// Example: To set to the 12th at 00:00 while From is later. From becomes the 12th at
			// 00:00, DTI_From_ValueChanged sees a zero span, and it moves To to the 12th at
			// 23:59:59.
			if (span.TotalSeconds < 1)
			{
				DTI_From.Value = DTI_To.Value.Date;
			}
			// Only one of the two checks can hold, because a span over 7 days is never under 1
			// second.
			if (span.TotalDays > 7)
			{
				DTI_From.Value = DTI_To.Value.Date.AddDays(-6);
			}
		}

		private void BTX_Diff_MarkAll_CheckedChanged(object sender, EventArgs e)
		{
			// Reloads in both directions. Switching on computes the red marks, and switching off
			// loads the frames again without a comparison.
			LoadFrames();
		}

		private void CBE_Diff_P1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing a compared parameter switches marking off. If it was on, the frames reload
			// through BTX_Diff_MarkAll_CheckedChanged.
			BTX_Diff_MarkAll.Checked = false;
		}

		private void CBE_Diff_P2_SelectedIndexChanged(object sender, EventArgs e)
		{
			BTX_Diff_MarkAll.Checked = false;
		}

		private void II_Diff_MinD_ValueChanged(object sender, EventArgs e)
		{
			BTX_Diff_MarkAll.Checked = false;
		}

		private void BTX_MarkParamsInFrames_Click(object sender, EventArgs e)
		{
			MarkExistingParams();
		}

		private void BTN_GetData_Click(object sender, EventArgs e)
		{
			MSG_DevDataFilter pFilter = new MSG_DevDataFilter();
			// Asks for this device type, selected by serial number, with both range ends converted
			// by the view model.
			pFilter.DevType = ViewModel.DeviceType;
			pFilter.FilterType = MSG_DevDataFilter.FilterBy.SerialNo;
			pFilter.S_SerialNo = SerialNumber.ToString();
			pFilter.S_RangeFrom = ViewModel.NormalizeFrameTime(DTI_From.Value);
			pFilter.S_RangeTo = ViewModel.NormalizeFrameTime(DTI_To.Value);
			// The request only starts the download. The frames arrive later through
			// OnDevFramesReceive. The view is cleared only when the request was accepted.
			if (DiagConn.GetDeviceData(pFilter))
			{
				// Everything shown is cleared before the new frames arrive, so old frames are not
				// mixed with new ones.
				this.FilteredFrames.Clear();
				this.LVE_Frames.VirtualListSize = 0;
				this.ViewModel.ClearData();
				this.ClearParamMark();

				this.L_SerialNumber.Text = "<div align=\"center\"><h3><b>" + SerialNumber.ToString() + "</b></h3>Pobieranie danych</div>";
				// The next switch to the chart tab will redraw from the new data.
				this.ChartShouldRefresh = true;
			}
		}

		/// <summary>
		/// Both chart combos use this handler, and each change redraws both series.
		/// </summary>
		private void CBE_Chart_P_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshChart();
		}

		private void STC_Main_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
		{
			if (e.NewValue == STI_Chart)
			{
				// Redraws only when a download was accepted since the last redraw. Otherwise the
				// chart keeps what it last drew.
				if(ChartShouldRefresh)
					RefreshChart();
			}
		}

		private void TCH_Params_Scroll(object sender, System.EventArgs e)
		{
			// Zoom and scroll reset the axis range. A series whose values stay at or below 1 is
			// pinned back to 0..5, as RefreshLine does.
			if (PS1.MaxYValue() <= 1)
			{
				TCH_Params.Axes.Left.Maximum = 5;
				TCH_Params.Axes.Left.Minimum = 0;
			}
			if (PS2.MaxYValue() <= 1)
			{
				TCH_Params.Axes.Right.Maximum = 5;
				TCH_Params.Axes.Right.Minimum = 0;
			}
		}

		private void TCH_Params_Zoomed(object sender, System.EventArgs e)
		{
			// Uses the same pinning as after a scroll. PS1 is on the left axis and PS2 on the
			// right.
			if (PS1.MaxYValue() <= 1)
			{
				TCH_Params.Axes.Left.Maximum = 5;
				TCH_Params.Axes.Left.Minimum = 0;
			}
			if (PS2.MaxYValue() <= 1)
			{
				TCH_Params.Axes.Right.Maximum = 5;
				TCH_Params.Axes.Right.Minimum = 0;
			}
		}

		private void BTN_ExportToCSV_Click(object sender, EventArgs e)
		{
			if (this.ParamInfoList == null || this.ParamInfoList.Count <= 0)
			{
				return;
			}

			string colNames = string.Empty;
			HashSet<ParameterFullKey> pvInfoList = new HashSet<ParameterFullKey>();
			foreach (ParamViewInfo pvInfo in this.ParamInfoList)
			{
				if (pvInfo.Checked)
				{
					pvInfoList.Add(new ParameterFullKey(pvInfo.ParameterInfo.ParamKey, pvInfo.ParameterInfo.Bitmask));
					// The header takes parameter names in ParamInfoList order, separated by ';',
					// without quoting.
					colNames += pvInfo.ParameterInfo.Name + ";";
				}
			}
			if (pvInfoList.Count <= 0)
			{
				return;
			}

			List<string> listRows = new List<string>();
			// TrimEnd removes every trailing ';'. A row "5;;" whose last two parameters are
			// missing is written as "5".
			listRows.Add(colNames.TrimEnd(';'));

			// Only the frames passing the current filter are exported, not all downloaded frames.
			foreach (FrameViewItem frame in FilteredFrames)
			{
				string row = string.Empty;
				foreach (ParameterFullKey pvInfo in pvInfoList)
				{
					if (frame.Parameters.TryGetValue(pvInfo, out var par))
					{

						// Values containing the separator are quoted. A parameter missing from a
						// frame leaves an empty field in its row.
						string quote = par.Value.Contains(";") ? "\"" : string.Empty;
						row += quote + par.Value + quote + ";";
					}
					else
					{
						row += ";";
					}
				}
				listRows.Add(row.TrimEnd(';'));
			}

			ExportToCsv(listRows);
		}

		private void ExportToCsv(List<string> listRows)
		{
			if (listRows == null || listRows.Count <= 0)
			{
				return;
			}

			// Cleared so the dialog does not suggest the name used last time.
			SaveFileDialogExportToCSV.FileName = "";
			if (SaveFileDialogExportToCSV.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

			try
			{
				// FileMode.Create replaces an existing file of the same name.
				using (var fs = new System.IO.FileStream(SaveFileDialogExportToCSV.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				{
					// The file is written as UTF-16 and then opened with the program associated
					// with the extension. Any failure is shown in a message box.
					using (var sw = new System.IO.StreamWriter(fs, System.Text.Encoding.Unicode))
					{
						foreach (string line in listRows)
						{
							sw.WriteLine(line);
						}
					}
				}
				Process.Start(new ProcessStartInfo(SaveFileDialogExportToCSV.FileName) { UseShellExecute = true });
			} catch (Exception ex)
			{
				TorlafenMessageBox.Show(ex.ToString(), LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
			}

		}

		private void TBoxFind_TextChanged(object sender, EventArgs e)
		{
			// Runs on every keystroke. Checked state is kept, because only the filtered view is
			// rebuilt.
			FilterParametersList();
		}

		private void BtnClear_Click(object sender, EventArgs e)
		{
			// Clearing the text fires TBoxFind_TextChanged, which shows the full list again.
			TBoxFind.Clear();
		}

		private void toolStripMenuConti_Click(object sender, EventArgs e)
		{
			if (LVE_Frames.SelectedIndices.Count <= 0)
			{
				return;
			}
			// LVE_Frames is single-select, so the first selected index is the only one.
			var item = LVE_Frames.Items[LVE_Frames.SelectedIndices[0]];
			var fvItem = item.Tag as FrameViewItem;
			var contipressure = ViewModel.GetContipressureKeys(fvItem);
			// A null result means the view model found no such data for the frame, and the user is
			// told in a message box.
			if (contipressure == null)
			{
				TorlafenMessageBox.Show("Brak danych Contipressure w tym urządzeniu / ramce", "Informacja");
				return;
			}
			FRMContiPressure frm = new FRMContiPressure(contipressure);
			frm.ShowDialog(this);
		}

		/// <summary>
		/// The three filter check boxes share this handler. The frames reload before the new filter
		/// is saved.
		/// </summary>
		private void FF_CheckedChanged(object sender, EventArgs e)
		{
			if (this.IsCfgReading)
			{
				return;
			}
			LoadFrames();
			SaveConfig();
		}

		private void ChBL_FF_FrameTypes_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (this.IsCfgReading)
			{
				return;
			}
			// ItemCheck fires before the item's checked state changes, so CheckedItems still shows
			// the old state here. Deferring with BeginInvoke lets LoadFrames and SaveConfig see
			// the new state.
			this.BeginInvoke(new MethodInvoker(() => 
			{
				LoadFrames();
				SaveConfig();
			}));
		}
		#endregion

		#region Designer

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer component container, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Handlers wired here also fire on programmatic changes, such as the date and combo values
		/// set in InitContent.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.STC_Main = new DevComponents.DotNetBar.SuperTabControl();
			this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
			this.LVE_Frames = new DevComponents.DotNetBar.Controls.ListViewEx();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.CMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuConti = new System.Windows.Forms.ToolStripMenuItem();
			this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.BTN_ExportToCSV = new DevComponents.DotNetBar.ButtonX();
			this.BTN_GetData = new DevComponents.DotNetBar.ButtonX();
			this.panelEx6 = new DevComponents.DotNetBar.PanelEx();
			this.expandablePanel5 = new DevComponents.DotNetBar.ExpandablePanel();
			this.BTN_Last5D = new DevComponents.DotNetBar.ButtonX();
			this.BTN_Last2D = new DevComponents.DotNetBar.ButtonX();
			this.BTN_Last1D = new DevComponents.DotNetBar.ButtonX();
			this.BTN_Last2H = new DevComponents.DotNetBar.ButtonX();
			this.labelX2 = new DevComponents.DotNetBar.LabelX();
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.DTI_To = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.DTI_From = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.panelEx9 = new DevComponents.DotNetBar.PanelEx();
			this.expandablePanel4 = new DevComponents.DotNetBar.ExpandablePanel();
			this.label1 = new System.Windows.Forms.Label();
			this.ChBL_FF_FrameTypes = new System.Windows.Forms.CheckedListBox();
			this.ChB_FF_Sent = new System.Windows.Forms.CheckBox();
			this.ChB_FF_Received = new System.Windows.Forms.CheckBox();
			this.ChB_FF_All = new System.Windows.Forms.CheckBox();
			this.panelEx5 = new DevComponents.DotNetBar.PanelEx();
			this.expandablePanel2 = new DevComponents.DotNetBar.ExpandablePanel();
			this.BTX_Diff_MarkAll = new DevComponents.DotNetBar.ButtonX();
			this.labelX5 = new DevComponents.DotNetBar.LabelX();
			this.II_Diff_MinD = new DevComponents.Editors.IntegerInput();
			this.labelX4 = new DevComponents.DotNetBar.LabelX();
			this.CBE_Diff_P2 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.labelX3 = new DevComponents.DotNetBar.LabelX();
			this.CBE_Diff_P1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
			this.expandablePanel1 = new DevComponents.DotNetBar.ExpandablePanel();
			this.LVE_Params = new DevComponents.DotNetBar.Controls.ListViewEx();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.LDeviceSubtype = new DevComponents.DotNetBar.LabelX();
			this.BtnFind = new DevComponents.DotNetBar.ButtonX();
			this.BtnClear = new DevComponents.DotNetBar.ButtonX();
			this.TBoxFind = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.BTX_MarkParamsInFrames = new DevComponents.DotNetBar.ButtonX();
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.STI_Frames = new DevComponents.DotNetBar.SuperTabItem();
			this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
			this.TCH_Params = new Steema.TeeChart.TChart();
			this.PS1 = new Steema.TeeChart.Styles.Line();
			this.PS2 = new Steema.TeeChart.Styles.Line();
			this.panelEx7 = new DevComponents.DotNetBar.PanelEx();
			this.expandablePanel3 = new DevComponents.DotNetBar.ExpandablePanel();
			this.labelX7 = new DevComponents.DotNetBar.LabelX();
			this.CBE_Chart_P2 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.labelX8 = new DevComponents.DotNetBar.LabelX();
			this.CBE_Chart_P1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.panelEx8 = new DevComponents.DotNetBar.PanelEx();
			this.STI_Chart = new DevComponents.DotNetBar.SuperTabItem();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.L_SerialNumber = new DevComponents.DotNetBar.LabelX();
			this.SaveFileDialogExportToCSV = new System.Windows.Forms.SaveFileDialog();
			this.CBE_DeviceSubtype = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.STC_Main)).BeginInit();
			this.STC_Main.SuspendLayout();
			this.superTabControlPanel1.SuspendLayout();
			this.CMenuStrip.SuspendLayout();
			this.panelEx2.SuspendLayout();
			this.expandablePanel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DTI_To)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DTI_From)).BeginInit();
			this.expandablePanel4.SuspendLayout();
			this.expandablePanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.II_Diff_MinD)).BeginInit();
			this.expandablePanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.superTabControlPanel2.SuspendLayout();
			this.panelEx7.SuspendLayout();
			this.expandablePanel3.SuspendLayout();
			this.panelEx1.SuspendLayout();
			this.SuspendLayout();
			// 
			// STC_Main
			// 
			this.STC_Main.ControlBox.CloseBox.Name = "";
			this.STC_Main.ControlBox.MenuBox.Name = "";
			this.STC_Main.ControlBox.Name = "";
			this.STC_Main.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.STC_Main.ControlBox.MenuBox,
			this.STC_Main.ControlBox.CloseBox});
			this.STC_Main.Controls.Add(this.superTabControlPanel1);
			this.STC_Main.Controls.Add(this.superTabControlPanel2);
			this.STC_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.STC_Main.Location = new System.Drawing.Point(0, 39);
			this.STC_Main.Name = "STC_Main";
			this.STC_Main.ReorderTabsEnabled = true;
			this.STC_Main.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.STC_Main.SelectedTabIndex = 0;
			this.STC_Main.Size = new System.Drawing.Size(1159, 914);
			this.STC_Main.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.STC_Main.TabIndex = 0;
			this.STC_Main.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.STI_Frames,
			this.STI_Chart});
			this.STC_Main.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.Office2010BackstageBlue;
			this.STC_Main.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.STC_Main_SelectedTabChanged);
			// 
			// superTabControlPanel1
			// 
			this.superTabControlPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.superTabControlPanel1.Controls.Add(this.LVE_Frames);
			this.superTabControlPanel1.Controls.Add(this.expandableSplitter1);
			this.superTabControlPanel1.Controls.Add(this.panelEx2);
			this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.superTabControlPanel1.Location = new System.Drawing.Point(0, 23);
			this.superTabControlPanel1.Name = "superTabControlPanel1";
			this.superTabControlPanel1.Size = new System.Drawing.Size(1159, 891);
			this.superTabControlPanel1.TabIndex = 1;
			this.superTabControlPanel1.TabItem = this.STI_Frames;
			// 
			// LVE_Frames
			// 
			this.LVE_Frames.AllowColumnReorder = true;
			this.LVE_Frames.Border.Class = "ListViewBorder";
			this.LVE_Frames.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LVE_Frames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5});
			this.LVE_Frames.ContextMenuStrip = this.CMenuStrip;
			this.LVE_Frames.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LVE_Frames.FullRowSelect = true;
			this.LVE_Frames.Location = new System.Drawing.Point(206, 0);
			this.LVE_Frames.MultiSelect = false;
			this.LVE_Frames.Name = "LVE_Frames";
			this.LVE_Frames.Size = new System.Drawing.Size(953, 891);
			this.LVE_Frames.TabIndex = 1;
			this.LVE_Frames.UseCompatibleStateImageBehavior = false;
			this.LVE_Frames.View = System.Windows.Forms.View.Details;
			this.LVE_Frames.VirtualMode = true;
			this.LVE_Frames.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.LVE_Frames_ColumnReordered);
			this.LVE_Frames.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.LVE_Frames_ColumnWidthChanged);
			this.LVE_Frames.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.LVE_Frames_RetrieveVirtualItem);
			this.LVE_Frames.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LVE_Frames_MouseDoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "K";
			this.columnHeader1.Width = 25;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Data pobrania";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Data pomiaru";
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Typ ramki";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Stan";
			// 
			// CMenuStrip
			// 
			this.CMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuConti});
			this.CMenuStrip.Name = "CMenuStrip";
			this.CMenuStrip.Size = new System.Drawing.Size(157, 26);
			// 
			// toolStripMenuConti
			// 
			this.toolStripMenuConti.Name = "toolStripMenuConti";
			this.toolStripMenuConti.Size = new System.Drawing.Size(156, 22);
			this.toolStripMenuConti.Text = "Conti Preassure";
			this.toolStripMenuConti.Click += new System.EventHandler(this.toolStripMenuConti_Click);
			// 
			// expandableSplitter1
			// 
			this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
			this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
			this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.Location = new System.Drawing.Point(200, 0);
			this.expandableSplitter1.MinExtra = 200;
			this.expandableSplitter1.MinSize = 200;
			this.expandableSplitter1.Name = "expandableSplitter1";
			this.expandableSplitter1.Size = new System.Drawing.Size(6, 891);
			this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
			this.expandableSplitter1.TabIndex = 2;
			this.expandableSplitter1.TabStop = false;
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx2.Controls.Add(this.BTN_ExportToCSV);
			this.panelEx2.Controls.Add(this.BTN_GetData);
			this.panelEx2.Controls.Add(this.panelEx6);
			this.panelEx2.Controls.Add(this.expandablePanel5);
			this.panelEx2.Controls.Add(this.panelEx9);
			this.panelEx2.Controls.Add(this.expandablePanel4);
			this.panelEx2.Controls.Add(this.panelEx5);
			this.panelEx2.Controls.Add(this.expandablePanel2);
			this.panelEx2.Controls.Add(this.panelEx4);
			this.panelEx2.Controls.Add(this.expandablePanel1);
			this.panelEx2.Controls.Add(this.panelEx3);
			this.panelEx2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelEx2.Location = new System.Drawing.Point(0, 0);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new System.Drawing.Size(200, 891);
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 0;
			// 
			// BTN_ExportToCSV
			// 
			this.BTN_ExportToCSV.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_ExportToCSV.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTN_ExportToCSV.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BTN_ExportToCSV.Location = new System.Drawing.Point(0, 868);
			this.BTN_ExportToCSV.Name = "BTN_ExportToCSV";
			this.BTN_ExportToCSV.Size = new System.Drawing.Size(200, 23);
			this.BTN_ExportToCSV.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTN_ExportToCSV.TabIndex = 11;
			this.BTN_ExportToCSV.Text = "Eksport do CSV";
			this.BTN_ExportToCSV.Click += new System.EventHandler(this.BTN_ExportToCSV_Click);
			// 
			// BTN_GetData
			// 
			this.BTN_GetData.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_GetData.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTN_GetData.Dock = System.Windows.Forms.DockStyle.Top;
			this.BTN_GetData.Location = new System.Drawing.Point(0, 660);
			this.BTN_GetData.Name = "BTN_GetData";
			this.BTN_GetData.Size = new System.Drawing.Size(200, 23);
			this.BTN_GetData.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTN_GetData.TabIndex = 8;
			this.BTN_GetData.Text = "Pobierz ramki";
			this.BTN_GetData.Click += new System.EventHandler(this.BTN_GetData_Click);
			// 
			// panelEx6
			// 
			this.panelEx6.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx6.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx6.Location = new System.Drawing.Point(0, 648);
			this.panelEx6.Name = "panelEx6";
			this.panelEx6.Size = new System.Drawing.Size(200, 12);
			this.panelEx6.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx6.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx6.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx6.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx6.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx6.Style.GradientAngle = 90;
			this.panelEx6.TabIndex = 10;
			// 
			// expandablePanel5
			// 
			this.expandablePanel5.CanvasColor = System.Drawing.SystemColors.Control;
			this.expandablePanel5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.expandablePanel5.Controls.Add(this.BTN_Last5D);
			this.expandablePanel5.Controls.Add(this.BTN_Last2D);
			this.expandablePanel5.Controls.Add(this.BTN_Last1D);
			this.expandablePanel5.Controls.Add(this.BTN_Last2H);
			this.expandablePanel5.Controls.Add(this.labelX2);
			this.expandablePanel5.Controls.Add(this.labelX1);
			this.expandablePanel5.Controls.Add(this.DTI_To);
			this.expandablePanel5.Controls.Add(this.DTI_From);
			this.expandablePanel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanel5.Location = new System.Drawing.Point(0, 528);
			this.expandablePanel5.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.expandablePanel5.Name = "expandablePanel5";
			this.expandablePanel5.Size = new System.Drawing.Size(200, 120);
			this.expandablePanel5.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel5.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel5.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.expandablePanel5.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.expandablePanel5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandablePanel5.Style.GradientAngle = 90;
			this.expandablePanel5.TabIndex = 9;
			this.expandablePanel5.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel5.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel5.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel5.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
			this.expandablePanel5.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandablePanel5.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.expandablePanel5.TitleStyle.GradientAngle = 90;
			this.expandablePanel5.TitleText = "Zakres czasowy";
			// 
			// BTN_Last5D
			// 
			this.BTN_Last5D.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_Last5D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTN_Last5D.Location = new System.Drawing.Point(129, 90);
			this.BTN_Last5D.Name = "BTN_Last5D";
			this.BTN_Last5D.Size = new System.Drawing.Size(25, 23);
			this.BTN_Last5D.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTN_Last5D.TabIndex = 8;
			this.BTN_Last5D.Text = "5D";
			this.BTN_Last5D.Click += new System.EventHandler(this.BTN_Last5D_Click);
			// 
			// BTN_Last2D
			// 
			this.BTN_Last2D.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_Last2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTN_Last2D.Location = new System.Drawing.Point(98, 90);
			this.BTN_Last2D.Name = "BTN_Last2D";
			this.BTN_Last2D.Size = new System.Drawing.Size(25, 23);
			this.BTN_Last2D.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTN_Last2D.TabIndex = 7;
			this.BTN_Last2D.Text = "2D";
			this.BTN_Last2D.Click += new System.EventHandler(this.BTN_Last2D_Click);
			// 
			// BTN_Last1D
			// 
			this.BTN_Last1D.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_Last1D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTN_Last1D.Location = new System.Drawing.Point(67, 90);
			this.BTN_Last1D.Name = "BTN_Last1D";
			this.BTN_Last1D.Size = new System.Drawing.Size(25, 23);
			this.BTN_Last1D.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTN_Last1D.TabIndex = 6;
			this.BTN_Last1D.Text = "1D";
			this.BTN_Last1D.Click += new System.EventHandler(this.BTN_Last1D_Click);
			// 
			// BTN_Last2H
			// 
			this.BTN_Last2H.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTN_Last2H.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTN_Last2H.Location = new System.Drawing.Point(36, 90);
			this.BTN_Last2H.Name = "BTN_Last2H";
			this.BTN_Last2H.Size = new System.Drawing.Size(25, 23);
			this.BTN_Last2H.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTN_Last2H.TabIndex = 5;
			this.BTN_Last2H.Text = "2H";
			this.BTN_Last2H.Click += new System.EventHandler(this.BTN_Last2H_Click);
			// 
			// labelX2
			// 
			this.labelX2.BackgroundStyle.Class = "";
			this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX2.Location = new System.Drawing.Point(9, 62);
			this.labelX2.Name = "labelX2";
			this.labelX2.Size = new System.Drawing.Size(21, 20);
			this.labelX2.TabIndex = 4;
			this.labelX2.Text = "Do:";
			// 
			// labelX1
			// 
			this.labelX1.BackgroundStyle.Class = "";
			this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX1.Location = new System.Drawing.Point(9, 37);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(21, 20);
			this.labelX1.TabIndex = 3;
			this.labelX1.Text = "Od:";
			// 
			// DTI_To
			// 
			this.DTI_To.BackgroundStyle.Class = "DateTimeInputBackground";
			this.DTI_To.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_To.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
			this.DTI_To.ButtonDropDown.Visible = true;
			this.DTI_To.CustomFormat = "yyyy-MM-dd   HH:mm";
			this.DTI_To.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
			this.DTI_To.Location = new System.Drawing.Point(36, 64);
			this.DTI_To.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			this.DTI_To.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.DTI_To.MonthCalendar.BackgroundStyle.Class = "";
			this.DTI_To.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_To.MonthCalendar.ClearButtonVisible = true;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.DTI_To.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_To.MonthCalendar.DisplayMonth = new System.DateTime(2017, 6, 1, 0, 0, 0, 0);
			this.DTI_To.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
			this.DTI_To.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.DTI_To.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			this.DTI_To.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.DTI_To.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.DTI_To.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.DTI_To.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.DTI_To.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_To.MonthCalendar.TodayButtonVisible = true;
			this.DTI_To.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.DTI_To.Name = "DTI_To";
			this.DTI_To.Size = new System.Drawing.Size(143, 20);
			this.DTI_To.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.DTI_To.TabIndex = 2;
			this.DTI_To.Value = new System.DateTime(2017, 6, 1, 0, 0, 0, 0);
			this.DTI_To.ValueChanged += new System.EventHandler(this.DTI_To_ValueChanged);
			// 
			// DTI_From
			// 
			this.DTI_From.BackgroundStyle.Class = "DateTimeInputBackground";
			this.DTI_From.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_From.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
			this.DTI_From.ButtonDropDown.Visible = true;
			this.DTI_From.CustomFormat = "yyyy-MM-dd   HH:mm";
			this.DTI_From.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
			this.DTI_From.Location = new System.Drawing.Point(36, 38);
			this.DTI_From.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			this.DTI_From.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.DTI_From.MonthCalendar.BackgroundStyle.Class = "";
			this.DTI_From.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_From.MonthCalendar.ClearButtonVisible = true;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.DTI_From.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_From.MonthCalendar.DisplayMonth = new System.DateTime(2017, 6, 1, 0, 0, 0, 0);
			this.DTI_From.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
			this.DTI_From.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.DTI_From.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			this.DTI_From.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.DTI_From.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.DTI_From.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.DTI_From.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.DTI_From.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DTI_From.MonthCalendar.TodayButtonVisible = true;
			this.DTI_From.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.DTI_From.Name = "DTI_From";
			this.DTI_From.Size = new System.Drawing.Size(143, 20);
			this.DTI_From.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.DTI_From.TabIndex = 1;
			this.DTI_From.Value = new System.DateTime(2017, 6, 1, 0, 0, 0, 0);
			this.DTI_From.ValueChanged += new System.EventHandler(this.DTI_From_ValueChanged);
			// 
			// panelEx9
			// 
			this.panelEx9.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx9.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx9.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx9.Location = new System.Drawing.Point(0, 516);
			this.panelEx9.Name = "panelEx9";
			this.panelEx9.Size = new System.Drawing.Size(200, 12);
			this.panelEx9.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx9.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx9.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx9.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx9.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx9.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx9.Style.GradientAngle = 90;
			this.panelEx9.TabIndex = 13;
			// 
			// expandablePanel4
			// 
			this.expandablePanel4.CanvasColor = System.Drawing.SystemColors.Control;
			this.expandablePanel4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.expandablePanel4.Controls.Add(this.label1);
			this.expandablePanel4.Controls.Add(this.ChBL_FF_FrameTypes);
			this.expandablePanel4.Controls.Add(this.ChB_FF_Sent);
			this.expandablePanel4.Controls.Add(this.ChB_FF_Received);
			this.expandablePanel4.Controls.Add(this.ChB_FF_All);
			this.expandablePanel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanel4.Expanded = false;
			this.expandablePanel4.ExpandedBounds = new System.Drawing.Rectangle(0, 490, 200, 297);
			this.expandablePanel4.Location = new System.Drawing.Point(0, 490);
			this.expandablePanel4.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.expandablePanel4.Name = "expandablePanel4";
			this.expandablePanel4.Size = new System.Drawing.Size(200, 26);
			this.expandablePanel4.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.expandablePanel4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.expandablePanel4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandablePanel4.Style.GradientAngle = 90;
			this.expandablePanel4.TabIndex = 12;
			this.expandablePanel4.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel4.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel4.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel4.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
			this.expandablePanel4.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandablePanel4.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.expandablePanel4.TitleStyle.GradientAngle = 90;
			this.expandablePanel4.TitleText = "Filtr ramek";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 89);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Wybrane";
			// 
			// ChBL_FF_FrameTypes
			// 
			this.ChBL_FF_FrameTypes.CheckOnClick = true;
			this.ChBL_FF_FrameTypes.FormattingEnabled = true;
			this.ChBL_FF_FrameTypes.Location = new System.Drawing.Point(6, 105);
			this.ChBL_FF_FrameTypes.Name = "ChBL_FF_FrameTypes";
			this.ChBL_FF_FrameTypes.Size = new System.Drawing.Size(187, 184);
			this.ChBL_FF_FrameTypes.TabIndex = 4;
			this.ChBL_FF_FrameTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ChBL_FF_FrameTypes_ItemCheck);
			// 
			// ChB_FF_Sent
			// 
			this.ChB_FF_Sent.AutoSize = true;
			this.ChB_FF_Sent.Location = new System.Drawing.Point(3, 64);
			this.ChB_FF_Sent.Name = "ChB_FF_Sent";
			this.ChB_FF_Sent.Size = new System.Drawing.Size(143, 17);
			this.ChB_FF_Sent.TabIndex = 3;
			this.ChB_FF_Sent.Text = "Wysyłane do urządzenia";
			this.ChB_FF_Sent.UseVisualStyleBackColor = true;
			this.ChB_FF_Sent.CheckedChanged += new System.EventHandler(this.FF_CheckedChanged);
			// 
			// ChB_FF_Received
			// 
			this.ChB_FF_Received.AutoSize = true;
			this.ChB_FF_Received.Location = new System.Drawing.Point(3, 47);
			this.ChB_FF_Received.Name = "ChB_FF_Received";
			this.ChB_FF_Received.Size = new System.Drawing.Size(155, 17);
			this.ChB_FF_Received.TabIndex = 2;
			this.ChB_FF_Received.Text = "Przychodzące z urządzenia";
			this.ChB_FF_Received.UseVisualStyleBackColor = true;
			this.ChB_FF_Received.CheckedChanged += new System.EventHandler(this.FF_CheckedChanged);
			// 
			// ChB_FF_All
			// 
			this.ChB_FF_All.AutoSize = true;
			this.ChB_FF_All.Location = new System.Drawing.Point(3, 30);
			this.ChB_FF_All.Name = "ChB_FF_All";
			this.ChB_FF_All.Size = new System.Drawing.Size(74, 17);
			this.ChB_FF_All.TabIndex = 1;
			this.ChB_FF_All.Text = "Wszystkie";
			this.ChB_FF_All.UseVisualStyleBackColor = true;
			this.ChB_FF_All.CheckedChanged += new System.EventHandler(this.FF_CheckedChanged);
			// 
			// panelEx5
			// 
			this.panelEx5.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx5.Location = new System.Drawing.Point(0, 478);
			this.panelEx5.Name = "panelEx5";
			this.panelEx5.Size = new System.Drawing.Size(200, 12);
			this.panelEx5.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx5.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx5.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx5.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx5.Style.GradientAngle = 90;
			this.panelEx5.TabIndex = 7;
			// 
			// expandablePanel2
			// 
			this.expandablePanel2.CanvasColor = System.Drawing.SystemColors.Control;
			this.expandablePanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.expandablePanel2.Controls.Add(this.BTX_Diff_MarkAll);
			this.expandablePanel2.Controls.Add(this.labelX5);
			this.expandablePanel2.Controls.Add(this.II_Diff_MinD);
			this.expandablePanel2.Controls.Add(this.labelX4);
			this.expandablePanel2.Controls.Add(this.CBE_Diff_P2);
			this.expandablePanel2.Controls.Add(this.labelX3);
			this.expandablePanel2.Controls.Add(this.CBE_Diff_P1);
			this.expandablePanel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanel2.Expanded = false;
			this.expandablePanel2.ExpandedBounds = new System.Drawing.Rectangle(0, 452, 200, 159);
			this.expandablePanel2.Location = new System.Drawing.Point(0, 452);
			this.expandablePanel2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.expandablePanel2.Name = "expandablePanel2";
			this.expandablePanel2.Size = new System.Drawing.Size(200, 26);
			this.expandablePanel2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.expandablePanel2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.expandablePanel2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandablePanel2.Style.GradientAngle = 90;
			this.expandablePanel2.TabIndex = 2;
			this.expandablePanel2.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel2.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel2.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel2.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
			this.expandablePanel2.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandablePanel2.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.expandablePanel2.TitleStyle.GradientAngle = 90;
			this.expandablePanel2.TitleText = "Porównanie parametrów";
			// 
			// BTX_Diff_MarkAll
			// 
			this.BTX_Diff_MarkAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTX_Diff_MarkAll.AutoCheckOnClick = true;
			this.BTX_Diff_MarkAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTX_Diff_MarkAll.Location = new System.Drawing.Point(9, 122);
			this.BTX_Diff_MarkAll.Name = "BTX_Diff_MarkAll";
			this.BTX_Diff_MarkAll.Size = new System.Drawing.Size(170, 25);
			this.BTX_Diff_MarkAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTX_Diff_MarkAll.TabIndex = 10;
			this.BTX_Diff_MarkAll.Text = "Oznacz wszystkie różnice";
			this.BTX_Diff_MarkAll.CheckedChanged += new System.EventHandler(this.BTX_Diff_MarkAll_CheckedChanged);
			// 
			// labelX5
			// 
			this.labelX5.BackgroundStyle.Class = "";
			this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX5.Location = new System.Drawing.Point(9, 90);
			this.labelX5.Name = "labelX5";
			this.labelX5.Size = new System.Drawing.Size(62, 20);
			this.labelX5.TabIndex = 9;
			this.labelX5.Text = "Min różnica:";
			// 
			// II_Diff_MinD
			// 
			this.II_Diff_MinD.BackgroundStyle.Class = "DateTimeInputBackground";
			this.II_Diff_MinD.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.II_Diff_MinD.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
			this.II_Diff_MinD.Location = new System.Drawing.Point(77, 90);
			this.II_Diff_MinD.MaxValue = 1000000;
			this.II_Diff_MinD.MinValue = 0;
			this.II_Diff_MinD.Name = "II_Diff_MinD";
			this.II_Diff_MinD.ShowUpDown = true;
			this.II_Diff_MinD.Size = new System.Drawing.Size(102, 20);
			this.II_Diff_MinD.TabIndex = 8;
			this.II_Diff_MinD.ValueChanged += new System.EventHandler(this.II_Diff_MinD_ValueChanged);
			// 
			// labelX4
			// 
			this.labelX4.BackgroundStyle.Class = "";
			this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX4.Location = new System.Drawing.Point(9, 64);
			this.labelX4.Name = "labelX4";
			this.labelX4.Size = new System.Drawing.Size(21, 20);
			this.labelX4.TabIndex = 6;
			this.labelX4.Text = "P2:";
			// 
			// CBE_Diff_P2
			// 
			this.CBE_Diff_P2.DisplayMember = "Text";
			this.CBE_Diff_P2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBE_Diff_P2.DropDownHeight = 300;
			this.CBE_Diff_P2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBE_Diff_P2.DropDownWidth = 350;
			this.CBE_Diff_P2.FormattingEnabled = true;
			this.CBE_Diff_P2.IntegralHeight = false;
			this.CBE_Diff_P2.ItemHeight = 14;
			this.CBE_Diff_P2.Location = new System.Drawing.Point(36, 64);
			this.CBE_Diff_P2.Name = "CBE_Diff_P2";
			this.CBE_Diff_P2.Size = new System.Drawing.Size(143, 20);
			this.CBE_Diff_P2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBE_Diff_P2.TabIndex = 5;
			this.CBE_Diff_P2.SelectedIndexChanged += new System.EventHandler(this.CBE_Diff_P2_SelectedIndexChanged);
			// 
			// labelX3
			// 
			this.labelX3.BackgroundStyle.Class = "";
			this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX3.Location = new System.Drawing.Point(9, 38);
			this.labelX3.Name = "labelX3";
			this.labelX3.Size = new System.Drawing.Size(21, 20);
			this.labelX3.TabIndex = 4;
			this.labelX3.Text = "P1:";
			// 
			// CBE_Diff_P1
			// 
			this.CBE_Diff_P1.DisplayMember = "Text";
			this.CBE_Diff_P1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBE_Diff_P1.DropDownHeight = 300;
			this.CBE_Diff_P1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBE_Diff_P1.DropDownWidth = 350;
			this.CBE_Diff_P1.FormattingEnabled = true;
			this.CBE_Diff_P1.IntegralHeight = false;
			this.CBE_Diff_P1.ItemHeight = 14;
			this.CBE_Diff_P1.Location = new System.Drawing.Point(36, 38);
			this.CBE_Diff_P1.Name = "CBE_Diff_P1";
			this.CBE_Diff_P1.Size = new System.Drawing.Size(143, 20);
			this.CBE_Diff_P1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBE_Diff_P1.TabIndex = 1;
			this.CBE_Diff_P1.SelectedIndexChanged += new System.EventHandler(this.CBE_Diff_P1_SelectedIndexChanged);
			// 
			// panelEx4
			// 
			this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx4.Location = new System.Drawing.Point(0, 440);
			this.panelEx4.Name = "panelEx4";
			this.panelEx4.Size = new System.Drawing.Size(200, 12);
			this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx4.Style.GradientAngle = 90;
			this.panelEx4.TabIndex = 6;
			// 
			// expandablePanel1
			// 
			this.expandablePanel1.CanvasColor = System.Drawing.SystemColors.Control;
			this.expandablePanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.expandablePanel1.Controls.Add(this.LVE_Params);
			this.expandablePanel1.Controls.Add(this.panel1);
			this.expandablePanel1.Controls.Add(this.BTX_MarkParamsInFrames);
			this.expandablePanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanel1.Location = new System.Drawing.Point(0, 25);
			this.expandablePanel1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.expandablePanel1.Name = "expandablePanel1";
			this.expandablePanel1.Size = new System.Drawing.Size(200, 415);
			this.expandablePanel1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.expandablePanel1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.expandablePanel1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandablePanel1.Style.GradientAngle = 90;
			this.expandablePanel1.TabIndex = 1;
			this.expandablePanel1.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel1.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel1.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel1.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
			this.expandablePanel1.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandablePanel1.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.expandablePanel1.TitleStyle.GradientAngle = 90;
			this.expandablePanel1.TitleText = "Wybór parametrów";
			// 
			// LVE_Params
			// 
			this.LVE_Params.Border.Class = "ListViewBorder";
			this.LVE_Params.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LVE_Params.CheckBoxes = true;
			this.LVE_Params.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader6,
			this.columnHeader7,
			this.columnHeader8});
			this.LVE_Params.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LVE_Params.FullRowSelect = true;
			this.LVE_Params.GridLines = true;
			this.LVE_Params.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.LVE_Params.Location = new System.Drawing.Point(0, 76);
			this.LVE_Params.Name = "LVE_Params";
			this.LVE_Params.Size = new System.Drawing.Size(200, 304);
			this.LVE_Params.TabIndex = 1;
			this.LVE_Params.UseCompatibleStateImageBehavior = false;
			this.LVE_Params.View = System.Windows.Forms.View.Details;
			this.LVE_Params.VirtualMode = true;
			this.LVE_Params.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.LVE_Params_DrawColumnHeader);
			this.LVE_Params.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.LVE_Params_DrawItem);
			this.LVE_Params.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.LVE_Params_RetrieveVirtualItem);
			this.LVE_Params.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LVE_Params_MouseClick);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "ID";
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Nazwa";
			this.columnHeader7.Width = 130;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Opis";
			this.columnHeader8.Width = 200;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 26);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 50);
			this.panel1.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.9975F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0025F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanel1.Controls.Add(this.CBE_DeviceSubtype, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.LDeviceSubtype, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.BtnFind, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.BtnClear, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.TBoxFind, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 50);
			this.tableLayoutPanel1.TabIndex = 83;
			// 
			// LDeviceSubtype
			// 
			this.LDeviceSubtype.BackgroundStyle.Class = "";
			this.LDeviceSubtype.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tableLayoutPanel1.SetColumnSpan(this.LDeviceSubtype, 2);
			this.LDeviceSubtype.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LDeviceSubtype.Location = new System.Drawing.Point(3, 3);
			this.LDeviceSubtype.Name = "LDeviceSubtype";
			this.LDeviceSubtype.Size = new System.Drawing.Size(93, 22);
			this.LDeviceSubtype.TabIndex = 83;
			this.LDeviceSubtype.Text = "Podtyp urządzena";
			this.LDeviceSubtype.Visible = false;
			// 
			// BtnFind
			// 
			this.BtnFind.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnFind.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.BtnFind.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.BtnFind.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BtnFind.Enabled = false;
			this.BtnFind.FocusCuesEnabled = false;
			this.BtnFind.Location = new System.Drawing.Point(0, 28);
			this.BtnFind.Margin = new System.Windows.Forms.Padding(0);
			this.BtnFind.Name = "BtnFind";
			this.BtnFind.Size = new System.Drawing.Size(22, 22);
			this.BtnFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnFind.TabIndex = 80;
			// 
			// BtnClear
			// 
			this.BtnClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnClear.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.BtnClear.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.BtnClear.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BtnClear.FocusCuesEnabled = false;
			this.BtnClear.Location = new System.Drawing.Point(176, 28);
			this.BtnClear.Margin = new System.Windows.Forms.Padding(0);
			this.BtnClear.Name = "BtnClear";
			this.BtnClear.Size = new System.Drawing.Size(24, 22);
			this.BtnClear.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnClear.TabIndex = 81;
			this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
			// 
			// TBoxFind
			// 
			this.TBoxFind.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.TBoxFind.Border.BorderBottomWidth = 2;
			this.TBoxFind.Border.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.TBoxFind.Border.BorderLeftWidth = 2;
			this.TBoxFind.Border.BorderRightWidth = 2;
			this.TBoxFind.Border.BorderTopWidth = 2;
			this.TBoxFind.Border.Class = "TextBoxBorder";
			this.TBoxFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tableLayoutPanel1.SetColumnSpan(this.TBoxFind, 2);
			this.TBoxFind.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TBoxFind.Location = new System.Drawing.Point(22, 28);
			this.TBoxFind.Margin = new System.Windows.Forms.Padding(0);
			this.TBoxFind.MaxLength = 30;
			this.TBoxFind.Multiline = true;
			this.TBoxFind.Name = "TBoxFind";
			this.TBoxFind.Size = new System.Drawing.Size(154, 22);
			this.TBoxFind.TabIndex = 82;
			this.TBoxFind.TextChanged += new System.EventHandler(this.TBoxFind_TextChanged);
			// 
			// BTX_MarkParamsInFrames
			// 
			this.BTX_MarkParamsInFrames.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BTX_MarkParamsInFrames.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BTX_MarkParamsInFrames.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BTX_MarkParamsInFrames.Location = new System.Drawing.Point(0, 380);
			this.BTX_MarkParamsInFrames.Name = "BTX_MarkParamsInFrames";
			this.BTX_MarkParamsInFrames.Size = new System.Drawing.Size(200, 35);
			this.BTX_MarkParamsInFrames.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BTX_MarkParamsInFrames.TabIndex = 2;
			this.BTX_MarkParamsInFrames.Text = "Oznacz parametry występujące w ramkach";
			this.BTX_MarkParamsInFrames.Click += new System.EventHandler(this.BTX_MarkParamsInFrames_Click);
			// 
			// panelEx3
			// 
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx3.Location = new System.Drawing.Point(0, 0);
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Size = new System.Drawing.Size(200, 25);
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx3.Style.GradientAngle = 90;
			this.panelEx3.TabIndex = 5;
			// 
			// STI_Frames
			// 
			this.STI_Frames.AttachedControl = this.superTabControlPanel1;
			this.STI_Frames.GlobalItem = false;
			this.STI_Frames.Name = "STI_Frames";
			this.STI_Frames.Text = "Ramki źródłowe";
			// 
			// superTabControlPanel2
			// 
			this.superTabControlPanel2.Controls.Add(this.TCH_Params);
			this.superTabControlPanel2.Controls.Add(this.panelEx7);
			this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.superTabControlPanel2.Location = new System.Drawing.Point(0, 23);
			this.superTabControlPanel2.Name = "superTabControlPanel2";
			this.superTabControlPanel2.Size = new System.Drawing.Size(1159, 891);
			this.superTabControlPanel2.TabIndex = 0;
			this.superTabControlPanel2.TabItem = this.STI_Chart;
			// 
			// TCH_Params
			// 
			this.TCH_Params.Aspect.ColorPaletteIndex = 1;
			this.TCH_Params.Aspect.View3D = false;
			this.TCH_Params.Axes.Bottom.TicksInner.Visible = true;
			this.TCH_Params.Axes.Depth.TicksInner.Visible = true;
			this.TCH_Params.Axes.DepthTop.TicksInner.Visible = true;
			this.TCH_Params.Axes.Left.Automatic = false;
			this.TCH_Params.Axes.Left.AutomaticMaximum = false;
			this.TCH_Params.Axes.Left.AutomaticMinimum = false;
			this.TCH_Params.Axes.Left.Increment = 1D;
			this.TCH_Params.Axes.Left.Maximum = 1036D;
			this.TCH_Params.Axes.Left.Minimum = 415D;
			this.TCH_Params.Axes.Left.TicksInner.Visible = true;
			this.TCH_Params.Axes.Right.Automatic = false;
			this.TCH_Params.Axes.Right.AutomaticMaximum = false;
			this.TCH_Params.Axes.Right.AutomaticMinimum = false;
			this.TCH_Params.Axes.Right.Grid.Visible = false;
			this.TCH_Params.Axes.Right.Increment = 1D;
			this.TCH_Params.Axes.Right.Maximum = 314D;
			this.TCH_Params.Axes.Right.Minimum = 25D;
			this.TCH_Params.Axes.Right.TicksInner.Visible = true;
			this.TCH_Params.Axes.Top.TicksInner.Visible = true;
			this.TCH_Params.Cursor = System.Windows.Forms.Cursors.Default;
			this.TCH_Params.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TCH_Params.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.TCH_Params.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.TCH_Params.Header.Brush.Gradient.SigmaFocus = 0F;
			this.TCH_Params.Header.Brush.Gradient.SigmaScale = 0F;
			this.TCH_Params.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.TCH_Params.Header.Lines = new string[] {
			""};
			this.TCH_Params.Header.Shadow.Height = 0;
			this.TCH_Params.Header.Shadow.Width = 0;
			this.TCH_Params.Header.Visible = false;
			this.TCH_Params.Legend.Alignment = Steema.TeeChart.LegendAlignments.Bottom;
			this.TCH_Params.Legend.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.TCH_Params.Legend.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.TCH_Params.Legend.Brush.Gradient.SigmaFocus = 0F;
			this.TCH_Params.Legend.Brush.Gradient.SigmaScale = 0F;
			this.TCH_Params.Legend.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.TCH_Params.Legend.CheckBoxes = true;
			this.TCH_Params.Legend.Font.Size = 9;
			this.TCH_Params.Legend.Font.SizeFloat = 9F;
			this.TCH_Params.Legend.Symbol.Width = 40;
			this.TCH_Params.Legend.Title.Font.Bold = false;
			this.TCH_Params.Legend.Title.Font.Size = 9;
			this.TCH_Params.Legend.Title.Font.SizeFloat = 9F;
			this.TCH_Params.Location = new System.Drawing.Point(200, 0);
			this.TCH_Params.Name = "TCH_Params";
			this.TCH_Params.Panel.Brush.Gradient.SigmaFocus = 0F;
			this.TCH_Params.Panel.Brush.Gradient.SigmaScale = 0F;
			this.TCH_Params.Panel.Shadow.Height = 0;
			this.TCH_Params.Panel.Shadow.Width = 0;
			this.TCH_Params.Series.Add(this.PS1);
			this.TCH_Params.Series.Add(this.PS2);
			this.TCH_Params.Size = new System.Drawing.Size(959, 914);
			this.TCH_Params.TabIndex = 1;
			this.TCH_Params.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.TCH_Params.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.TCH_Params.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.TCH_Params.Walls.Bottom.Brush.Gradient.SigmaFocus = 0F;
			this.TCH_Params.Walls.Bottom.Brush.Gradient.SigmaScale = 0F;
			this.TCH_Params.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.TCH_Params.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.TCH_Params.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.TCH_Params.Walls.Left.Brush.Gradient.SigmaFocus = 0F;
			this.TCH_Params.Walls.Left.Brush.Gradient.SigmaScale = 0F;
			this.TCH_Params.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.TCH_Params.Walls.Right.Brush.Color = System.Drawing.Color.FromArgb(192, 192, 192);
			this.TCH_Params.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.TCH_Params.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.TCH_Params.Walls.Right.Brush.Gradient.SigmaFocus = 0F;
			this.TCH_Params.Walls.Right.Brush.Gradient.SigmaScale = 0F;
			this.TCH_Params.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.TCH_Params.Walls.Visible = false;
			this.TCH_Params.Scroll += new System.EventHandler(this.TCH_Params_Scroll);
			this.TCH_Params.Zoomed += new System.EventHandler(this.TCH_Params_Zoomed);
			// 
			// PS1
			// 
			this.PS1.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 192);
			this.PS1.Color = System.Drawing.Color.FromArgb(0, 0, 192);
			this.PS1.ColorEach = false;
			this.PS1.LinePen.Color = System.Drawing.Color.FromArgb(92, 92, 153);
			this.PS1.Pointer.Brush.Gradient.Transparency = 100;
			this.PS1.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Rectangle;
			this.PS1.Stairs = true;
			this.PS1.Title = "P1";
			this.PS1.XValues.DataMember = "X";
			this.PS1.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
			this.PS1.YValues.DataMember = "Y";
			// 
			// PS2
			// 
			this.PS2.Brush.Color = System.Drawing.Color.FromArgb(192, 0, 0);
			this.PS2.Color = System.Drawing.Color.FromArgb(192, 0, 0);
			this.PS2.ColorEach = false;
			this.PS2.LinePen.Color = System.Drawing.Color.FromArgb(92, 31, 61);
			this.PS2.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Rectangle;
			this.PS2.Stairs = true;
			this.PS2.Title = "P2";
			this.PS2.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
			this.PS2.XValues.DataMember = "X";
			this.PS2.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
			this.PS2.YValues.DataMember = "Y";
			// 
			// panelEx7
			// 
			this.panelEx7.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx7.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx7.Controls.Add(this.expandablePanel3);
			this.panelEx7.Controls.Add(this.panelEx8);
			this.panelEx7.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelEx7.Location = new System.Drawing.Point(0, 0);
			this.panelEx7.Name = "panelEx7";
			this.panelEx7.Size = new System.Drawing.Size(200, 891);
			this.panelEx7.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx7.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx7.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx7.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx7.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx7.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx7.Style.GradientAngle = 90;
			this.panelEx7.TabIndex = 0;
			// 
			// expandablePanel3
			// 
			this.expandablePanel3.CanvasColor = System.Drawing.SystemColors.Control;
			this.expandablePanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.expandablePanel3.Controls.Add(this.labelX7);
			this.expandablePanel3.Controls.Add(this.CBE_Chart_P2);
			this.expandablePanel3.Controls.Add(this.labelX8);
			this.expandablePanel3.Controls.Add(this.CBE_Chart_P1);
			this.expandablePanel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.expandablePanel3.Location = new System.Drawing.Point(0, 25);
			this.expandablePanel3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.expandablePanel3.Name = "expandablePanel3";
			this.expandablePanel3.Size = new System.Drawing.Size(200, 101);
			this.expandablePanel3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.expandablePanel3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.expandablePanel3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandablePanel3.Style.GradientAngle = 90;
			this.expandablePanel3.TabIndex = 7;
			this.expandablePanel3.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
			this.expandablePanel3.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandablePanel3.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.expandablePanel3.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
			this.expandablePanel3.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandablePanel3.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.expandablePanel3.TitleStyle.GradientAngle = 90;
			this.expandablePanel3.TitleText = "Wybór parametów";
			// 
			// labelX7
			// 
			this.labelX7.BackgroundStyle.Class = "";
			this.labelX7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX7.Location = new System.Drawing.Point(9, 64);
			this.labelX7.Name = "labelX7";
			this.labelX7.Size = new System.Drawing.Size(21, 20);
			this.labelX7.TabIndex = 6;
			this.labelX7.Text = "P2:";
			// 
			// CBE_Chart_P2
			// 
			this.CBE_Chart_P2.DisplayMember = "Text";
			this.CBE_Chart_P2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBE_Chart_P2.DropDownHeight = 400;
			this.CBE_Chart_P2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBE_Chart_P2.DropDownWidth = 350;
			this.CBE_Chart_P2.FormattingEnabled = true;
			this.CBE_Chart_P2.IntegralHeight = false;
			this.CBE_Chart_P2.ItemHeight = 14;
			this.CBE_Chart_P2.Location = new System.Drawing.Point(36, 64);
			this.CBE_Chart_P2.Name = "CBE_Chart_P2";
			this.CBE_Chart_P2.Size = new System.Drawing.Size(143, 20);
			this.CBE_Chart_P2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBE_Chart_P2.TabIndex = 5;
			this.CBE_Chart_P2.SelectedIndexChanged += new System.EventHandler(this.CBE_Chart_P_SelectedIndexChanged);
			// 
			// labelX8
			// 
			this.labelX8.BackgroundStyle.Class = "";
			this.labelX8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX8.Location = new System.Drawing.Point(9, 38);
			this.labelX8.Name = "labelX8";
			this.labelX8.Size = new System.Drawing.Size(21, 20);
			this.labelX8.TabIndex = 4;
			this.labelX8.Text = "P1:";
			// 
			// CBE_Chart_P1
			// 
			this.CBE_Chart_P1.DisplayMember = "Text";
			this.CBE_Chart_P1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBE_Chart_P1.DropDownHeight = 400;
			this.CBE_Chart_P1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBE_Chart_P1.DropDownWidth = 350;
			this.CBE_Chart_P1.FormattingEnabled = true;
			this.CBE_Chart_P1.IntegralHeight = false;
			this.CBE_Chart_P1.ItemHeight = 14;
			this.CBE_Chart_P1.Location = new System.Drawing.Point(36, 38);
			this.CBE_Chart_P1.Name = "CBE_Chart_P1";
			this.CBE_Chart_P1.Size = new System.Drawing.Size(143, 20);
			this.CBE_Chart_P1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBE_Chart_P1.TabIndex = 1;
			this.CBE_Chart_P1.SelectedIndexChanged += new System.EventHandler(this.CBE_Chart_P_SelectedIndexChanged);
			// 
			// panelEx8
			// 
			this.panelEx8.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx8.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx8.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx8.Location = new System.Drawing.Point(0, 0);
			this.panelEx8.Name = "panelEx8";
			this.panelEx8.Size = new System.Drawing.Size(200, 25);
			this.panelEx8.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx8.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx8.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx8.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx8.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx8.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx8.Style.GradientAngle = 90;
			this.panelEx8.TabIndex = 6;
			// 
			// STI_Chart
			// 
			this.STI_Chart.AttachedControl = this.superTabControlPanel2;
			this.STI_Chart.GlobalItem = false;
			this.STI_Chart.Name = "STI_Chart";
			this.STI_Chart.Text = "Wykres";
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx1.Controls.Add(this.L_SerialNumber);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx1.Location = new System.Drawing.Point(0, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(1159, 39);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 1;
			// 
			// L_SerialNumber
			// 
			this.L_SerialNumber.BackColor = System.Drawing.Color.Gainsboro;
			this.L_SerialNumber.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuUnusedSide;
			this.L_SerialNumber.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuSide;
			this.L_SerialNumber.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.L_SerialNumber.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.L_SerialNumber.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.L_SerialNumber.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.L_SerialNumber.BackgroundStyle.Class = "";
			this.L_SerialNumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.L_SerialNumber.BackgroundStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.L_SerialNumber.Dock = System.Windows.Forms.DockStyle.Fill;
			this.L_SerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.L_SerialNumber.ForeColor = System.Drawing.Color.Black;
			this.L_SerialNumber.Location = new System.Drawing.Point(0, 0);
			this.L_SerialNumber.Name = "L_SerialNumber";
			this.L_SerialNumber.Size = new System.Drawing.Size(1159, 39);
			this.L_SerialNumber.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.L_SerialNumber.TabIndex = 0;
			this.L_SerialNumber.Text = "<div  align=\"center\"><h4><b> 234567898765423</b></h4> [2017.11.12 22:34 - 2017.03.22 11:13]</div>";
			this.L_SerialNumber.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// SaveFileDialogExportToCSV
			// 
			this.SaveFileDialogExportToCSV.Filter = "Pliki tekstowe csv (*.csv)|*.csv";
			this.SaveFileDialogExportToCSV.Title = "Zapisz jako";
			// 
			// CBE_DeviceSubtype
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.CBE_DeviceSubtype, 2);
			this.CBE_DeviceSubtype.DisplayMember = "Text";
			this.CBE_DeviceSubtype.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CBE_DeviceSubtype.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBE_DeviceSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBE_DeviceSubtype.FormattingEnabled = true;
			this.CBE_DeviceSubtype.IntegralHeight = false;
			this.CBE_DeviceSubtype.ItemHeight = 14;
			this.CBE_DeviceSubtype.Location = new System.Drawing.Point(102, 3);
			this.CBE_DeviceSubtype.Name = "CBE_DeviceSubtype";
			this.CBE_DeviceSubtype.Size = new System.Drawing.Size(95, 20);
			this.CBE_DeviceSubtype.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBE_DeviceSubtype.TabIndex = 84;
			this.CBE_DeviceSubtype.Visible = false;
			// 
			// FRMDeviceFramesContent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1159, 953);
			this.Controls.Add(this.STC_Main);
			this.Controls.Add(this.panelEx1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "FRMDeviceFramesContent";
			this.Text = "Ramki";
			((System.ComponentModel.ISupportInitialize)(this.STC_Main)).EndInit();
			this.STC_Main.ResumeLayout(false);
			this.superTabControlPanel1.ResumeLayout(false);
			this.CMenuStrip.ResumeLayout(false);
			this.panelEx2.ResumeLayout(false);
			this.expandablePanel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DTI_To)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DTI_From)).EndInit();
			this.expandablePanel4.ResumeLayout(false);
			this.expandablePanel4.PerformLayout();
			this.expandablePanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.II_Diff_MinD)).EndInit();
			this.expandablePanel1.ResumeLayout(false);
			this.expandablePanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.superTabControlPanel2.ResumeLayout(false);
			this.panelEx7.ResumeLayout(false);
			this.expandablePanel3.ResumeLayout(false);
			this.panelEx1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private DevComponents.DotNetBar.SuperTabControl STC_Main;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
		private DevComponents.DotNetBar.SuperTabItem STI_Frames;
		private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
		private DevComponents.DotNetBar.SuperTabItem STI_Chart;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private DevComponents.DotNetBar.LabelX L_SerialNumber;
		private DevComponents.DotNetBar.Controls.ListViewEx LVE_Frames;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private DevComponents.DotNetBar.PanelEx panelEx2;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private DevComponents.DotNetBar.ExpandablePanel expandablePanel1;
		private DevComponents.DotNetBar.ExpandablePanel expandablePanel2;
		private DevComponents.DotNetBar.PanelEx panelEx4;
		private DevComponents.DotNetBar.PanelEx panelEx3;
		private DevComponents.DotNetBar.ButtonX BTN_GetData;
		private DevComponents.DotNetBar.PanelEx panelEx5;
		private DevComponents.DotNetBar.PanelEx panelEx6;
		private DevComponents.DotNetBar.ExpandablePanel expandablePanel5;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput DTI_From;
		private DevComponents.DotNetBar.LabelX labelX2;
		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput DTI_To;
		private DevComponents.DotNetBar.ButtonX BTN_Last1D;
		private DevComponents.DotNetBar.ButtonX BTN_Last2H;
		private DevComponents.DotNetBar.ButtonX BTN_Last5D;
		private DevComponents.DotNetBar.ButtonX BTN_Last2D;
		private DevComponents.DotNetBar.Controls.ListViewEx LVE_Params;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private DevComponents.DotNetBar.LabelX labelX5;
		private DevComponents.Editors.IntegerInput II_Diff_MinD;
		private DevComponents.DotNetBar.LabelX labelX4;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBE_Diff_P2;
		private DevComponents.DotNetBar.LabelX labelX3;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBE_Diff_P1;
		private DevComponents.DotNetBar.ButtonX BTX_Diff_MarkAll;
		private DevComponents.DotNetBar.ButtonX BTX_MarkParamsInFrames;
		private DevComponents.DotNetBar.PanelEx panelEx7;
		private Steema.TeeChart.TChart TCH_Params;
		private DevComponents.DotNetBar.ExpandablePanel expandablePanel3;
		private DevComponents.DotNetBar.LabelX labelX7;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBE_Chart_P2;
		private DevComponents.DotNetBar.LabelX labelX8;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBE_Chart_P1;
		private DevComponents.DotNetBar.PanelEx panelEx8;
		/// <summary>
		/// RefreshChart removes this series from TCH_Params and adds it back only when a parameter
		/// is chosen for it.
		/// </summary>
		private Steema.TeeChart.Styles.Line PS1;
		private Steema.TeeChart.Styles.Line PS2;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		private DevComponents.DotNetBar.ButtonX BTN_ExportToCSV;
		private System.Windows.Forms.SaveFileDialog SaveFileDialogExportToCSV;
		private DevComponents.DotNetBar.ButtonX BtnFind;
		private DevComponents.DotNetBar.ButtonX BtnClear;
		public DevComponents.DotNetBar.Controls.TextBoxX TBoxFind;
		private System.Windows.Forms.ContextMenuStrip CMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuConti;
		private DevComponents.DotNetBar.PanelEx panelEx9;
		private DevComponents.DotNetBar.ExpandablePanel expandablePanel4;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Holds FrameTypeInfo items whose Ids are used by the frame filter and by the saved
		/// config.
		/// </summary>
		private System.Windows.Forms.CheckedListBox ChBL_FF_FrameTypes;
		private System.Windows.Forms.CheckBox ChB_FF_Sent;
		private System.Windows.Forms.CheckBox ChB_FF_Received;
		private System.Windows.Forms.CheckBox ChB_FF_All;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private DevComponents.DotNetBar.LabelX LDeviceSubtype;
		/// <summary>
		/// Stays hidden unless the view model reports device subtypes. GetSelectedSubtype then
		/// returns 0.
		/// </summary>
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBE_DeviceSubtype;

		#endregion

	}
}
