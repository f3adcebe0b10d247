/*
 * Handles the user actions of the vehicle card file: archiving and restoring the selected vehicle,
 * filtering and highlighting grid rows, opening related forms, exporting the visible grid to a
 * delimited text file, and switching between the two view tabs. Filters do not set Visible from
 * their own tests; each sets its own flag on every DataGridViewRowCar (ViewFromMainFiltr,
 * ViewFromEmpty) and then copies ViewAllRow into Visible. The selected vehicle's IdMeasureObject
 * is kept in ActIndex and pushed to listeners through SetNotify. Navigation handlers mostly check
 * access by form name and then raise FormMessage with an FMG_Command addressed to the target
 * form's id, using -1 when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.CardFiles.Cars;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using Torlafen.Utils;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Shared.Communication3;
using FentaTo.Communication;
using FentaTo.Log;
using Torlafen.BaseForms;
using Torlafen.Devices;

namespace Torlafen.CardFiles
{
  public partial class FCardCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Archives the selected vehicle, or restores it when the archived list is shown
    /// (mShowArchived). Each path needs a Yes answer and a successful database call. Only then does
    /// it post an MT_Update card-file message for ActIndex, flip the cached Archived flag and
    /// rebuild the grid. A false result from Archive or Restore changes nothing locally.
    /// </summary>
    private void BINewGoToArchive_Click(object sender, EventArgs e)
    {
      if (Grid.SelectedRows.Count <= 0)
      {
        TorlafenMessageBox.Show("Zaznacz pojazd na liście", LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return;
      }
      // Rows whose Tag is not a BaseVehicleEx are ignored without a message.
      BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
      if (objCurrentVehicle == null)
        return;

      var dCar = new BaseVehiclesDel(objCurrentVehicle.IdMeasureObject.Value);

      if (mShowArchived)
      {
        // The Restore call sits inside the Yes branch, so answering No skips the database call
        // entirely.
        if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MoveVehicleRestore"],
              LC.Localizer["Messages.Question"],
              MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
          if (dCar.Restore())
          {
            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.CFT_Car, 
              ModTypes.MT_Update, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            objCurrentVehicle.Archived = false;
            FillGrid();
            ShowResult();
          }
      }
      else
      {
        //проверить, не привязан ли ко всем флоттам
        var hasFleet = dCar.HasFleetRelations();
        // A null answer from the fleet check stops the action silently, before the sensor check or
        // any prompt.
        if (!hasFleet.HasValue)
          return;
        // A vehicle that reports sensors cannot be archived here; the user gets an info message
        // and the method ends without asking.
        if (dCar.HasSensors() == true)
        {
          TorlafenMessageBox.Show(LC.Localizer["CardFiles.ArchVehDisconSens"],
            LC.Localizer["Messages.Info"],
            MessageBoxButtons.OK, MessageBoxIconA.Info);
          return;
        }
        if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MoveVehArchive"],
              LC.Localizer["Messages.Question"],
              MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
        {
          if (dCar.Archive())
          {
            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.CFT_Car, 
              ModTypes.MT_Update, ActIndex, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            objCurrentVehicle.Archived = true;
            FillGrid();
            ShowResult();
          }
        }
      }
    }
    //табуляция
    private void TabControl1_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
    {
      // The comparison uses the lowercased tab name, so any tab whose name lowercases to
      // "tabitemnew" reloads the vehicle list.
      if (e.NewValue.Name.ToLower() == "tabitemnew")
      {
        FillVehiclesList();
      }
    }
    //синхронизация текстового поля поиска и колонки грида
    private void FindInCol_OnFilterTextChange(object sender, string txt)
    {
      // Order matters: ShowOnlyEmptyFields reads each row's Visible state to seed ViewFromEmpty,
      // so the column filter must run first.
      FilterByColumn();
      ShowOnlyEmptyFields();
    }
    //"правая" кнопка в гриде
    private void FindMI_Click(object sender, EventArgs e)
    {
      // mColumnIndex comes from Grid_CellMouseDown; a negative value, such as the -1 a
      // DataGridView reports for the row-header column, leaves the search box hidden.
      if (mColumnIndex < 0)
        return;

      FindInColShow(mColumnIndex);
    }
    /// <summary>
    /// Places the FindInCol search box on the given column with the column's width and repaints the
    /// grid; Top is fixed and the left edge is not set here.
    /// </summary>
    private void FindInColShow(int colIndex)
    {
      var width = Grid.Columns[colIndex].Width;
      FindInCol.Top = 27;
      FindInCol.Width = width;
      FindInCol.ColumnIndex = colIndex;
      FindInCol.Visible = true;
      FindInCol.BringToFront();
      Grid.Refresh();
    }
    //выбор строки в гриде
    private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      EnableButtonsNewView(Grid.SelectedRows.Count > 0);
    }
    private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
    }
    private void Grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      mColumnIndex = e.ColumnIndex;
    }
    private void Grid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
    {
      // While the search box is empty it follows the mouse from column to column; once text has
      // been typed it stays on its column. Example: moving from column 1 to column 3 with empty
      // text moves the box to column 3.
      if (mColumnIndex != e.ColumnIndex && e.ColumnIndex >= 0)
        if (FindInCol.FindText.Length == 0)
        {
          mColumnIndex = e.ColumnIndex;
          FindInColShow(mColumnIndex);
        }
    }
    //сравнение столбца и выделение цветом
    private void FindMain_ComboSelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBox cb = sender as ComboBox;
      if (cb == null)
        return;

      ColumnItem item = cb.SelectedItem as ColumnItem;
      if (item == null)
        return;
      
      if (item.ColumnIndex < 0)
        return;

      // FindColumnIdx remembers the chosen column; at the end the grid scrolls so this column is
      // the first displayed one.
      FindColumnIdx = item.ColumnIndex;

      // Rows visible on entry are first marked as passing; rows already hidden keep whatever
      // ViewFromMainFiltr they had.
      foreach (DataGridViewRowCar dr in Grid.Rows)
      {
        if (dr.Visible == true)
          dr.ViewFromMainFiltr = true;
      }
      // mFilterTxt is already trimmed and emptied below two characters by FindMain_TextChanged, so
      // this branch runs only for a real filter.
      if (mFilterTxt.Length >= 2)
      {
        foreach (DataGridViewRowCar dr in Grid.Rows)
        {
          if (dr.Visible == true)
            dr.ViewFromMainFiltr = false;
        }

        // Scans every row, hidden ones too, and marks a row as passing on a case-insensitive
        // substring match in the chosen column; e.g. filter "ab" finds "XABY" at index 1, so that
        // row passes and its cell gets mYellowStyle. Null or empty cells never match.
        foreach (DataGridViewRow dr in Grid.Rows)
        {
          DataGridViewCell cell = dr.Cells[item.ColumnIndex];
          object value = cell.Value;
          if (value != null)
          {
            var val = value.ToString();
            if (!string.IsNullOrEmpty(val))
            {
              if (val.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
              {
                (cell.OwningRow as DataGridViewRowCar).ViewFromMainFiltr = true;
                cell.Style = mYellowStyle;
              }
            }
          }
        }
      }
      // Visibility is recomputed for every row from ViewAllRow after the flag changes.
      foreach (DataGridViewRowCar dr in Grid.Rows)
      {
        dr.Visible = dr.ViewAllRow;
      }
      Grid.FirstDisplayedScrollingColumnIndex = item.ColumnIndex;
    }
    private void FindMain_TextChanged(object sender, EventArgs e)
    {
      TextBox textBox = sender as TextBox;
      if (textBox == null)
        return;

      // Trimmed text shorter than two characters counts as no filter: " a " becomes "a" and then
      // "", while "ab" is kept.
      mFilterTxt = textBox.Text.Trim();

      if (mFilterTxt.Length <= 1)
        mFilterTxt = "";

      ShowResult();
    }
    //Контекстное меню
    private void MOItem_Go_Click(object sender, EventArgs e)
    {
      // Access is checked by the target form's name; without it the user gets an error and no
      // message is sent.
      if (!AGS.Glob.User.AccessToForm("FCardMObjects"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      MsgSelectMO msgSelectMo = new MsgSelectMO();

      // -1 is sent as the index when no row is selected or its Tag is not a vehicle; Owner then
      // keeps its default.
      int idx = -1;

      if (Grid.SelectedRows.Count > 0)
      {
        BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
        if (objCurrentVehicle != null)
        {
          msgSelectMo.Owner = objCurrentVehicle.IdOwner;
          idx = objCurrentVehicle.IdMeasureObject.Value;
        }
      }
      // The target id is built from the devices-manager module and the FCardMObjects form enum
      // rather than looked up by name.
      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(idx, EFormMessageType.FMG_Command, 
          Info.IdForm, FormMessageArgs.GetId((ushort)ERegisteredModules.modDevicesMgr, (ushort)Devices.ERegisteredForms.FCardMObjects), msgSelectMo));
    }
    private void StripMenuFVehicleFleet_Click(object sender, EventArgs e)
    {
      if (!AGS.Glob.User.AccessToForm("FVehicleFleet"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      // This menu item works from the vehicle-list view rather than the grid: the owner is the
      // active unit mActUnit and the index is VehiclesList.SelectedVehicle.
      MsgSelectCar msgSelectCar = new MsgSelectCar();

      msgSelectCar.Owner = mActUnit.Index;
      msgSelectCar.Idx = VehiclesList.SelectedVehicle;
      // The target is looked up by name; if no form is registered as FVehicleFleet nothing is
      // sent.
      FormInfo info = AGS.GetFormByName("FVehicleFleet");
      if (info == null)
        return;

      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(VehiclesList.SelectedVehicle, EFormMessageType.FMG_Command, Info.IdForm,
          info.IdForm, msgSelectCar));
    }
    private void FVehicleFleet_Go_Click(object sender, EventArgs e)
    {
      if (!AGS.Glob.User.AccessToForm("FVehicleFleet"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      MsgSelectCar msgSelectCar = new MsgSelectCar();

      // SqlInt32.Null stands for no selection and is turned into -1 for the message.
      SqlInt32 idx = SqlInt32.Null;
      if (Grid.SelectedRows.Count > 0)
      {
        BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
        idx = objCurrentVehicle.IdMeasureObject.Value;
        msgSelectCar.Owner = objCurrentVehicle.IdOwner;
      }
      int val = idx.IsNull ? -1 : idx.Value;

      FormInfo info = AGS.GetFormByName("FVehicleFleet");
      if (info == null)
        return;

      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(val, EFormMessageType.FMG_Command, Info.IdForm,
          info.IdForm,
          msgSelectCar));
    }
    private void DevItem_Go_Click(object sender, EventArgs e)
    {
      if (!AGS.Glob.User.AccessToForm("FListDevices"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      MsgSelectDev msgSelectDevice = new MsgSelectDev();

      SqlInt32 idx = SqlInt32.Null;
      if (Grid.SelectedRows.Count > 0)
      {
        BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
        // The message carries the device id returned by BaseMObject.GetDevice for the vehicle's
        // measure object, not the vehicle id; a null result becomes -1.
        idx = BaseMObject.GetDevice(objCurrentVehicle.IdMeasureObject.Value);
      }
      int val = idx.IsNull ? -1 : idx.Value;
      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(val, EFormMessageType.FMG_Command, 
          Info.IdForm, FormMessageArgs.GetId((ushort)ERegisteredModules.modDevicesMgr, (ushort)Devices.ERegisteredForms.FListDevices), msgSelectDevice));
    }

    /// <summary>
    /// No access check here: the message goes to the form registered as FCardCars, and the view
    /// then switches to the TabItemOld tab.
    /// </summary>
    private void CarOldItem_Go_Click(object sender, EventArgs e)
    {
      MsgSelectCar msgSelectCar = new MsgSelectCar();
      SqlInt32 idx = SqlInt32.Null;
      if (Grid.SelectedRows.Count > 0)
      {
        BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
        idx = objCurrentVehicle.IdMeasureObject.Value;
        msgSelectCar.Owner = objCurrentVehicle.IdOwner;
      }
      int val = idx.IsNull ? -1 : idx.Value;
      FormInfo info = AGS.GetFormByName("FCardCars");
      if (info == null)
        return;

      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(val, EFormMessageType.FMG_Command, Info.IdForm,
          info.IdForm, msgSelectCar));

      TabControl1.SelectedTab = TabItemOld;
    }

    /// <summary>
    /// Same pattern as MOItem_Go_Click, but the FSyncCounter target is resolved by name and the
    /// method returns quietly if it is not registered.
    /// </summary>
    private void FSyncCounter_Go_Click(object sender, EventArgs e)
    {
      if (!AGS.Glob.User.AccessToForm("FSyncCounter"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }
      MsgSelectMO msgSelectMo = new MsgSelectMO();

      int idx = -1;

      if (Grid.SelectedRows.Count > 0)
      {
        BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
        if (objCurrentVehicle != null)
        {
          msgSelectMo.Owner = objCurrentVehicle.IdOwner;
          idx = objCurrentVehicle.IdMeasureObject.Value;
        }
      }

      FormInfo info = AGS.GetFormByName("FSyncCounter");
      if (info == null)
        return;

      if (FormMessage != null)
        FormMessage(this, new FormMessageArgs(idx, EFormMessageType.FMG_Command, Info.IdForm, info.IdForm, msgSelectMo));
    }

    protected void ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
    {
      // Only changes of the Visible state are saved; other state changes are ignored. The column
      // index, visibility and current width go to this form's column settings.
      if (e.StateChanged == DataGridViewElementStates.Visible)
      {
        AGS.TableColSettings.ChangeColumnProperties(Info.IdForm, e.Column.Index, e.Column.Visible, e.Column.Width, null);
      }
    }

    /// <summary>
    /// Every width change is saved immediately together with the column's current visibility.
    /// </summary>
    protected void ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {
        AGS.TableColSettings.ChangeColumnProperties(Info.IdForm, e.Column.Index, e.Column.Visible, e.Column.Width, null);
    }

    /// <summary>
    /// Applies the saved column settings of this form to dg, with IsColumnRefreshing raised for the
    /// whole loop and lowered afterwards.
    /// </summary>
    protected void SetColumnSettings(DataGridViewX dg)
    {
      IsColumnRefreshing = true;
      var list = AGS.TableColSettings.GetColumns(Info.IdForm);
      if (list != null)
      {
        // Entries are applied in ColOrder order so DisplayIndex values are set from lowest to
        // highest; entries with no order sort first and keep their current position. Keys outside
        // 0..Columns.Count-1 are skipped, e.g. a stored key 12 on a 10-column grid.
        foreach (var column in list.OrderBy(x => x.Value.ColOrder))
        {
          if (column.Key < 0 || column.Key >= dg.Columns.Count)
          {
            continue;
          }

          dg.Columns[column.Key].Visible = column.Value.Visible;
          dg.Columns[column.Key].Width = column.Value.Width;
          if (column.Value.ColOrder != null)
            dg.Columns[column.Key].DisplayIndex = column.Value.ColOrder.Value;
        }
      }
      IsColumnRefreshing = false;
    }
    private void BItemShowEmptyFields_Click(object sender, EventArgs e)
    {
      // Clears the empty-field marks on every row before the column filter and the empty-field
      // filter are reapplied, so rows hidden only by an earlier empty-field pass can reappear.
      foreach (var dRow in Grid.Rows)
      {
        DataGridViewRowCar dr = dRow as DataGridViewRowCar;
        dr.ViewFromEmpty = true;
      }
      FilterByColumn();
      ShowOnlyEmptyFields();
    }
    /// <summary>
    /// When BItemShowEmptyFields is checked, keeps only rows that have at least one blank visible
    /// cell.
    /// </summary>
    private void ShowOnlyEmptyFields()
    {
      foreach (DataGridViewRowCar dr in Grid.Rows)
      {
        // Rows visible on entry start as passing, so an unchecked button hides nothing by itself.
        if (dr.Visible == true)
          dr.ViewFromEmpty = true;
      }

      if (BItemShowEmptyFields.Checked == true)
      {
        foreach (DataGridViewRowCar dr in Grid.Rows)
        {
          // A row passes at its first visible cell that is null or whose text starts with
          // "uzupełnić" in any case; IndexOf must return 0, so the word later in the text does not
          // count. E.g. "Uzupełnić VIN" passes, "VIN uzupełnić" does not.
          dr.ViewFromEmpty = false;
          foreach (DataGridViewCell cell in dr.Cells)
          {
            if (cell.Visible == true)
            {
              object value = cell.Value;
              if (value != null)
              {
                if (value.ToString().IndexOf("uzupełnić", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                  dr.ViewFromEmpty = true;
                  break;
                }
              }
              else
              {
                dr.ViewFromEmpty = true;
                break;
              }
            }
          }
        }
      }
      foreach (DataGridViewRowCar dr in Grid.Rows)
      {
        dr.Visible = dr.ViewAllRow;
      }
    }

    private void BINewExportXLS_Click(object sender, EventArgs e)
    {
      // Tab-delimited output is used for the XLS button and semicolons for CSV.
      ExportTableToFile("\t");
    }

    private void BINewExportCSV_Click(object sender, EventArgs e)
    {
      ExportTableToFile(";");
    }

    private void ExportTableToFile(string delimiter)
    {
      // Picks the dialog filter entry matching the delimiter: 2 for ";", 1 for anything else.
      // Cancelling the dialog ends the export with nothing written.
      if (delimiter.Equals(";"))
        saveFileDialog1.FilterIndex = 2;
      else
        saveFileDialog1.FilterIndex = 1;
      if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
        return;

      string fileName = saveFileDialog1.FileName;

      List<string> objExportDataList = PreparationDataToExport(Grid, delimiter);

      ExportCars(fileName, objExportDataList);
    }

    /// <summary>
    /// Returns the header texts of visible columns, each followed by the delimiter, in Columns
    /// collection order rather than display order; the row cells below are read in the same order,
    /// so they line up.
    /// </summary>
    private string HeaderLine(string delimiter)
    {
      var strb = new System.Text.StringBuilder();
      foreach (DataGridViewColumn column in Grid.Columns)
      {
        if (column.Visible)
        {
          strb.AppendFormat("{0}{1}", column.HeaderText, delimiter);
        }
      }
      return strb.ToString();
    }

    private List<string> PreparationDataToExport(DataGridViewX grid, string delimiter)
    {
      List<string> exportDataList = new List<string>();

      var strb = new System.Text.StringBuilder();
      strb.Append(HeaderLine(delimiter));
      // The last field is a TID column with no trailing delimiter.
      strb.Append("TID");
      exportDataList.Add(strb.ToString());

      foreach (DataGridViewRowCar rowCar in Grid.Rows)
      {
        if (rowCar.Visible == true)
        {
          // The builder is reused, so it is cleared before each row.
          strb.Length = 0;
          foreach (DataGridViewCell cell in rowCar.Cells)
          {
            if (cell.Visible == true)
            {
              object value = cell.Value;
              if (value != null)
              {
                var val = value.ToString();
                // Cells whose text starts with "uzupełnić" and null cells both become empty
                // fields, keeping column positions aligned with the header.
                if (val.IndexOf("uzupełnić", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                  strb.Append(delimiter);
                else
                  strb.AppendFormat("{0}{1}", val, delimiter);
              }
              else
                strb.Append(delimiter);
            }
          }
          // TID joins the lowercased database name with "torlafen_" removed and the measure-object
          // id: database "Torlafen_Main" with id 42 gives "main_42". A row without a vehicle Tag
          // gets a single space.
          var objCurrentVehicle = rowCar.Tag as BaseVehicleEx;
          if (objCurrentVehicle == null)
            strb.Append(" ");
          else
            strb.AppendFormat("{0}_{1}", AGS.CurrentDBName.ToLower().Replace("torlafen_", ""),
            objCurrentVehicle.IdMeasureObject);
          exportDataList.Add(strb.ToString());
        }
      }
      return exportDataList;
    }

    /// <summary>
    /// Writes each line to filePath as UTF-16 text, replacing any existing file (FileMode.Create).
    /// A failure is logged and rethrown, so the exception reaches the caller; the writer is closed
    /// in finally in both cases.
    /// </summary>
    private bool ExportCars(string filePath, List<string> exportDataList)
    {
      bool success = true;
      System.IO.StreamWriter objFile = null;
      try
      {
          objFile = new System.IO.StreamWriter(new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write), System.Text.Encoding.Unicode);
        foreach (string line in exportDataList)
        {
          objFile.WriteLine(line);
        }
      }
      catch (Exception ex)
      {
        success = false;
        Logs.Log(Logs.LogLevel.Error, ex);
        throw ex;
      }
      finally
      {
        if (objFile != null)
          objFile.Close();
      }
      return success;
    }

    private void BINewImport_Click(object sender, EventArgs e)
    {
      ImportCarsWizard wizard = new ImportCarsWizard();
      wizard.ShowDialog();
    }

    /// <summary>
    /// Each of the five toolbar buttons needs both edit access and the enabled argument, so when
    /// Grid_CellClick passes false even Add and Import are disabled.
    /// </summary>
    private void EnableButtonsNewView(bool enabled)
    {
      BINewMod.Enabled = AccessToEditGranted & enabled;
      BINewGoToArchive.Enabled = AccessToEditGranted & enabled;
      BINewDel.Enabled = AccessToEditGranted & enabled;
      BINewAdd.Enabled = AccessToEditGranted & enabled;
      BINewImport.Enabled = AccessToEditGranted & enabled;
    }

    #region ВИД ТАБЛИЦЫ
    private void comboBoxItem1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Both view buttons select a tab, then refresh the button images and, for a tab after the
    /// first, the shared ActIndex and ObjectCount.
    /// </summary>
    private void BICarsViewTab_Click(object sender, EventArgs e)
    {
      TabControl1.SelectedTab = TabItemNew;
      ViewButtonsImages();
      RefreshIDs();
    }

    private void BICarsViewCar_Click(object sender, EventArgs e)
    {
      TabControl1.SelectedTab = TabItemOld;
      ViewButtonsImages();
      RefreshIDs();
    }

    /// <summary>
    /// Tab index 0 gives both Tab buttons carsViewNew2 in both states and both Car buttons
    /// carsViewOld1 with carsViewOld2 on hover; any other index swaps this. The pairs with and
    /// without the 2 suffix are kept identical.
    /// </summary>
    private void ViewButtonsImages()
    {
      if (TabControl1.SelectedTabIndex == 0)
      {
        BICarsViewTab.Image = Resources.carsViewNew2;
        BICarsViewTab.HoverImage = Resources.carsViewNew2;
        BICarsViewCar.Image = Resources.carsViewOld1;
        BICarsViewCar.HoverImage = Resources.carsViewOld2;

        BICarsViewTab2.Image = Resources.carsViewNew2;
        BICarsViewTab2.HoverImage = Resources.carsViewNew2;
        BICarsViewCar2.Image = Resources.carsViewOld1;
        BICarsViewCar2.HoverImage = Resources.carsViewOld2;
      }
      else
      {
        BICarsViewTab.Image = Resources.carsViewNew1;
        BICarsViewTab.HoverImage = Resources.carsViewNew2;
        BICarsViewCar.Image = Resources.carsViewOld2;
        BICarsViewCar.HoverImage = Resources.carsViewOld2;

        BICarsViewTab2.Image = Resources.carsViewNew1;
        BICarsViewTab2.HoverImage = Resources.carsViewNew2;
        BICarsViewCar2.Image = Resources.carsViewOld2;
        BICarsViewCar2.HoverImage = Resources.carsViewOld2;
      }
    }

    private void RefreshIDs()
    {
      // Only a tab index above 0 takes the selection and row count from VehiclesList; at index 0
      // ActIndex stays as Grid_SelectionChanged set it.
      if (TabControl1.SelectedTabIndex > 0)
      {
        ActIndex = VehiclesList.SelectedVehicle;
        ObjectCount = VehiclesList.RowCount;
        SetNotify(EContentNotifyType.CNT_Content);
      }
    }


    #endregion

    private void FCardCars_FormClosing(object sender, FormClosingEventArgs e)
    {
      // OldViewCars records whether TabItemOld was the open tab at closing.
      bool ShowOldView = (TabControl1.SelectedTab == TabItemOld);
      AGS.Config.PutValue("/Main/CardFiles/OldViewCars", ShowOldView);
      mTT.Hide();
    }

    private void FCardCars_Shown(object sender, EventArgs e)
    {
      // The view-switch hint is shown next to pictureBox1 until the user confirms it;
      // mTT_OnClickOKBtn then stores false so it is not shown again.
      if (AGS.Config.GetValue("/Main/CardFiles/ShowNewsHint_ViewSwitch", true))
        mTT.ShowMe(pictureBox1, 6, -10, "");
    }

    private void mTT_OnClickOKBtn(object sender)
    {
      mTT.Hide();
      AGS.Config.PutValue("/Main/CardFiles/ShowNewsHint_ViewSwitch", false);
    }

    private void mTT_CloseButtonClick(object sender, EventArgs e)
    {
    }

    /// <see cref="IFormPlugin.DeactivatePanel" />
    public override void DeactivatePanel()
    {
      mTT.Hide();
      base.DeactivatePanel();
    }

    private void FCardCars_Resize(object sender, EventArgs e)
    {
      // Resizing only hides the hint; its config flag stays set, so FCardCars_Shown shows it again
      // next time.
      if (mTT.Visible)
        mTT.Hide();
    }

    private void Grid_SelectionChanged(object sender, EventArgs e)
    {
      // With no selection ActIndex becomes -1; a selected row without a vehicle Tag leaves the
      // previous ActIndex. Listeners are notified in every case.
      if (Grid.SelectedRows.Count <= 0)
        base.ActIndex = -1;
      else
      {
        BaseVehicleEx objCurrentVehicle = Grid.SelectedRows[0].Tag as BaseVehicleEx;
        if (objCurrentVehicle != null)
          base.ActIndex = objCurrentVehicle.IdMeasureObject.Value;
      }
      SetNotify(EContentNotifyType.CNT_Content);
    }

    /// <summary>
    /// Raises ContentNotify, if anyone subscribed, with the current ActIndex and ObjectCount.
    /// </summary>
    private void SetNotify(EContentNotifyType type)
    {
      if (base.ContentNotify != null)
        base.ContentNotify(this, new ContentNotifyArgs(base.ActIndex, type, base.ObjectCount));
    }

    private void BISearchInChanges_Click(object sender, EventArgs e)
    {
      if (Grid.Rows.Count <= 0)
        return;
      string findInChangesTxt = FindMainNew.TBox_Find.Text;
      // Requires at least three characters, more than the two used by the main filter: "ab" does
      // nothing, "abc" queries FindCarsByChanges.
      if (string.IsNullOrEmpty(findInChangesTxt) || findInChangesTxt.Length <= 2)
        return;

      var cars = new BaseVehicleEx().FindCarsByChanges(findInChangesTxt);

      // Sets Visible directly, bypassing the row flags; each row is hidden first and shown only if
      // its id is in the result, so a null result hides all rows.
      foreach (DataGridViewRowCar dr in Grid.Rows)
      {
        dr.Visible = false;
        if (cars != null && dr.Tag != null)
        {
          BaseVehicleEx v = dr.Tag as BaseVehicleEx;
          if (v != null)
          {
            dr.Visible = cars.Contains(v.IdMeasureObject.Value);
          }
        }
      }
    }

    private void lblSelectColumns_Click(object sender, EventArgs e)
    {
      ShowColumnsSelector();
    }

    private void btnSelectColumns_Click(object sender, EventArgs e)
    {
      ShowColumnsSelector();
    }



  }
}
