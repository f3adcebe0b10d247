/*
 * Configuration page for alarms and tasks: a bevel heading over one checkbox, tied to the config
 * entry /Main/AlarmsAndTasks/TaskRemind. SetContent loads that entry into the checkbox, passing
 * true as the default, and GetContent writes the checkbox state back and always reports success.
 * The object-based overloads do nothing, and the second of them returns false.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//AGS usings
using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
	public class AlarmAndTaskCfg : UserControl, IConfigCanvas, ILocalizable
	{
		private IContainer components;
		private CheckBox ChBoxRemindTasks;
		private BevelLine BevelTasksCfg;

		public AlarmAndTaskCfg()
		{
			InitializeComponent();
			// Localize must run after InitializeComponent because it writes to the controls that
			// method creates; it replaces the designer's placeholder texts.
			Localize();
		}

		#region -------------  ILocalizable ---------------------------
		public void Localize()
		{
			BevelTasksCfg.Text = LC.Localizer["AlarmMod.TaskCfgTitle"];
			ChBoxRemindTasks.Text = LC.Localizer["AlarmMod.CfgTaskRemind"];
		}
		#endregion

		#region -------------  IConfigCanvas  ---------------------------
		public string MenuItemName
		{
			get { return LC.Localizer["AlarmMod.AlarmAndTaskCfg"];	}
		}
		public void InitContent()
		{
		}
		public void SetContent()
		{
			ChBoxRemindTasks.Checked	 = AGS.Config.GetValue( "/Main/AlarmsAndTasks/TaskRemind", true);
		}
		public bool GetContent()
		{
			AGS.Config.PutValue("/Main/AlarmsAndTasks/TaskRemind",	 ChBoxRemindTasks.Checked);
			return true;
		}
		public void SetContent( object cnt ) {
		}
		public bool GetContent( ref object cnt ) {
			return false;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			this.ChBoxRemindTasks = new CheckBox();
			this.BevelTasksCfg = new BevelLine();
			this.SuspendLayout();
			// 
			// ChBoxRemindTasks
			// 
			this.ChBoxRemindTasks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ChBoxRemindTasks.Location = new Point(27, 27);
			this.ChBoxRemindTasks.Name = "ChBoxRemindTasks";
			this.ChBoxRemindTasks.Size = new Size(387, 17);
			this.ChBoxRemindTasks.TabIndex = 15;
			this.ChBoxRemindTasks.Text = "-Sprawdzaj przy starcie mój harmonogram zadań";
			this.ChBoxRemindTasks.UseVisualStyleBackColor = true;
			// 
			// BevelTasksCfg
			// 
			this.BevelTasksCfg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.BevelTasksCfg.Angle = 90;
			this.BevelTasksCfg.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.BevelTasksCfg.ForeColor = Color.DarkBlue;
			this.BevelTasksCfg.Location = new Point(3, 3);
			this.BevelTasksCfg.Name = "BevelTasksCfg";
			this.BevelTasksCfg.Size = new Size(411, 18);
			this.BevelTasksCfg.TabIndex = 14;
			this.BevelTasksCfg.Text = "-Ustawienia harmonogramu zadań";
			// 
			// AlarmAndTaskCfg
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.ChBoxRemindTasks);
			this.Controls.Add(this.BevelTasksCfg);
			this.Name = "AlertAndTaskCfg";
			this.Size = new Size(427, 318);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
