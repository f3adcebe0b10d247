/*
 * Shows a fixed dialog with three text boxes for the shift names, filled from the schedule-task
 * cache and read back trimmed after confirmation. The constructor builds the controls, applies
 * localized captions, then loads the current names; the OK button sets DialogResult.OK and closes
 * the form.
 */
using System;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Plugins;
using Torlafen.LangTools;


namespace Torlafen.Organizer
{
	/// <summary>
	/// Dialog for renaming the three shifts; callers read Sh1Name..Sh3Name after a DialogResult.OK
	/// result.
	/// </summary>
	public class FEditShiftsNames : CFBaseForm, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private TextBox TBoxSh2;
		private Label LabelSh1;
		private TextBox TBoxSh1;
		private Label LabelSh2;
		private TextBox TBoxSh3;
		private Label LabelSh3;
		
		public FEditShiftsNames()
		{
			InitializeComponent();
			// Localize runs before InitContent; with no localizer, the designer captions stay.
			Localize();
			InitContent();
		}

		#region ILocalizable implementation
		
		public void         Localize() {

			if (LC.Localizer != null) {
				
				Text                     = LC.Localizer["Organizer.ShiftsNames"];
				
				LabelSh1.Text            = LC.Localizer["Organizer.Shift1"];
				LabelSh2.Text            = LC.Localizer["Organizer.Shift2"];
				LabelSh3.Text            = LC.Localizer["Organizer.Shift3"];
			}
		}
		
		#endregion
		
		#region IFromInitialize Members

		/// <summary>
		/// Calling this again reloads the cache and overwrites any unsaved edits in boxes whose
		/// shift is found.
		/// </summary>
		public bool InitContent()
		{
			// Refresh forces a reload so the boxes show current names; a missing or differently
			// typed cache leaves the boxes as they are and returns false.
			var sc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.ScheduleTask, CacheRefreshType.Refresh) as ScheduleTaskCache;
			if (sc == null)
			{
				return false;
			}

			foreach (ScheduleTaskObj itm in sc.Items)
			{
				// Only shift tasks count; an OrderNumber outside the three shift values is
				// ignored, and a later duplicate overwrites an earlier one's name.
				if (itm.TaskType == (sbyte)ScheduleTaskType.Shift)
				{
					if (itm.OrderNumber == (short)ScheduleShiftType.Shift1)
					{
						TBoxSh1.Text = itm.Name;
					}

					if (itm.OrderNumber == (short)ScheduleShiftType.Shift2)
					{
						TBoxSh2.Text = itm.Name;
					}

					if (itm.OrderNumber == (short)ScheduleShiftType.Shift3)
					{
						TBoxSh3.Text = itm.Name;
					}
				}
			}

			// Returns true even when no shift item matched, in which case the boxes keep their
			// previous text.
			return true;

		}
		
		#endregion

		public string Sh1Name
		{
			get
			{
				// Trimmed, so a whitespace-only entry yields an empty name.
				return this.TBoxSh1.Text.Trim();
			}
		}
		
		/// <summary>
		/// Trimmed the same way as Sh1Name.
		/// </summary>
		public string Sh2Name
		{
			get
			{
				return this.TBoxSh2.Text.Trim();
			}
		}
		
		
		/// <summary>
		/// Trimmed the same way as Sh1Name.
		/// </summary>
		public string Sh3Name
		{
			get
			{
				return this.TBoxSh3.Text.Trim();
			}
		}
		
		private void okCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			// Setting DialogResult is what lets ShowDialog report confirmation; Cancel never sets
			// it here.
			this.DialogResult = DialogResult.OK;
			// On a modal dialog, closing here ends ShowDialog with the OK result set above.
			this.Close();
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base form always gets to release its
			// own resources.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while the controls are created and placed, then resumed once at the
		/// end.
		/// </summary>
		private void InitializeComponent()
		{
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.TBoxSh2 = new System.Windows.Forms.TextBox();
			this.LabelSh1 = new System.Windows.Forms.Label();
			this.TBoxSh1 = new System.Windows.Forms.TextBox();
			this.LabelSh2 = new System.Windows.Forms.Label();
			this.TBoxSh3 = new System.Windows.Forms.TextBox();
			this.LabelSh3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// okCancelLogo1
			//
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 149);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(437, 48);
			this.okCancelLogo1.TabIndex = 0;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			//
			// TBoxSh2
			//
			this.TBoxSh2.Location = new System.Drawing.Point(137, 64);
			this.TBoxSh2.Name = "TBoxSh2";
			this.TBoxSh2.Size = new System.Drawing.Size(194, 20);
			this.TBoxSh2.TabIndex = 1;
			//
			// LabelSh1
			//
			this.LabelSh1.Location = new System.Drawing.Point(2, 42);
			this.LabelSh1.Name = "LabelSh1";
			this.LabelSh1.Size = new System.Drawing.Size(133, 13);
			this.LabelSh1.TabIndex = 8;
			this.LabelSh1.Text = "Zmiana 1";
			this.LabelSh1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// TBoxSh1
			//
			this.TBoxSh1.Location = new System.Drawing.Point(137, 38);
			this.TBoxSh1.Name = "TBoxSh1";
			this.TBoxSh1.Size = new System.Drawing.Size(194, 20);
			this.TBoxSh1.TabIndex = 7;
			//
			// LabelSh2
			//
			this.LabelSh2.Location = new System.Drawing.Point(2, 67);
			this.LabelSh2.Name = "LabelSh2";
			this.LabelSh2.Size = new System.Drawing.Size(133, 13);
			this.LabelSh2.TabIndex = 8;
			this.LabelSh2.Text = "Zmiana 2";
			this.LabelSh2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// TBoxSh3
			//
			this.TBoxSh3.Location = new System.Drawing.Point(137, 91);
			this.TBoxSh3.Name = "TBoxSh3";
			this.TBoxSh3.Size = new System.Drawing.Size(194, 20);
			this.TBoxSh3.TabIndex = 1;
			//
			// LabelSh3
			//
			this.LabelSh3.Location = new System.Drawing.Point(2, 94);
			this.LabelSh3.Name = "LabelSh3";
			this.LabelSh3.Size = new System.Drawing.Size(133, 13);
			this.LabelSh3.TabIndex = 8;
			this.LabelSh3.Text = "Zmiana 3";
			this.LabelSh3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// FEditShiftsNames
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(437, 197);
			this.Controls.Add(this.LabelSh3);
			this.Controls.Add(this.LabelSh2);
			this.Controls.Add(this.LabelSh1);
			this.Controls.Add(this.TBoxSh3);
			this.Controls.Add(this.TBoxSh1);
			this.Controls.Add(this.TBoxSh2);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FEditShiftsNames";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Nazwy zmian";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
