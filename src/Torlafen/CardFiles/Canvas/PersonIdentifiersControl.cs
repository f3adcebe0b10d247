/*
 * A Windows Forms control that shows a worker's RFID identifiers as read-only text boxes in a
 * top-down flow panel, with an add button kept as the last child. It does not save anything; it
 * records pending changes in three lists that the caller reads through UpdatedIdentifiers,
 * NewIdentifiers and DeletedIdentifiers. SetIdentifiers loads a set and resets those lists, and
 * the add, edit and delete buttons open an IdentifierForm dialog or remove a box, moving entries
 * between the lists. Display text comes from the RFID types cache, which Initialize refreshes.
 * WorkerId should be set before any dialog opens, since it is passed to each form and stamped on
 * new identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FentaTo;
using Torlafen.CardFiles.Workers;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CardFiles.Canvas
{
	internal class PersonIdentifiersControl : UserControl, ILocalizable
	{

		/// <summary>
		/// Only ChangeBehavior assigns this, after updating existing boxes, so AddIdentifierControl
		/// builds later boxes in the current mode.
		/// </summary>
		private bool readOnly = false;
		private System.ComponentModel.IContainer components = null;
		private FlowLayoutPanel IdentifiersDisplayControl;
		private DevComponents.DotNetBar.ButtonX AddIdentifierButton;
		[System.ComponentModel.Browsable(false)]
		public IEnumerable<UpdatedWorkerRfid> UpdatedIdentifiers { get { return updatedIdentifiers; } }
		[System.ComponentModel.Browsable(false)]
		public IEnumerable<WorkerRfid> NewIdentifiers { get { return newIdentifiers; } }
		[System.ComponentModel.Browsable(false)]
		public IEnumerable<WorkerRfid> DeletedIdentifiers { get { return deletedIdentifiers; } }
		[System.ComponentModel.Browsable(true)]
		public bool ReadOnly { get { return readOnly; } set { ChangeBehavior(value); } }
		[System.ComponentModel.Browsable(false)]
		public int WorkerId { get; set; }

		/// <summary>
		/// An identifier loaded by SetIdentifiers is wrapped into updatedIdentifiers on its first
		/// edit and goes to deletedIdentifiers on delete. One added in this control stays in
		/// newIdentifiers and is simply dropped from it on delete, so it never shows up as deleted.
		/// </summary>
		IList<UpdatedWorkerRfid> updatedIdentifiers = new List<UpdatedWorkerRfid>();
		IList<WorkerRfid> newIdentifiers = new List<WorkerRfid>();
		IList<WorkerRfid> deletedIdentifiers = new List<WorkerRfid>();

		public PersonIdentifiersControl()
		{
			InitializeComponent();
			DoubleBuffered = true;
			AddIdentifierButton.Image = Resources.Add16;
			Localize();
		}
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				AddIdentifierButton.Text = LC.Localizer["CardFiles.AddIdentifier"];
			}
		}

		public void Initialize()
		{
			AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.RfidTypes);
		}

		public void SetIdentifiers(IEnumerable<WorkerRfid> identifiers)
		{
			updatedIdentifiers.Clear();
			newIdentifiers.Clear();
			deletedIdentifiers.Clear();
			// Only TextBoxX children are removed, so the add button survives. The i-- is needed
			// because RemoveAt shifts the later controls down, and without it the box after each
			// removed one would be skipped.
			for (int i = 0; i < IdentifiersDisplayControl.Controls.Count; i++)
			{
				if (IdentifiersDisplayControl.Controls[i] is TextBoxX)
				{
					IdentifiersDisplayControl.Controls.RemoveAt(i);
					i--;
				}
			}
			foreach (var identifier in identifiers) AddIdentifierControl(identifier);
		}

		private void AddIdentifierControl(WorkerRfid identifier)
		{
			TextBoxX tb = new TextBoxX();
			tb.Border.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			tb.Border.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			tb.Border.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			tb.Border.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			tb.Border.Class = "TextBoxBorder";
			tb.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// ButtonCustom is the edit button (its handler is attached below) and ButtonCustom2 is
			// the delete button; both are hidden in read-only mode.
			tb.ButtonCustom.Visible = !readOnly;
			tb.ButtonCustom2.Visible = !readOnly;
			tb.ButtonCustom2.Image = Resources.Delete16;
			tb.ButtonCustom2Click += IdentifierDeleteButtonClicked;
			tb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			tb.Location = new System.Drawing.Point(0, 0);
			tb.Name = identifier.RfidText;
			tb.Margin = new System.Windows.Forms.Padding(3, 3, 15, 2);
			tb.Size = new System.Drawing.Size(220, 20);
			// The Tag carries the identifier, which the edit and delete handlers read back and
			// compare by reference against the change lists.
			tb.Tag = identifier;
			tb.ReadOnly = true;
			tb.BackColor = readOnly ? AGS.Const.TextBoxBgColor : System.Drawing.Color.White;
			tb.Text = GetIdentifierDisplayText(identifier);
			tb.ButtonCustomClick += IdentifierEditButtonClicked;
			IdentifiersDisplayControl.Controls.Add(tb);
			// After Add the new box is last, so index Count - 2 puts it just before the add
			// button. For example, with two boxes plus the button, Count becomes 4 and the new box
			// moves to index 2, pushing the button to 3.
			IdentifiersDisplayControl.Controls.SetChildIndex(tb, IdentifiersDisplayControl.Controls.Count - 2);
		}

		private string GetIdentifierDisplayText(WorkerRfid identifier)
		{
			var cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.RfidTypes, CacheRefreshType.IfNotSet) as RfidTypesCache;
			return identifier.GetValueAndTypeString(cache);
		}

		private void IdentifierDeleteButtonClicked(object sender, EventArgs e)
		{
			TextBoxX tb = sender as TextBoxX;
			var identifier = tb.Tag as WorkerRfid;
			// A wrapped identifier is removed from updatedIdentifiers and the wrapper itself is
			// queued as deleted.
			if (newIdentifiers.Contains(identifier)) newIdentifiers.Remove(identifier);
			else
			{
				if (identifier is UpdatedWorkerRfid) updatedIdentifiers.Remove((UpdatedWorkerRfid)identifier);
				deletedIdentifiers.Add(identifier);
			}
			IdentifiersDisplayControl.Controls.Remove(tb);
		}

		private void IdentifierEditButtonClicked(object sender, EventArgs e)
		{
			TextBoxX tb = sender as TextBoxX;
			var identifier = tb.Tag as WorkerRfid;
			// Membership in newIdentifiers decides whether the dialog edits a not-yet-saved
			// identifier.
			var isNew = newIdentifiers.Contains(identifier);
			var control = new IdentifierForm();
			control.WorkerId = this.WorkerId;
			control.SetDataToEdit(identifier, isNew);
			if (control.ShowDialog(this) == DialogResult.OK)
			{
				if (isNew)
				{
					// A new identifier is edited in place, including its number, since it only
					// exists in newIdentifiers.
					identifier.ApplyDate = control.ApplyDate;
					identifier.ExpireDate = control.ExpireDate;
					identifier.RfidType = control.IdentifierType;
					identifier.Rfid = control.Number;
					identifier.RfidText = control.NumberText;
					identifier.IdCountry = control.IdCountry;
					tb.Text = GetIdentifierDisplayText(identifier);
				}
				else
				{
					// For a loaded identifier only the dates, type and country change. The first
					// edit wraps it and swaps the Tag, so later edits update that wrapper and a
					// delete finds it.
					UpdatedWorkerRfid uwr = null;
					if (identifier is UpdatedWorkerRfid)
					{
						uwr = identifier as UpdatedWorkerRfid;
						uwr.NewApplyDate = control.ApplyDate;
						uwr.NewExpireDate = control.ExpireDate;
						uwr.NewRfidType = control.IdentifierType;
						uwr.IdCountry = control.IdCountry;
					}
					else
					{
						uwr = new UpdatedWorkerRfid(identifier, control.ApplyDate, control.ExpireDate, control.IdentifierType, control.IdCountry);
						updatedIdentifiers.Add(uwr);
						tb.Tag = uwr;
					}
					tb.Text = GetIdentifierDisplayText(uwr);
				}
			}
		}

		private void AddIdentifierButton_Click(object sender, EventArgs e)
		{
			var control = new IdentifierForm();
			control.WorkerId = this.WorkerId;
			if (control.ShowDialog(this) == DialogResult.OK)
			{
				// The new identifier gets the current WorkerId and is both queued and shown.
				var newIdentifier = new WorkerRfid()
				{
					IdWorker = WorkerId,
					RfidType = control.IdentifierType,
					Rfid = control.Number,
					RfidText = control.NumberText,
					ApplyDate = control.ApplyDate,
					ExpireDate = control.ExpireDate,
					IdCountry = control.IdCountry
				};
				newIdentifiers.Add(newIdentifier);
				AddIdentifierControl(newIdentifier);
			}
		}

		/// <summary>
		/// Boxes already shown are updated here; boxes created later take their state from the
		/// field set at the end.
		/// </summary>
		private void ChangeBehavior(bool readOnly)
		{
			AddIdentifierButton.Visible = !readOnly;
			foreach (Control control in IdentifiersDisplayControl.Controls)
			{
				if (control is TextBoxX)
				{
					TextBoxX tb = (TextBoxX)control;
					tb.ButtonCustom.Visible = !readOnly;
					tb.BackColor = readOnly ? AGS.Const.TextBoxBgColor : System.Drawing.Color.White;
					tb.ButtonCustom2.Visible = !readOnly;
				}
			}
			this.readOnly = readOnly;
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
			this.IdentifiersDisplayControl = new System.Windows.Forms.FlowLayoutPanel();
			this.AddIdentifierButton = new DevComponents.DotNetBar.ButtonX();
			this.IdentifiersDisplayControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// IdentifiersDisplayControl
			// 
			this.IdentifiersDisplayControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.IdentifiersDisplayControl.Controls.Add(this.AddIdentifierButton);
			this.IdentifiersDisplayControl.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.IdentifiersDisplayControl.Location = new System.Drawing.Point(10, 10);
			this.IdentifiersDisplayControl.Margin = new System.Windows.Forms.Padding(0);
			this.IdentifiersDisplayControl.Name = "IdentifiersDisplayControl";
			this.IdentifiersDisplayControl.Size = new System.Drawing.Size(524, 255);
			this.IdentifiersDisplayControl.TabIndex = 0;
			// 
			// AddIdentifierButton
			// 
			this.AddIdentifierButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.AddIdentifierButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.AddIdentifierButton.Location = new System.Drawing.Point(3, 10);
			this.AddIdentifierButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
			this.AddIdentifierButton.Name = "AddIdentifierButton";
			this.AddIdentifierButton.Size = new System.Drawing.Size(135, 23);
			this.AddIdentifierButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.AddIdentifierButton.TabIndex = 1;
			this.AddIdentifierButton.Text = "Dodaj identyfikator";
			this.AddIdentifierButton.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			this.AddIdentifierButton.Click += new System.EventHandler(this.AddIdentifierButton_Click);
			// 
			// PersonIdentifiersControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.IdentifiersDisplayControl);
			this.Name = "PersonIndentifiers";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Size = new System.Drawing.Size(544, 275);
			this.IdentifiersDisplayControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
