/*
 * Docks a map control, fed by the module's map data source, and gives it a context menu whose item
 * opens the last mouse position in an external web map. Each mouse move over the map overwrites
 * the stored position, so the menu uses the latest pointer location, or the initial default if the
 * pointer never moved.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace Torlafen.Maps
{
	public class FormMapContent : DockContent
	{
		public MapCtrl MapCtrl1;
		private ContextMenuStrip CtxMenu;
		private LonLat mLonLat = new LonLat(21, 51);
		private System.ComponentModel.IContainer components = null;

		#region Constructor
		public FormMapContent()
		{
			InitializeComponent();

			MapCtrl1.SetMapSource(Maps.MInf.ModInfo.GetMapDataSource());
			MapCtrl1.OnMapMouseMove += SaveCurrentCoords;
			// Id 1 is the only tag StatusItem_Click handles, so an item added with any other id
			// does nothing when clicked.
			AddItemMenu(1, LangTools.LC.Localizer[@"StatusMod.ShowOnExtMap"],
				ResData.Properties.Resources.GoToMap16, false);
		}
		#endregion

		private void SaveCurrentCoords(object sender, LonLatEventArgs e)
		{
			mLonLat = new LonLat(e.LL);
		}

		private void FormMapContent_ClientSizeChanged(object sender, EventArgs e)
		{
		}

		public void AddItemMenu(int id, string name, Image img, bool isDefault)
		{
			ToolStripItem m = CtxMenu.Items.Add(name, img);
			m.Name = name;
			m.Tag = id;
			m.Click += StatusItem_Click;
			m.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((byte)(238)));
		}

		private void StatusItem_Click(object sender, EventArgs e)
		{
			// This unboxes the int Tag that AddItemMenu sets.
			var id = (int) ((ToolStripItem) sender).Tag;
			switch (id)
			{
				case 1:
					ShowOutSideMap();
					break;
			}
		}

		private void ShowOutSideMap()
		{
			// A value above 360 in either coordinate counts as no usable position, so nothing is
			// opened.
			if ((mLonLat == null) || (mLonLat.Latitude > 360) || (mLonLat.Longitude > 360)) return;

			// en-US number formatting gives a dot separator and five decimals whatever the user's
			// locale, so 51.2 becomes 51.20000.
			var proc = new System.Diagnostics.ProcessStartInfo(String.Format(
				new System.Globalization.CultureInfo("en-US", false).NumberFormat,
				@"http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl",
				mLonLat.Latitude,
				mLonLat.Longitude,
				mLonLat.ToString()
				)) {UseShellExecute = true};
			// If the shell cannot launch the address, the error is ignored and the form carries
			// on.
			try
			{
				System.Diagnostics.Process.Start(proc);
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MapCtrl1 = new MapCtrl();
			this.CtxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// MapCtrl1
			// 
			this.MapCtrl1.AnimationPanelVisible = false;
			this.MapCtrl1.BackColor = System.Drawing.Color.Transparent;
			this.MapCtrl1.ContextMenuStrip = this.CtxMenu;
			this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
			this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MapCtrl1.EditedArea = null;
			this.MapCtrl1.EditorObj = null;
			this.MapCtrl1.EmptyMap = false;
			this.MapCtrl1.Location = new System.Drawing.Point(0, 0);
			this.MapCtrl1.MapCrossVisible = false;
			this.MapCtrl1.MapScaleVisible = false;
			this.MapCtrl1.MapZoomBkgColor = System.Drawing.Color.FromArgb(59, 100, 149, 237);
			this.MapCtrl1.Name = "MapCtrl1";
			this.MapCtrl1.Size = new System.Drawing.Size(564, 401);
			this.MapCtrl1.TabIndex = 4;
			// 
			// CtxMenu
			// 
			this.CtxMenu.Name = "CtxMenu";
			this.CtxMenu.Size = new System.Drawing.Size(61, 4);
			// 
			// FormMapContent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(564, 401);
			this.Controls.Add(this.MapCtrl1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((byte)(238)));
			this.Name = "FormMapContent";
			this.Text = "FormMapContent";
			this.ClientSizeChanged += new System.EventHandler(this.FormMapContent_ClientSizeChanged);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
