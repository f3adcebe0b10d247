/*
 * Dockable panel that hosts a vehicle tree and turns each vehicle check change into a status
 * selection for the table status form. The constructor builds the controls and then sets the
 * localized title. InitContent must run before any check is forwarded: it hides archived items,
 * attaches the handler, then initializes and refreshes the tree.
 */
using Torlafen.Status.Tools;
using Torlafen.Plugins;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.CommonComp.TreeControls;

namespace Torlafen.Status
{
	public class StatusOwners : DockContent, IFormInitialize, ILocalizable
	{
		private System.ComponentModel.IContainer components;

		private PanelEx BackPanel;
		private PanelEx BackPanel1;
		private FilteredVehiclesTreeView MOTree;

		public StatusOwners()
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
			// With no localizer the title keeps the designer text "StatusOwners".
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["StatusMod.ExpPanelOwners"];
			}
		}

		#region IFormInitialize Members

		public virtual bool InitContent()
		{
			MOTree.UserCanDisplayArchivedItems = false;
            // Each call to InitContent adds another subscription, so calling it twice forwards
            // every check twice.
            MOTree.VehicleCheckChanged += VehicleCheckChanged;
			MOTree.Initialize();
			MOTree.StartRefresh();

			return true;
		}

		public void ClearContent()
		{
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusOwners));
			BackPanel = new PanelEx();
			BackPanel1 = new PanelEx();
			MOTree = new FilteredVehiclesTreeView();
			BackPanel.SuspendLayout();
			SuspendLayout();
			// 
			// BackPanel
			// 
			BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
			BackPanel.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			BackPanel.Controls.Add(BackPanel1);
			BackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			BackPanel.Location = new System.Drawing.Point(0, 0);
			BackPanel.Name = "BackPanel";
			BackPanel.Size = new System.Drawing.Size(441, 415);
			BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
			BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
			BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			BackPanel.Style.GradientAngle = 90;
			BackPanel.TabIndex = 2;
			// 
			// BackPanel1
			// 
			BackPanel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			BackPanel1.CanvasColor = System.Drawing.SystemColors.Control;
			BackPanel1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			BackPanel1.Location = new System.Drawing.Point(2, 2);
			BackPanel1.Name = "BackPanel1";
			BackPanel1.Size = new System.Drawing.Size(437, 411);
			BackPanel1.Style.Alignment = System.Drawing.StringAlignment.Center;
			BackPanel1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
			BackPanel1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
			BackPanel1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			BackPanel1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			BackPanel1.Style.GradientAngle = 90;
			BackPanel1.TabIndex = 2;
			// 
			// MOTree
			// 
			MOTree.Dock = System.Windows.Forms.DockStyle.Fill;
			MOTree.Location = new System.Drawing.Point(0, 0);
			MOTree.Name = "MOTree";
			MOTree.Size = new System.Drawing.Size(441, 415);
			MOTree.TabIndex = 3;
			// 
			// StatusOwners
			// 
			AutoHidePortion = 270;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			ClientSize = new System.Drawing.Size(441, 415);
			CloseButton = false;
			CloseButtonVisible = false;
			Controls.Add(MOTree);
			Controls.Add(BackPanel);
			DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
				| WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
			DoubleBuffered = true;
			Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "StatusOwners";
			ShowInTaskbar = false;
			Text = "StatusOwners";
			BackPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

        private void VehicleCheckChanged(object sender, VehicleTreeObjectCheckedEventArgs e)
        {
            // Sends the vehicle id and its new check state to the shared selection for the table
            // status form.
            SGP.CheckMO(e.Vehicle.Id, e.Checked, EStatusForms.TableStatus);
            // Raises a shared flag so the status window knows it must redraw.
            StatusContent.WindowNeedRefresh = true;
        }

    }
}
