/*
 * Shows a small dialog for entering the external system name, with the text box filled in from
 * AGS.ExternalSystemName when it opens. OK and Cancel set the dialog result, and Enter and Escape
 * trigger them, so the caller reads the edited value through ExternalSysName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
	///<summary>
	///Определяем название внешней системы.
	///</summary>
	public class FExternalSystemName : Form
	{
		private IContainer components;

		private TextBox TBName;

		private Button ButtonOK;

		private Button ButtonCancel;

		///<summary>
		///Конструктор без параметров
		///</summary>		
		public FExternalSystemName()
		{
			InitializeComponent();
			
			// This must come after InitializeComponent, because that call creates TBName.
			TBName.Text = AGS.ExternalSystemName;
		}
		
		///<summary>
		///Свойство, котороые возвращает название внешней системы
		///</summary>		
		public string ExternalSysName
		{
			get
			{
				// The text is trimmed, so input made only of spaces gives an empty string.
				return TBName.Text.Trim();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			TBName = new TextBox();
			ButtonOK = new Button();
			ButtonCancel = new Button();
			SuspendLayout();
			// 
			// TBName
			// 
			TBName.Location = new Point(23, 12);
			TBName.Name = "TBName";
			TBName.Size = new Size(242, 20);
			TBName.TabIndex = 0;
			// 
			// ButtonOK
			// 
			ButtonOK.DialogResult = DialogResult.OK;
			ButtonOK.Location = new Point(71, 58);
			ButtonOK.Name = "ButtonOK";
			ButtonOK.Size = new Size(75, 23);
			ButtonOK.TabIndex = 1;
			ButtonOK.Text = "OK";
			ButtonOK.UseVisualStyleBackColor = true;
			// 
			// ButtonCancel
			// 
			ButtonCancel.DialogResult = DialogResult.Cancel;
			ButtonCancel.Location = new Point(152, 58);
			ButtonCancel.Name = "ButtonCancel";
			ButtonCancel.Size = new Size(75, 23);
			ButtonCancel.TabIndex = 1;
			ButtonCancel.Text = "Anuluj";
			ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// FExternalSystemName
			// 
			AcceptButton = ButtonOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = ButtonCancel;
			ClientSize = new Size(287, 93);
			ControlBox = false;
			Controls.Add(ButtonCancel);
			Controls.Add(ButtonOK);
			Controls.Add(TBName);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FExternalSystemName";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Podaj nazwę systemu zewnętrznego";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
