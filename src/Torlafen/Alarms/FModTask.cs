/*
 * Dialog for editing an existing manual task through an embedded MOTaskCanv canvas. The caller
 * sets ActTask and ActUnit and then calls InitContent, which passes both to the canvas and returns
 * the canvas's own initialization result. Save copies the task's id, state and measure object into
 * a new BaseTaskEventEdit and lets the canvas validate and complete it. The dialog closes with OK
 * only if that check and the record's Save both succeed.
 */
using System;
using System.Windows.Forms;
using Torlafen.LangTools;
using Plugins = Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Formatka modyfikacji zlecania zadań ręcznych
	/// </summary>
	public class FModTask : System.Windows.Forms.Form, ILocalizable, Plugins.IFormInitialize
	{
		#region Pola klasy
		
		/// <summary>
		/// Must be set before InitContent and Save, because OnBtnSaveClick reads it without a null
		/// check.
		/// </summary>
		private TaskEventObj mActTask;
		
		/// <summary>
		/// Stays -1 until the caller assigns a unit.
		/// </summary>
		private int mActUnit = -1;
		
		#endregion
		
		private System.ComponentModel.IContainer components;
		private MOTaskCanv TaskCanv;
		private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;

		
		#region Properties
		

		
		/// <summary>
		/// Aktualna jednostka wywoująca formatkę
		/// </summary>
		public int ActUnit
		{
			get { 
				return mActUnit; 
			}
			set { 
				mActUnit = value; 
			}
		}		

		/// <summary>
		/// Edytowane zadanie
		/// </summary>
		public TaskEventObj ActTask
		{
			get { 
				return mActTask; 
			}
			set { 
				mActTask = value; 
			}
		}
		
		
		#endregion properties
		
		/// <summary>
		/// konstruktor
		/// </summary>
		public FModTask()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Lokalizacja tekstów
			Localize();
		}
		
		/// <summary>
		/// Lokalizacja tekstów
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer == null)
				return ;

			Text = LC.Localizer["AlarmMod.FModTaskTitle"];
			
		}

		#region Funkcje interfejsu
		
		/// <summary>
		/// Ustawia zawartosc kontrolek formatki 
		/// </summary>
		/// <returns></returns>
		public bool InitContent()
		{
			// Values are copied at this moment, so later changes to ActTask or ActUnit do not
			// reach the canvas unless InitContent runs again.
			TaskCanv.ActTask = mActTask;
			TaskCanv.ActUnit = mActUnit;
			return TaskCanv.InitContent();
		}

		private void OnBtnCancelClick(object sender, EventArgs e)
		{
			// Sets Cancel before closing so the code that opened the dialog sees it as cancelled.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void OnBtnHelpClick(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FModTaskEvents");
		}

		private void OnBtnSaveClick(object sender, EventArgs e)
		{
			// The identity fields come from the edited task; everything else is left to
			// TaskCanv.CheckData.
			BaseTaskEventEdit edObj = new BaseTaskEventEdit();
			edObj.IdTaskEvent = mActTask.IdTaskEvent;
			edObj.State = (byte)mActTask.State;
			edObj.IdMeasureObject = mActTask.IdMeasureObject;
			// Because of the && short-circuit, Save is not called when validation fails; if either
			// step fails, DialogResult is not set and the dialog stays open.
			if (TaskCanv.CheckData(edObj) && edObj.Save())
				DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		
		#endregion Funkcje interfejsu

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            TaskCanv = new Torlafen.Alarms.MOTaskCanv();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.SuspendLayout();
            // 
            // TaskCanv
            // 
            this.TaskCanv.ActTask = null;
            this.TaskCanv.ActUnit = -1;
            this.TaskCanv.ActWorker = -1;
            this.TaskCanv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.TaskCanv.Location = new System.Drawing.Point(12, 12);
            this.TaskCanv.Name = "TaskCanv";
            this.TaskCanv.Size = new System.Drawing.Size(427, 231);
            this.TaskCanv.TabIndex = 0;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 249);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(450, 48);
            this.saveCancelLogo1.TabIndex = 26;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnSaveClick);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            this.saveCancelLogo1.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnCancelClick);
            // 
            // FModTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 297);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.TaskCanv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FModTask";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FModTask";
            this.ResumeLayout(false);
		}
		
		#endregion	
	}
}
