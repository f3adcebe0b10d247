/*
 * Shows a dialog that edits one sensor's calibration, with one page per parameter. The constructor
 * reads the sensor's calibration text and name once. LoadPages then looks up the parameter list
 * for the key, resolves each parameter's stored method and builds a canvas for it through
 * CreateCalibCanv. LinkCanvas names each canvas, records it in mCanvas and adds a headerless tab
 * plus a side-panel button through AddPage. Picking another method in a page's chooser swaps that
 * page's canvas and keeps mCanvas in step. Saving gathers an XML node from each canvas in mCanvas,
 * merges them and stores the result for the sensor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using System.Xml;

namespace Torlafen.Devices
{
	/// <summary>
	/// Modal dialog whose DialogResult becomes OK only after at least one node was gathered and the
	/// store call returned true.
	/// </summary>
	public class FCalibrations : CFBaseForm, ILocalizable, Torlafen.Plugins.IFormInitialize
	{
		/// <summary>
		/// Canvases currently shown, one per built page. Saving walks this list in order, so nodes
		/// are added to the output in the same order.
		/// </summary>
		private List<ICalibCanvas> mCanvas=new List<ICalibCanvas>();
		/// <summary>
		/// Only DevType is read here, and it picks the canvas classes in CreateCalibCanv.
		/// </summary>
		private CalibKey mCalibKey;
		private string mSenName;
		/// <summary>
		/// Calibration text read at construction and handed to every canvas created, including
		/// replacements made by ComboChangeCanv.
		/// </summary>
		private string mCalib;
		private BaseSensor mSensor;
		/// <summary>
		/// Passed on only to the linear canvases.
		/// </summary>
		private string mSerialNr;
		/// <summary>
		/// Owns the tab items created here and in AddPage, so Dispose releases them with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
		private DevComponents.DotNetBar.TabItem tabItem1;
		private DevComponents.DotNetBar.TabControl CalibPages;
		private DevComponents.DotNetBar.ItemPanel PanelCalibParams;
		private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
		/// <summary>
		/// Three-step marker LoadPages uses to let exactly one pass flag its page as selected.
		/// </summary>
		private enum SelectTab : byte
		{ 
			None=0,
			Firsttime=1,
			SecTime=2
		}

		/// <summary>
		/// Reads calibration and name from the sensor once; later method switches rebuild from this
		/// snapshot, not from the sensor.
		/// </summary>
		public FCalibrations(CalibKey key, BaseSensor s, string serialNr)
		{
			this.DoubleBuffered=true;
			InitializeComponent();
			mCalibKey=key;
			mCalib=s.Calibration;
			mSenName=s.PlaceName;
			mSensor=s;
			mSerialNr=serialNr;
			// Must follow the assignment of mSenName, because the title is built from it.
			Localize();
			// Throws for a key missing from CalibTypes.MainDict, so the constructor fails and no
			// dialog is produced.
			LoadPages(key, mCalib);
		}

		#region ILocalizable Members

		public void Localize()
		{
			// The title is the localized caption, a space, then the sensor's place name.
			this.Text=LC.Localizer["Devices.FCalibrationsTitle"]+" "+mSenName;
		}
		#endregion

		#region LFormInitialize
		public bool InitContent()
		{
			// Nothing needs preparing after construction, because all pages were built in the
			// constructor.
			return true;
		}
		#endregion

		/// <summary>
		/// Creates a tab page for a canvas and a matching button in the side panel, tied together
		/// by canv.Name. Returns null for a null canvas.
		/// </summary>
		public DevComponents.DotNetBar.TabItem AddPage(Torlafen.Kernel.ICalibCanvas canv, CalibTypeVal val, Torlafen.DataTypes.CalibrationType ct, bool startGroup)
		{
			if (canv==null) return null;
			// Every canvas must also be a Control; any other implementation throws an
			// InvalidCastException here.
			Control c=(Control)canv;
			c.Dock=DockStyle.Fill;
			c.Location=new System.Drawing.Point(1, 1);
			DevComponents.DotNetBar.TabItem tabItem=new DevComponents.DotNetBar.TabItem(this.components);
			DevComponents.DotNetBar.TabControlPanel panel=new DevComponents.DotNetBar.TabControlPanel();
			((System.ComponentModel.ISupportInitialize)(this.CalibPages)).BeginInit();
			this.CalibPages.SuspendLayout();
			tabItem.AttachedControl=panel;
			tabItem.Name=canv.Name;
			
			tabItem.Text=canv.MenuItemName;
			panel.Controls.Add(c);
			// The method chooser is added only when the parameter offers more than one calibration
			// method.
			if (val.Lst.Count>1)
			{
				// Added after the canvas and docked Top, the chooser is docked before the filling
				// canvas, so the canvas takes the space below it.
				Control ctrl=CanvCalibType(val, ct);
				panel.Controls.Add(ctrl);
			}
			panel.Dock=System.Windows.Forms.DockStyle.Fill;
			panel.Location=new System.Drawing.Point(0, 25);
			panel.Name=canv.Name;
			panel.Padding=new System.Windows.Forms.Padding(1);
			panel.Size=new System.Drawing.Size(399, 293);
			panel.Style.BackColor1.Color=System.Drawing.SystemColors.Control;
			panel.Style.Border=DevComponents.DotNetBar.eBorderType.SingleLine;
			panel.Style.BorderColor.Color=System.Drawing.SystemColors.ControlDark;
			panel.Style.BorderSide=((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
				| DevComponents.DotNetBar.eBorderSide.Bottom)));
			panel.Style.GradientAngle=90;
			panel.TabIndex=1;
			panel.TabItem=tabItem;
			// The panel goes into the control's collection and the item into Tabs; both are needed
			// for the tab to show its panel.
			this.CalibPages.Controls.Add(panel);
			CalibPages.Tabs.Add(tabItem);
			// The button and tab share the name, so ItemCalib_Click can find the tab from the
			// button.
			InsertPanelItem(canv, startGroup);
			((System.ComponentModel.ISupportInitialize)(this.CalibPages)).EndInit();
			CalibPages.ResumeLayout(false);
			// Returned so LinkCanvas can make this the selected tab.
			return tabItem;
		}

		private System.Windows.Forms.Control CanvCalibType(CalibTypeVal val, Torlafen.DataTypes.CalibrationType active)
		{
			CanvCalibTypeChoice canv=new CanvCalibTypeChoice(val.Lst, active);
			// Named after the parameter alone, unlike the canvas, whose name also carries the
			// method.
			canv.Name=val.ParamType.ToString();
			canv.Dock=DockStyle.Top;
			canv.Location=new System.Drawing.Point(1,1);
			// The chooser raises this event with itself as sender; ComboChangeCanv uses its Parent
			// to find the page.
			canv.OnChangeCanv+=new ChangeCanvDelegate(ComboChangeCanv);			
			return canv;
		}

		/// <summary>
		/// Swaps the canvas on a page when the user picks another method. The new canvas is built
		/// from mCalib, the text loaded at open, so edits made on the old canvas are not carried
		/// over.
		/// </summary>
		private void ComboChangeCanv(object sender, ChangeCanvEventArgs e)
		{
			// Any sender other than a Control is ignored.
			if (!(sender is Control c)) return;
			ICalibCanvas oldCanvas=FindICaliInTabPanel(c.Parent);
			if (oldCanvas==null) return;
			// The old canvas supplies the parameter, and the event supplies the newly chosen
			// method.
			ICalibCanvas newCanvas=CreateCalibCanv(oldCanvas.Param, e.CalibType, mCalib);
			c.Parent.Controls.Remove((Control)oldCanvas);
			// mCanvas must mirror the canvases on the pages, since saving reads only this list.
			mCanvas.Remove(oldCanvas);
			Control newCanvControl=(Control)newCanvas;
			newCanvControl.Dock=DockStyle.Fill;
			newCanvControl.Location=new System.Drawing.Point(1,1);
			newCanvControl.BringToFront();
			c.Parent.Controls.Add(newCanvControl);
			mCanvas.Add(newCanvas);
			Control p=c.Parent;
			// Re-adding the chooser last with Dock Top changes its docking order against the
			// filling canvas, so the canvas fills the space below the chooser instead of being
			// overlapped by it.
			p.Controls.Remove(c);
			c.Dock=DockStyle.Top;
			p.Controls.Add(c);
		}

		/// <summary>
		/// Returns the first control in the panel that is a calibration canvas; the chooser itself
		/// is not one, so it is passed over.
		/// </summary>
		private ICalibCanvas FindICaliInTabPanel(Control parent)
		{
			// Stays null when the panel holds no canvas, which makes ComboChangeCanv return
			// without changes.
			ICalibCanvas res=null;
			foreach (object o in parent.Controls)
			{
				res=(o as Control) as ICalibCanvas;
				if (res!=null) break;
			}
			return res;
		}

		/// <summary>
		/// Buttons share one OptionGroup, so checking one unchecks the others; the selected page
		/// starts a group and is shown checked.
		/// </summary>
		private int InsertPanelItem(ICalibCanvas canv, bool startGroup)
		{
			DevComponents.DotNetBar.ButtonItem itemCalib=new DevComponents.DotNetBar.ButtonItem();
			itemCalib.ButtonStyle=DevComponents.DotNetBar.eButtonStyle.ImageAndText;
			itemCalib.ColorTable=DevComponents.DotNetBar.eButtonColor.Flat;
			itemCalib.ImagePaddingHorizontal=10;
			// Matches the tab name set by AddPage, which is the key ItemCalib_Click searches by.
			itemCalib.Name=canv.Name;
			itemCalib.OptionGroup="Calibrations";
			itemCalib.Text=canv.MenuItemName;
			itemCalib.Click+=new System.EventHandler(ItemCalib_Click);
			itemCalib.BeginGroup=startGroup;
			itemCalib.Checked=startGroup;
			// Returns the item's index in the panel; AddPage does not use it.
			return PanelCalibParams.Items.Add(itemCalib);
		}

		/// <summary>
		/// Tab headers are hidden, so this side-panel button is the only way to switch pages.
		/// </summary>
		private void ItemCalib_Click(object sender, System.EventArgs e)
		{
			if (!(sender is DevComponents.DotNetBar.ButtonItem bi)) return;
			// Linear scan by name; when no tab matches, neither the selection nor the check state
			// changes.
			foreach (DevComponents.DotNetBar.TabItem tab in CalibPages.Tabs)
				if (tab.Name==bi.Name)
				{
					CalibPages.SelectedTab=tab;
					// Because of the shared OptionGroup, checking this button unchecks the one
					// checked before.
					bi.Checked=true;
					break;
				}
		}

		private void saveCancelLogo1_ClickHelp(object sender, System.EventArgs e)
		{
			// Opens help under this form's topic key.
			AGS.ShowHelp(this, "FCalibrations");
		}
		
		/// <summary>
		/// Every canvas must report no error before anything is stored; the first error returns
		/// without setting DialogResult, leaving the dialog open for correction.
		/// </summary>
		private void saveCancelLogo1_ClickSave(object sender, System.EventArgs e)
		{
			System.Xml.XmlNode node;
			// Stays true until some canvas returns a non-null node.
			bool nonNodes=true;
			bool err=false;
			// Starts from empty text and collects only the nodes the canvases return.
			XmlCalibration calib=new XmlCalibration("");
			foreach (ICalibCanvas canv in mCanvas)
			{
				// A canvas may return a null node without an error; it then adds nothing and does
				// not count as content.
				node=canv.GetContent(out err);
				if (err) 
				{
					// Nodes gathered so far are dropped and nothing is stored.
					return;
				}
				if (node!=null)
				{
					calib.AddCalibNode(node);
					nonNodes=false;
				}
			}
			// Saving with no page producing a node, or a failed store, closes the dialog as Cancel
			// rather than writing an empty calibration.
			if (!nonNodes && BaseSensor.ModSensorsConfigCalib(mSensor.IdSensor, calib.GetCalibOutText()))
			{
				// Setting DialogResult on a modal form closes it with this result.
				base.DialogResult=DialogResult.OK;
				return;
			}
			else
			{
				base.DialogResult=DialogResult.Cancel;
				return;
			}
		}

		/// <summary>
		/// Builds one page per parameter listed for the key, in list order. An unknown key throws,
		/// so the caller must pass a key present in CalibTypes.MainDict.
		/// </summary>
		private void LoadPages(CalibKey key, string calib)
		{
			System.Collections.Generic.List<CalibTypeVal> lst=null;
			// TryGetValue leaves lst null on a miss, so the throw below keeps the loop from
			// running on a null list.
			if (!CalibTypes.MainDict.TryGetValue(key, out lst))
				throw(new System.Exception("FCalibrations: CalibTypes.MainDict.TryGetValue exception"));
			// Clearing first means the list holds only the canvases built in this call.
			mCanvas.Clear();
			Torlafen.DataTypes.CalibrationType calibT=Torlafen.DataTypes.CalibrationType.Default;
			// Parsed once, and each parameter's stored method is read from this object.
			XmlCalibration c=new XmlCalibration(calib);
			SelectTab selectT=SelectTab.None;
			// Counts passes so the last parameter can be detected against lst.Count.
			int i=0;
			foreach (CalibTypeVal val in lst)
			{
				++i;
				// The tab chosen on the previous pass was flagged Firsttime; moving it to SecTime
				// ensures only one page is ever selected and starts the option group.
				if (selectT==SelectTab.Firsttime) selectT=SelectTab.SecTime;
				// Mixed example for parameters A, B, C. A's stored method is not offered, so A
				// falls back and stays None. B matches, so B becomes Firsttime and is selected. On
				// C the state moves to SecTime, so C is not selected even though it matches.
				calibT=c.GetCalibType(val.ParamType);
				// A stored method the parameter does not offer falls back to the first listed
				// method, and such a page does not claim the selection. This indexes Lst[0], so
				// every CalibTypeVal needs at least one method.
				if (val.Lst.IndexOf(calibT)<0) calibT=val.Lst[0];
				else if (selectT==SelectTab.None) selectT=SelectTab.Firsttime;
				// If no stored method matched any parameter, the last page is selected so the
				// dialog never opens with no page chosen. With three parameters and no match, only
				// the third gets Firsttime.
				if (i==lst.Count && selectT==SelectTab.None) selectT=SelectTab.Firsttime;
				ICalibCanvas canv=CreateCalibCanv(val.ParamType, calibT, calib);
				// A null canvas (a device type or method with no page) is skipped, so it is
				// neither shown nor saved.
				if (canv!=null) LinkCanvas(canv, val, calibT, selectT);
			}
		}

		/// <summary>
		/// Picks the canvas type from the device type and method. Any combination not listed,
		/// including every FMProfi case, returns null.
		/// </summary>
		private ICalibCanvas CreateCalibCanv(Torlafen.DataTypes.ParamTypes pt, Torlafen.DataTypes.CalibrationType ct, string calib)
		{
			// Stays null for any device type or method that no branch below handles.
			ICalibCanvas canv=null;
			// Each device branch uses the same four classes for Binary, MultiplerOffset,
			// Temperature and Voltage. The branches differ only in which Linear parameters get the
			// chart canvas and which device type it is given.
			if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.Offline)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearMMCTeeChart(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.EyeTekOffline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.RPK)
			{
				// RPK gives the chart canvas only to Fuel; Temperature here gets the plain linear
				// canvas.
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel)
						canv=new CanvCalibLinearMMCTeeChart(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.RPK);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.Gps)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.FMProfi)
			{
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.GoSafe)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.GoSafeTk)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.Itek)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.VT3XX)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.SatDog)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			else if (mCalibKey.DevType==Torlafen.DataTypes.DeviceType.Teltonika)
			{
				if (ct==Torlafen.DataTypes.CalibrationType.Linear)
				{
					if (pt==Torlafen.DataTypes.ParamTypes.Fuel || pt==Torlafen.DataTypes.ParamTypes.Temperature)
						canv=new CanvCalibLinearOnlineTeeChatr(pt, ct, calib, mSerialNr, mSensor, Torlafen.DataTypes.DeviceType.FMOnline);
					else canv=new CanvCalibLinear(pt, ct, calib, mSerialNr, mSensor);
				}
				else if (ct==Torlafen.DataTypes.CalibrationType.Binary)
					canv=new CanvCalibBinary(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.MultiplerOffset)
					canv=new CanvCalibMultiplerOffset(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Temperature)
					canv=new CanvCalibTemperature(pt, ct, calib, mSensor);
				else if (ct==Torlafen.DataTypes.CalibrationType.Voltage)
					canv=new CanvCalibVoltage(pt, ct, calib, mSensor);
			}
			// A null result makes LoadPages skip the page, but in ComboChangeCanv it is cast and
			// used directly.
			return canv;
		}
		
		/// <summary>
		/// The name joins parameter and method, so two pages for one parameter with different
		/// methods stay distinct.
		/// </summary>
		private void LinkCanvas(ICalibCanvas canv, CalibTypeVal val, Torlafen.DataTypes.CalibrationType ct, SelectTab st)
		{
			// For example, parameter Fuel with method Linear gives "FuelLinear", which is also the
			// name of the tab and button.
			canv.Name=val.ParamType.ToString()+ct.ToString();
			mCanvas.Add(canv);
			// Only the flagged page is selected, starts a button group and is shown checked; every
			// other page is added unselected.
			if (st==SelectTab.Firsttime) CalibPages.SelectedTab=AddPage(canv, val, ct, true);
			else AddPage(canv, val, ct, false);
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the container and, through it, the tab items registered with it.
			if (disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed layout: the tab control fills the form with its headers hidden, the
		/// button panel is docked left and the save/help bar is docked at the bottom. Save and help
		/// are wired here. A designer item named tabItem1 stays first in Tabs, ahead of the pages
		/// that AddPage appends.
		/// </summary>
		private void InitializeComponent()
		{
			this.components=new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(FCalibrations));
			this.tabControlPanel1=new DevComponents.DotNetBar.TabControlPanel();
			this.tabItem1=new DevComponents.DotNetBar.TabItem(this.components);
			this.CalibPages=new DevComponents.DotNetBar.TabControl();
			this.PanelCalibParams=new DevComponents.DotNetBar.ItemPanel();
			this.saveCancelLogo1=new Torlafen.CommonComp.SaveCancelLogo();
			((System.ComponentModel.ISupportInitialize)(this.CalibPages)).BeginInit();
			this.CalibPages.SuspendLayout();
			this.SuspendLayout();
			this.tabControlPanel1.Dock=System.Windows.Forms.DockStyle.Fill;
			this.tabControlPanel1.Location=new System.Drawing.Point(0, 25);
			this.tabControlPanel1.Name="tabControlPanel1";
			this.tabControlPanel1.Padding=new System.Windows.Forms.Padding(1);
			this.tabControlPanel1.Size=new System.Drawing.Size(577, 431);
			this.tabControlPanel1.Style.BackColor1.Color=System.Drawing.SystemColors.Control;
			this.tabControlPanel1.Style.Border=DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel1.Style.BorderColor.Color=System.Drawing.SystemColors.ControlDark;
			this.tabControlPanel1.Style.BorderSide=((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
				| DevComponents.DotNetBar.eBorderSide.Bottom)));
			this.tabControlPanel1.Style.GradientAngle=90;
			this.tabControlPanel1.TabIndex=1;
			this.tabControlPanel1.TabItem=this.tabItem1;
			this.tabItem1.AttachedControl=this.tabControlPanel1;
			this.tabItem1.Name="tabItem1";
			this.tabItem1.Text="tabItem1";
			this.CalibPages.CanReorderTabs=true;
			this.CalibPages.Controls.Add(this.tabControlPanel1);
			this.CalibPages.Dock=System.Windows.Forms.DockStyle.Fill;
			this.CalibPages.Location=new System.Drawing.Point(164, 0);
			this.CalibPages.Name="CalibPages";
			this.CalibPages.SelectedTabFont=new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.CalibPages.SelectedTabIndex=0;
			this.CalibPages.Size=new System.Drawing.Size(577, 456);
			this.CalibPages.Style=DevComponents.DotNetBar.eTabStripStyle.Flat;
			this.CalibPages.TabIndex=12;
			this.CalibPages.TabLayoutType=DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			this.CalibPages.Tabs.Add(this.tabItem1);
			this.CalibPages.TabsVisible=false;
			this.PanelCalibParams.AutoScroll=true;
			this.PanelCalibParams.BackgroundStyle.BackColor=System.Drawing.Color.White;
			this.PanelCalibParams.BackgroundStyle.BackgroundImage=global::Torlafen.Devices.Properties.Resources.tlo_kalibracja;
			this.PanelCalibParams.BackgroundStyle.BackgroundImagePosition=DevComponents.DotNetBar.eStyleBackgroundImage.BottomLeft;
			this.PanelCalibParams.BackgroundStyle.BorderBottom=DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.PanelCalibParams.BackgroundStyle.BorderBottomWidth=1;
			this.PanelCalibParams.BackgroundStyle.BorderColor=System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
			this.PanelCalibParams.BackgroundStyle.BorderLeft=DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.PanelCalibParams.BackgroundStyle.BorderLeftWidth=1;
			this.PanelCalibParams.BackgroundStyle.BorderRight=DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.PanelCalibParams.BackgroundStyle.BorderRightWidth=1;
			this.PanelCalibParams.BackgroundStyle.BorderTop=DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.PanelCalibParams.BackgroundStyle.BorderTopWidth=1;
			this.PanelCalibParams.BackgroundStyle.PaddingBottom=1;
			this.PanelCalibParams.BackgroundStyle.PaddingLeft=1;
			this.PanelCalibParams.BackgroundStyle.PaddingRight=1;
			this.PanelCalibParams.BackgroundStyle.PaddingTop=1;
			this.PanelCalibParams.ContainerControlProcessDialogKey=true;
			this.PanelCalibParams.Dock=System.Windows.Forms.DockStyle.Left;
			this.PanelCalibParams.FadeEffect=false;
			this.PanelCalibParams.LayoutOrientation=DevComponents.DotNetBar.eOrientation.Vertical;
			this.PanelCalibParams.LicenseKey="YOUR-DOTNETBAR-LICENSE-KEY";
			this.PanelCalibParams.Location=new System.Drawing.Point(0, 0);
			this.PanelCalibParams.Name="PanelCalibParams";
			this.PanelCalibParams.Size=new System.Drawing.Size(164, 456);
			this.PanelCalibParams.Style=DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.PanelCalibParams.TabIndex=11;
			this.PanelCalibParams.Text="itemPanel1";
			this.saveCancelLogo1.Dock=System.Windows.Forms.DockStyle.Bottom;
			this.saveCancelLogo1.Location=new System.Drawing.Point(0, 456);
			this.saveCancelLogo1.MinimumSize=new System.Drawing.Size(0, 48);
			this.saveCancelLogo1.Name="saveCancelLogo1";
			this.saveCancelLogo1.Size=new System.Drawing.Size(741, 48);
			this.saveCancelLogo1.TabIndex=10;
			this.saveCancelLogo1.ClickSave+=new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
			this.saveCancelLogo1.ClickHelp+=new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(741, 504);
			this.Controls.Add(this.CalibPages);
			this.Controls.Add(this.PanelCalibParams);
			this.Controls.Add(this.saveCancelLogo1);
			this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name="FCalibrations";
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text="FCalibrations";
			((System.ComponentModel.ISupportInitialize)(this.CalibPages)).EndInit();
			this.CalibPages.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
