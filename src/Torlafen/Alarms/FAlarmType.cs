/*
 * Modal dialog that collects a name and group for one alarm type definition and returns a new
 * AlarmDef through the AlarmDef property. When editing, callers set AlarmDef first and then call
 * InitContent, which fills the group list, shows the current name and locks the group. On OK,
 * OnOkClick checks the group and the trimmed name and builds a fresh AlarmDef with a symbol
 * derived from the group. Only then does it set DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Formatka do dodawania, edycji definicji typów alarmów
    /// </summary>
    public class FAlarmType : Form, ILocalizable
    {
        #region Atrybuty
     
        /// <summary>
        /// Holds the definition being edited before InitContent runs, or null for a new one. After
        /// a successful OK it is replaced by a new instance built from the form fields.
        /// </summary>
        private AlarmDef mAlarmDef;

        private IContainer components;
        private OkCancelLogo okCancelLogo1;
        private ComboBox CBoxGroups;
        private Label LGroups;
        private Label LName;
        private TextBox TBoxName;

        #endregion

        #region Metody
        
        public FAlarmType()
        {
            InitializeComponent();
            this.Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            // When no localizer is set, the designer texts stay in place.
            if(LC.Localizer!=null)
            {
                this.Text=LC.Localizer["AlarmMod.FAlarmTypeTitle"];
                LGroups.Text=LC.Localizer["AlarmMod.LabelAlarmGroup"];
                LName.Text=LC.Localizer["AlarmMod.LabelAlarmDefName"];
            }
        }

        #endregion
        
        /// <summary>
        /// Wypełnia listę grup alarmów oraz nazwę definicji alarmu w przypadku
        /// poprawki definicji alarmu
        /// </summary>
        public void InitContent()
        { 
            // Item order must follow the ETypeGroup byte values. The edit branch subtracts 1, and
            // OnOkClick adds 1 back, or 2 in add mode, where the Standard item at index 0 is removed.
            CBoxGroups.Items.Add(LC.Localizer["AlarmMod.StandardAlarm"]);
            CBoxGroups.Items.Add(LC.Localizer["AlarmMod.AnalogAlarm"]);
            CBoxGroups.Items.Add(LC.Localizer["AlarmMod.BinaryAlarm"]);
            CBoxGroups.Items.Add(LC.Localizer["AlarmMod.ComplexAlarm"]);

            // Example: a definition whose TypeGroup byte is 3 selects index 2, and OnOkClick maps
            // 2 + 1 back to 3. In add mode the first item is dropped, so picking index 1 gives 1 +
            // 2 = 3 as well.
            if(mAlarmDef!=null)
            {
                TBoxName.Text=mAlarmDef.Name;
                CBoxGroups.SelectedIndex=(byte)mAlarmDef.TypeGroup - 1;
                // When editing, only the name can change and the group stays fixed.
                CBoxGroups.Enabled=false;
            }
            else
                CBoxGroups.Items.RemoveAt(0);
        }

        #region Zdarzenia

        private void OnOkClick(Object sender, EventArgs e)
        {
            // The OK button's own DialogResult would close the dialog even when it is refused below.
            DialogResult = DialogResult.None;
            if(CBoxGroups.SelectedIndex == -1) //użytkownik nie wybrał grupy alarmów
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoGroupSelected"],
                                                 LC.Localizer["Messages.Error"],
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIconA.Stop);
                return;
            }

            // Trimming first means a name made only of spaces is rejected, and the stored name
            // never has leading or trailing blanks.
            if(String.IsNullOrEmpty(TBoxName.Text.Trim()) == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoAlarmDefName"],
                                                 LC.Localizer["Messages.Error"],
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIconA.Stop);
                return;
            }

            ETypeGroup group=(ETypeGroup)((byte)CBoxGroups.SelectedIndex + (mAlarmDef!=null ? 1 : 2));
            // A new object is created even in edit mode, so the instance the caller passed in is
            // not changed here. Only Name, TypeGroup and Symbol are filled, and fields such as the
            // id are not copied over.
            mAlarmDef=new AlarmDef();
            mAlarmDef.Name=TBoxName.Text.Trim();
            mAlarmDef.TypeGroup=group;
            mAlarmDef.Symbol=GetSymbol(mAlarmDef.TypeGroup);

            DialogResult=DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// Właściwość zwraca i ustawia definicję alarmu
        /// </summary>
        public AlarmDef AlarmDef
        {
            get{return mAlarmDef;}
            set
            {
                mAlarmDef=value;
            }
        }

        /// <summary>
        /// Na podstawie grupy alarmów zwraca nazwę symboliczną alarmu
        /// </summary>
        /// <param name="gr">grupa alarmu</param>
        private String GetSymbol(ETypeGroup gr)
        {
            // Standard, and any group not listed here, falls to the default and gets an empty
            // symbol.
            switch(gr)
            {
                case ETypeGroup.Analog:
                    return "Analog";
                case ETypeGroup.Binary:
                    return "Binary";
                case ETypeGroup.Complex:
                    return "Complex";
                default:
                    return "";
            }
        }

        #endregion

        #region Generowany kod

        protected override void Dispose(bool disposing)
        {
            if(disposing&&(components!=null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The name input is capped at 149 characters, and the OK strip's ClickOk event is routed
        /// to OnOkClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1=new Torlafen.CommonComp.OkCancelLogo();
            this.CBoxGroups=new System.Windows.Forms.ComboBox();
            this.LGroups=new System.Windows.Forms.Label();
            this.LName=new System.Windows.Forms.Label();
            this.TBoxName=new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock=System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location=new System.Drawing.Point(0,135);
            this.okCancelLogo1.MinimumSize=new System.Drawing.Size(0,48);
            this.okCancelLogo1.Name="okCancelLogo1";
            this.okCancelLogo1.Size=new System.Drawing.Size(432,48);
            this.okCancelLogo1.TabIndex=2;
            this.okCancelLogo1.ClickOk+=new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOkClick);
            // 
            // CBoxGroups
            // 
            this.CBoxGroups.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxGroups.FormattingEnabled=true;
            this.CBoxGroups.Location=new System.Drawing.Point(12,28);
            this.CBoxGroups.Name="CBoxGroups";
            this.CBoxGroups.Size=new System.Drawing.Size(165,21);
            this.CBoxGroups.TabIndex=3;
            // 
            // LGroups
            // 
            this.LGroups.AutoSize=true;
            this.LGroups.Location=new System.Drawing.Point(12,12);
            this.LGroups.Name="LGroups";
            this.LGroups.Size=new System.Drawing.Size(35,13);
            this.LGroups.TabIndex=4;
            this.LGroups.Text="label1";
            // 
            // LName
            // 
            this.LName.AutoSize=true;
            this.LName.Location=new System.Drawing.Point(12,68);
            this.LName.Name="LName";
            this.LName.Size=new System.Drawing.Size(35,13);
            this.LName.TabIndex=5;
            this.LName.Text="label2";
            // 
            // TBoxName
            // 
            this.TBoxName.Location=new System.Drawing.Point(12,84);
            this.TBoxName.MaxLength=149;
            this.TBoxName.Name="TBoxName";
            this.TBoxName.Size=new System.Drawing.Size(386,20);
            this.TBoxName.TabIndex=6;
            // 
            // FAlarmType
            // 
            this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
            this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize=new System.Drawing.Size(432,183);
            this.Controls.Add(this.TBoxName);
            this.Controls.Add(this.LName);
            this.Controls.Add(this.LGroups);
            this.Controls.Add(this.CBoxGroups);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox=false;
            this.MinimizeBox=false;
            this.Name="FAlarmType";
            this.ShowIcon=false;
            this.ShowInTaskbar=false;
            this.Text="FAlarmType";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
