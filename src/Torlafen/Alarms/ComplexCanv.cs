/*
 * Edits the list of sub-items in a complex alarm, one table row per item, with the item object
 * kept in the row's Tag. Add opens FAlarmCanv for the type picked from the drop-down. Modify
 * reopens it for the single selected row. Every dialog gets the shared mObjects list.
 * SetAlarmOptions rebuilds the rows from an alarm. ReadAlarmOptions needs at least two rows and
 * writes the row tags back in table order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using FentaTo.Log;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Alarms.Properties;

using XPTable.Models;

using DevComponents.DotNetBar;

namespace Torlafen.Alarms
{
    internal partial class ComplexCanv : UserControl, ILocalizable, IAlarmOptions
    {
        /// <summary>
        /// One list instance kept for the control's life; SetObjects refills it in place.
        /// </summary>
        List<AlarmObject> mObjects = new List<AlarmObject>();
        public ComplexCanv(List<AlarmObject> objs)
        {
            mObjects.AddRange(objs);
            InitializeComponent();
            Localize();
            InitContent();

            ChangeSkin();
        }
        public void InitContent()
        {
            // OnBtnAddClick unboxes Tag as int. These assignments replace the string tags set by
            // the designer, which would make that cast throw.
            BItemAnalog.Tag = 0;
            BItemBinary.Tag = 1;
            BItemLocation.Tag = 2;
            BItemRFID.Tag = 3;

            // AddItem picks an image by (int)item.ItemType, so this order must follow EItemType's
            // numbering.
            GroupIcoList.Images.Add(Resources.AnalogAlarm);
            GroupIcoList.Images.Add(Resources.BinaryAlarm);
            GroupIcoList.Images.Add(ResData.Properties.Resources.AreaExist16);
            GroupIcoList.Images.Add(ResData.Properties.Resources.RFID16);

            // Column order is icon, name, parameters; RefreshItem writes Cells[1] and Cells[2] by
            // position.
            BrwsTable.AddColumn(new ImageColumn("", 24));
            BrwsTable.AddColumn(new TextColumn(LC.Localizer["AlarmMod.ComplexType"], 100));
            BrwsTable.AddColumn(new TextColumn(LC.Localizer["AlarmMod.ComplexParams"], 230));
            BrwsTable.TableModel.RowHeight = 28;
        }
        void ChangeSkin()
        {
            BItemLocation.Image = ResData.Properties.Resources.AreaExist16;
            BItemRFID.Image = ResData.Properties.Resources.RFID16;

            BtnAdd.Image = ResData.Properties.Resources.Add16;
            BtnMod.Image = ResData.Properties.Resources.Edit16;
            BtnDel.Image = ResData.Properties.Resources.Delete16;
        }

        #region ILocalizable Members
        /// <summary>
        /// Column headers are localized in InitContent, so nothing else is updated here.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer == null)
                return;
        }
        #endregion

        #region Buttons
        void OnBtnAddClick(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonItem button = (DevComponents.DotNetBar.ButtonItem)sender;
            // Tag 1 maps to Binary, 2 to Location, 3 to RFID; 0 and any other value stay Analog.
            ComplexAlarm.EItemType type = ComplexAlarm.EItemType.Analog;
            if ((int)button.Tag == 1)
                type = ComplexAlarm.EItemType.Binary;
            if ((int)button.Tag == 2)
                type = ComplexAlarm.EItemType.Location;
            if ((int)button.Tag == 3)
                type = ComplexAlarm.EItemType.RFID;

            FAlarmCanv canv = new FAlarmCanv(type, mObjects);
            // Only OK adds a row; a cancel leaves the table as it was.
            if (canv.ShowDialog(this) != DialogResult.OK)
                return;
            AddItem(canv.AlarmItem);
        }
        void OnBtnModClick(object sender, EventArgs e)
        {
            // Does nothing unless exactly one row is selected.
            if (BrwsTable.SelectedItems.Length != 1)
                return;

            ComplexAlarm.AlarmItem item = BrwsTable.SelectedItems[0].Tag as ComplexAlarm.AlarmItem;
            // The dialog is built with the item's current type, so only the name and parameter
            // cells need refreshing, not the icon.
            FAlarmCanv canv = new FAlarmCanv(item.ItemType, mObjects);
            canv.AlarmItem = item;
            if (canv.ShowDialog(this) != DialogResult.OK)
                return;
            BrwsTable.SelectedItems[0].Tag = canv.AlarmItem;
            RefreshItem(BrwsTable.SelectedItems[0]);
            
        }
        void OnBtnDelClick(object sender, EventArgs e)
        {
            if (BrwsTable.SelectedItems.Length != 1)
                return;

            // Removes the row at once, with no confirmation.
            BrwsTable.TableModel.Rows.Remove(BrwsTable.SelectedItems[0]);
        }
        #endregion

        #region IAlarmOptions Members
        public void SetObjects(List<AlarmObject> objs)
        {
            mObjects.Clear();
            mObjects.AddRange(objs); 
        }
        public void SetAlarmOptions(Alarms alarm)
        {
            ComplexAlarm al = alarm as ComplexAlarm;
            SetupAlarmDefs(al.Items);
        }
        public bool ReadAlarmOptions(Alarms alarm)
        {
            // A complex alarm needs at least two items. With zero or one row an error is shown and
            // the alarm stays unchanged.
            if(BrwsTable.TableModel.Rows.Count<=1)
            {
                TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgComplexAlarmCount"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            ComplexAlarm al = alarm as ComplexAlarm;
            // The old items are replaced, not merged, so the stored order is the table's row
            // order.
            al.Items.Clear();
            foreach(Row row in BrwsTable.TableModel.Rows)
            {
                al.Items.Add(row.Tag as ComplexAlarm.AlarmItem);
            }
            return true;
        }
        #endregion

        #region AlarmDefs
        void SetupAlarmDefs(List<ComplexAlarm.AlarmItem> lst)
        {

            // EndUpdate sits in finally so drawing resumes even if adding an item throws. The
            // error is logged, and rows added before it stay in the table.
            BrwsTable.BeginUpdate();
            if (BrwsTable.TableModel != null)
                BrwsTable.TableModel.Clear();
            
            try
            {
                foreach (ComplexAlarm.AlarmItem item in lst)
                {
                    AddItem(item);
                }
            }
            catch(Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
            finally
            {
                BrwsTable.EndUpdate();
            }
        }
        void AddItem(ComplexAlarm.AlarmItem item)
        {
            // Each row holds the type icon, the item name and its parameter text. Editable is off,
            // so changes go only through the dialog.
            Row row = new Row(new Cell[] { new Cell(string.Empty, GroupIcoList.Images[(int)item.ItemType]),
                                            new Cell(item.Name),
                                            new Cell(item.ParamsToString()) });
            row.Editable = false;
            row.Tag = item;
            BrwsTable.AddRow(row);
        }
        void RefreshItem(Row row)
        {
            // Direct cast: every row gets an AlarmItem tag from AddItem or OnBtnModClick.
            ComplexAlarm.AlarmItem item = (ComplexAlarm.AlarmItem) row.Tag;
            row.Cells[1].Text = item.Name;
            row.Cells[2].Text = item.ParamsToString();
        }
        #endregion
    }
}
