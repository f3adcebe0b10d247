/*
 * Dialog that lists the stored alarm type definitions and lets the user add, rename and delete
 * them, saving each change to the database as it happens. After construction, InitContent must run
 * to build the columns and the group icon list and to load rows through BaseAlarmTypeRead. Each
 * table row keeps its AlarmDef in Tag, which the selection, edit and delete handlers read back.
 * Add and edit open FAlarmType, and they change the table only when the matching save object's
 * Save returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;

using XPTable.Events;
using XPTable.Models;

namespace Torlafen.Alarms
{
    public class FAlarmTypes : Form, ILocalizable, IFormInitialize
    {
        #region Atrybuty
       
        private IContainer components;
        private OkCancelLogo okCancelLogo1;
        private BrwsTable BrwsTable;
        private ImageList GroupIcoList;
        private DevComponents.DotNetBar.ButtonX BtnDel;
        private BevelLine BLineAlarmTypes;
        private DevComponents.DotNetBar.ButtonX BtnAdd;
        private DevComponents.DotNetBar.ButtonX BtnEdit;

        #endregion

        #region Metody

        public FAlarmTypes()
        {
            InitializeComponent();
            this.Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            if(LC.Localizer!=null)
            {
                this.Text=LC.Localizer["AlarmMod.FAlarmTypesTitle"];
                BLineAlarmTypes.Text=LC.Localizer["AlarmMod.BLineAlarmTypes"];
                BtnAdd.Text=LC.Localizer["AlarmMod.BtnAddAType"];
                BtnDel.Text=LC.Localizer["AlarmMod.BtnDelAType"];
                BtnEdit.Text = LC.Localizer["AlarmMod.BtnEditAType"];
            }
        }

        #endregion
        
        #region IFormInitialize Members

        /// <summary>
        /// Metoda tworzy ikony grup i typów alarmu oraz wypełnia browse'a
        /// </summary>
        public bool InitContent()
        {
            // The icon column comes first because AddAlarmType puts the group image in cell 0 and
            // the symbol and name in cells 1 and 2. BtnEdit_Click rewrites cells 1 and 2 by those
            // positions.
            BrwsTable.AddColumn(
                new ImageColumn(LC.Localizer["AlarmMod.ATGroupCol"],24));
            BrwsTable.AddColumn(
                new TextColumn(LC.Localizer["AlarmMod.ATSymbolCol"],110));
            BrwsTable.AddColumn(
                new TextColumn(LC.Localizer["AlarmMod.ATNameCol"],380));

            BrwsTable.TableModel.RowHeight=24;

            // AddAlarmType uses TypeGroup byte values directly as positions in this list, so this
            // order must stay aligned with ETypeGroup. Index 0 holds the generic alarm image, and
            // indices 4 and 5 both hold the complex image.
            GroupIcoList.Images.Add(Resources.Alarm);
            GroupIcoList.Images.Add(Properties.Resources.StdAlarm);
            GroupIcoList.Images.Add(Properties.Resources.AnalogAlarm);
            GroupIcoList.Images.Add(Properties.Resources.BinaryAlarm);
            GroupIcoList.Images.Add(Properties.Resources.ComplexAlarm);
            GroupIcoList.Images.Add(Properties.Resources.ComplexAlarm);

            FillAlarmTypesList();
            return true;
        }

        #endregion

        /// <summary>
        /// Metoda wypełnia listę typ alarmów na podstawie danych z bazy
        /// </summary>
        private void FillAlarmTypesList()
        {
            BaseAlarmTypeRead alarms=new BaseAlarmTypeRead();

            List<AlarmDef> alarmsLst=alarms.Read();
            // A null or empty result leaves the table with no rows.
            if(alarmsLst==null || alarmsLst.Count==0)
                return;

            foreach(AlarmDef ad in alarmsLst)
            {
                AddAlarmType(ad);
            }
        }

        /// <summary>
        /// Metoda dodaje typ alarmu do tabeli
        /// </summary>
        private void AddAlarmType(AlarmDef ad)
        {
            // Example: a TypeGroup byte of 3 picks index 3, which holds the BinaryAlarm image.
            // Rows are read-only, so changes go only through the FAlarmType dialog.
            Row newRow=new Row(new Cell[] { new Cell("",GroupIcoList.Images[(byte)ad.TypeGroup]),
                                             new Cell(ad.Symbol),
                                             new Cell(ad.Name)});
            newRow.Editable=false;
            newRow.Tag=ad;

            BrwsTable.AddRow(newRow);
        }

        #region Zdarzenia

        private void BrwsTable_SelectionChanged(object sender,SelectionEventArgs e)
        {
            // NoGroup stands for no single selected row; with zero or several rows selected, both
            // buttons end up disabled.
            ETypeGroup selType=ETypeGroup.NoGroup;

            if(e.NewSelectedIndicies.Length==1)
                selType=((AlarmDef)BrwsTable.TableModel.Rows[e.NewSelectedIndicies[0]].Tag).TypeGroup;

            // Standard types can be edited but never deleted from this dialog.
            BtnDel.Enabled=(e.NewSelectedIndicies.Length==1 && selType!=ETypeGroup.Standard);
            BtnEdit.Enabled = (e.NewSelectedIndicies.Length == 1);
        }

        private void okCancelLogo1_ClickOk(object sender,EventArgs e)
        {
            // Add, edit and delete are already saved by their own handlers, so OK only closes the
            // dialog.
            DialogResult=DialogResult.OK;
        }

        private void BtnAdd_Click(object sender,EventArgs e)
        {
            FAlarmType fAT=new FAlarmType();
            fAT.InitContent();

            // Cancelling the dialog leaves both the table and the database untouched.
            if(fAT.ShowDialog(this)!=DialogResult.OK)
                return;

            AlarmDef ad=fAT.AlarmDef;

            BaseAlarmTypeSave btAdd=new BaseAlarmTypeSave();
            btAdd.TypeGroup=(byte)ad.TypeGroup;
            btAdd.Name=ad.Name;
            btAdd.Symbol=ad.Symbol;
            // The new id is read from the save object only after a successful save. If the save
            // fails, the definition is dropped and no row is added.
            if(btAdd.Save() == true)
            {
                ad.IdAlarmType=(int)btAdd.IdAlarmType;
                AddAlarmType(ad);
            }
        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {
            if(BrwsTable.SelectedItems.Length != 1)
                return;

            // The row's own AlarmDef goes into the dialog, but FAlarmType returns a separate
            // object. Only its Name is copied back, so Symbol, TypeGroup and the id stay as
            // stored.
            AlarmDef ad = (AlarmDef)BrwsTable.SelectedItems[0].Tag;
            FAlarmType fAT = new FAlarmType();
            fAT.AlarmDef = ad; 
            fAT.InitContent();

            if(fAT.ShowDialog(this) != DialogResult.OK)
                return;

            // The tag object is renamed before Save runs, while the cells are rewritten only when
            // Save succeeds.
            ad.Name = fAT.AlarmDef.Name;

            BaseAlarmTypeEdit bat = new BaseAlarmTypeEdit();
            bat.IdAlarmType = ad.IdAlarmType;
            bat.Name = ad.Name;
            bat.Symbol = ad.Symbol;
            if(bat.Save() == true)
            {
                Row r=BrwsTable.SelectedItems[0];
                r.Cells[1].Text =ad.Symbol;
                r.Cells[2].Text = ad.Name;
            }
        }

        private void BtnDel_Click(object sender,EventArgs e)
        {
            if(BrwsTable.SelectedItems.Length != 1)
                return;

            // Only a No answer stops the deletion.
            if(TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ATDelAlarmConf"], 
                                                  LC.Localizer["Messages.Warning"],
                                                  MessageBoxButtons.YesNo,
                                                  MessageBoxIconA.Question) == DialogResult.No)
                return;

            BaseAlarmTypeDel btDel=new BaseAlarmTypeDel(((AlarmDef)BrwsTable.SelectedItems[0].Tag).IdAlarmType);
            // The row leaves the table only after the database delete reports success.
            if(btDel.Save() == true)
                BrwsTable.TableModel.Rows.Remove(BrwsTable.SelectedItems[0]);
        }

        #endregion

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
        /// Delete and edit start disabled, and BrwsTable_SelectionChanged enables them once a row
        /// is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components=new System.ComponentModel.Container();
            this.GroupIcoList=new System.Windows.Forms.ImageList(this.components);
            this.BtnAdd=new DevComponents.DotNetBar.ButtonX();
            this.BtnDel=new DevComponents.DotNetBar.ButtonX();
            this.BLineAlarmTypes=new Torlafen.Kernel.BevelLine();
            this.BrwsTable=new Torlafen.CommonComp.BrwsTable(this.components);
            this.okCancelLogo1=new Torlafen.CommonComp.OkCancelLogo();
            this.BtnEdit=new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupIcoList
            // 
            this.GroupIcoList.ColorDepth=System.Windows.Forms.ColorDepth.Depth32Bit;
            this.GroupIcoList.ImageSize=new System.Drawing.Size(16,16);
            this.GroupIcoList.TransparentColor=System.Drawing.Color.Transparent;
            // 
            // BtnAdd
            // 
            this.BtnAdd.AccessibleRole=System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAdd.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left)));
            this.BtnAdd.AutoExpandOnClick=true;
            this.BtnAdd.ColorTable=DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAdd.Location=new System.Drawing.Point(12,331);
            this.BtnAdd.Name="BtnAdd";
            this.BtnAdd.Size=new System.Drawing.Size(118,26);
            this.BtnAdd.Style=DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAdd.TabIndex=4;
            this.BtnAdd.Text="Nowy typ alarmu";
            this.BtnAdd.Click+=new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnDel
            // 
            this.BtnDel.AccessibleRole=System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDel.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left)));
            this.BtnDel.ColorTable=DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnDel.Enabled=false;
            this.BtnDel.Location=new System.Drawing.Point(285,331);
            this.BtnDel.Name="BtnDel";
            this.BtnDel.Size=new System.Drawing.Size(112,26);
            this.BtnDel.Style=DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDel.TabIndex=6;
            this.BtnDel.Text="Usuń typ alarmu";
            this.BtnDel.Click+=new System.EventHandler(this.BtnDel_Click);
            // 
            // BLineAlarmTypes
            // 
            this.BLineAlarmTypes.Angle=90;
            this.BLineAlarmTypes.Font=new System.Drawing.Font("Microsoft Sans Serif",9.75F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(238)));
            this.BLineAlarmTypes.ForeColor=System.Drawing.Color.DarkBlue;
            this.BLineAlarmTypes.Location=new System.Drawing.Point(12,2);
            this.BLineAlarmTypes.Name="BLineAlarmTypes";
            this.BLineAlarmTypes.Size=new System.Drawing.Size(717,22);
            this.BLineAlarmTypes.TabIndex=7;
            this.BLineAlarmTypes.Text="Lista typów alarmów";
            // 
            // BrwsTable
            // 
            this.BrwsTable.AlternatingRowColor=System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)
            |System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
            this.BrwsTable.FullRowSelect=true;
            this.BrwsTable.GridLines=XPTable.Models.GridLines.Both;
            this.BrwsTable.Location=new System.Drawing.Point(12,26);
            this.BrwsTable.Name="BrwsTable";
            this.BrwsTable.NoItemsText="";
            this.BrwsTable.Size=new System.Drawing.Size(718,299);
            this.BrwsTable.SortedColumnBackColor=System.Drawing.Color.Transparent;
            this.BrwsTable.TabIndex=2;
            this.BrwsTable.Text="brwsTable1";
            this.BrwsTable.SelectionChanged+=new XPTable.Events.SelectionEventHandler(this.BrwsTable_SelectionChanged);
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock=System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location=new System.Drawing.Point(0,363);
            this.okCancelLogo1.MinimumSize=new System.Drawing.Size(0,48);
            this.okCancelLogo1.Name="okCancelLogo1";
            this.okCancelLogo1.Size=new System.Drawing.Size(742,48);
            this.okCancelLogo1.TabIndex=1;
            this.okCancelLogo1.ClickOk+=new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // BtnEdit
            // 
            this.BtnEdit.AccessibleRole=System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnEdit.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left)));
            this.BtnEdit.AutoExpandOnClick=true;
            this.BtnEdit.ColorTable=DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnEdit.Enabled=false;
            this.BtnEdit.Location=new System.Drawing.Point(148,331);
            this.BtnEdit.Name="BtnEdit";
            this.BtnEdit.Size=new System.Drawing.Size(118,26);
            this.BtnEdit.Style=DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnEdit.TabIndex=8;
            this.BtnEdit.Text="Edycja typu alarmu";
            this.BtnEdit.Click+=new System.EventHandler(this.BtnEdit_Click);
            // 
            // FAlarmTypes
            // 
            this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
            this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize=new System.Drawing.Size(742,411);
            this.Controls.Add(this.BtnEdit);
            this.Controls.Add(this.BLineAlarmTypes);
            this.Controls.Add(this.BtnDel);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.BrwsTable);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox=false;
            this.MinimizeBox=false;
            this.Name="FAlarmTypes";
            this.ShowInTaskbar=false;
            this.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text="Słownik typów alarmów";
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
