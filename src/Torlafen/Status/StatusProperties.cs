/*
 * Dockable panel listing status groups in a checkable table, where each check the user makes
 * selects or clears that group for the table status form. InitContent and RefreshContent both
 * reload the groups with mInitializeMode set. Check events raised during that reload are therefore
 * ignored. User checks go to SGP.CheckGroup and raise StatusContent.WindowNeedRefresh.
 */
using Torlafen.Status.Tools;
using Torlafen.Plugins;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.Status
{
	public class StatusProperties : DockContent, IFormInitialize, ILocalizable
	{
		/// <summary>
		/// True only while groups are being reloaded; the check handler returns early when it is
		/// set.
		/// </summary>
		private bool mInitializeMode;

		private System.ComponentModel.IContainer components;
		private GroupListView ListViewGroup;
		public PanelEx BackPanel;
		public PanelEx BackPanel1;

		public StatusProperties()
		{
			InitializeComponent();

			Localize();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["StatusMod.ExpPanelGroups"];
			}
		}

		#region IFormInitialize Members

		public virtual bool InitContent()
		{
			mInitializeMode = true;
			ListViewGroup.RefreshGroups(EStatusForms.TableStatus);
			// The flag is cleared only if RefreshGroups returns normally; an exception leaves it
			// set, and later user checks are ignored.
			mInitializeMode = false;
			return true;
		}

		public void ClearContent()
		{
		}

		public void RefreshContent()
		{
			mInitializeMode = true;
			ListViewGroup.RefreshGroups(EStatusForms.TableStatus);
			mInitializeMode = false;
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusProperties));
            this.BackPanel = new DevComponents.DotNetBar.PanelEx();
            this.BackPanel1 = new DevComponents.DotNetBar.PanelEx();
            this.ListViewGroup = new GroupListView(this.components);
            this.BackPanel.SuspendLayout();
            this.BackPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ListViewGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BackPanel.Controls.Add(this.BackPanel1);
            this.BackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackPanel.Location = new System.Drawing.Point(0, 0);
            this.BackPanel.Name = "BackPanel";
            this.BackPanel.Size = new System.Drawing.Size(441, 415);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            this.BackPanel.TabIndex = 2;
            // 
            // BackPanel1
            // 
            this.BackPanel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.BackPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BackPanel1.Controls.Add(this.ListViewGroup);
            this.BackPanel1.Location = new System.Drawing.Point(2, 2);
            this.BackPanel1.Name = "BackPanel1";
            this.BackPanel1.Size = new System.Drawing.Size(437, 411);
            this.BackPanel1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel1.Style.GradientAngle = 90;
            this.BackPanel1.TabIndex = 2;
            // 
            // ListViewGroup
            // 
            this.ListViewGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewGroup.FullRowSelect = true;
            this.ListViewGroup.GridLines = XPTable.Models.GridLines.Both;
            this.ListViewGroup.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.ListViewGroup.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewGroup.HideSelection = true;
            this.ListViewGroup.Location = new System.Drawing.Point(0, 0);
            this.ListViewGroup.Name = "ListViewGroup";
            this.ListViewGroup.NoItemsText = "";
            this.ListViewGroup.Size = new System.Drawing.Size(437, 411);
            this.ListViewGroup.TabIndex = 2;
            this.ListViewGroup.Text = "groupListView1";
            this.ListViewGroup.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ListViewGroup.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ListViewGroup.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler(this.ListViewGroup_CellCheckChanged);
            // 
            // StatusProperties
            // 
            this.AutoHidePortion = 270;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(441, 415);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.BackPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StatusProperties";
            this.ShowInTaskbar = false;
            this.Text = "StatusProperties";
            this.BackPanel.ResumeLayout(false);
            this.BackPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ListViewGroup)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void ListViewGroup_CellCheckChanged(object sender, XPTable.Events.CellCheckBoxEventArgs e)
		{
			if (mInitializeMode)
				return;

			// The row's Tag is cast with as, so a row whose Tag is not a StGroup passes null to
			// CheckGroup.
			SGP.CheckGroup(ListViewGroup.TableModel.Rows[e.Row].Tag as StGroup, e.Cell.Checked, EStatusForms.TableStatus);
			StatusContent.WindowNeedRefresh = true;
		}
	}
}
