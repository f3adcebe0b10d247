/*
 * Edit panel for a linearized calibration, shown as a grid of input/output pairs. On construction
 * it loads the current calibration from the given string through XMLCalibLinear and adds one row
 * per record. Any cell edit or row removal sets a change flag. GetContent then validates the grid
 * with CalibTools.CheckAscendDescend and appends the rows as a new calibration before returning
 * the rebuilt root node. Without changes, it returns the loaded XML as it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Devices
{
  public class CanvCalibLinear : UserControl, ICalibCanvas, ILocalizable
  {
    private ParamTypes         mParamType;
    private CalibrationType    mCalibType;
    private XMLCalibLinear     mXmlCalib;
    private bool               mChangesExist = false;
    private string             mSerialNr;
    private BaseSensor         mSensor;

    private IContainer                  components = null;
    private DataGridViewX               GridCalibLin;
    private BevelLine                   BevelLineCalibType;
    private DataGridViewTextBoxColumn   ColIn;
    private DataGridViewTextBoxColumn   ColOut;

    public CanvCalibLinear(ParamTypes pt, CalibrationType ct, string calib, string serialNr, BaseSensor sensor)
    {
      InitializeComponent();
      Localize();
      mParamType = pt;
      mCalibType = ct;
      mSerialNr = serialNr;
      mSensor = sensor;
      FillCalibCtrl(calib);
    }

    public void FillCalibCtrl(string calib)
    {
      mXmlCalib = new XMLCalibLinear(calib, mParamType, mCalibType, mSensor);
      CalLinOneCalib calibItem = mXmlCalib.FindActualCalib();
      if (calibItem == null) return;         // Jeśli plik nie istnieje lub nie posiada właściwego węzła to zostaw puste okno do wpisania kalibracji
      foreach (CalLinOneRec rec in calibItem.RecList)
      {
        // Rows added from code do not raise CellBeginEdit, so loading leaves the change flag
        // false. Each row's Tag keeps the record it was built from.
        int row = GridCalibLin.Rows.Add(rec.InVal, rec.OutVal);
        GridCalibLin.Rows[row].Tag = rec;
      }
    }

    public void Localize()
    {
      BevelLineCalibType.Text = CalibTypesNames.Dict[CalibrationType.Linearized].ToString();
      ColIn.HeaderText        = LC.Localizer["Devices.CalibLinColIn"];
      ColOut.HeaderText       = LC.Localizer["Devices.CalibLinColOut"];
    }

    public string MenuItemName 
      { get { return MOParamTypes.Dict[mParamType]; } }

    public XmlNode GetContent(out bool readError)
    {
      if (!mChangesExist)                          // Jeśli nie wprowadzono zmian to nie pozwól na nadpisanie pliku
      {
        readError = false;
        return mXmlCalib.GetLocalRootNode(mChangesExist);
      }

      // Sprawdź rosnące i malejące to pierwszy błędny wiersz
      int ret = CalibTools.CheckAscendDescend(GridCalibLin);
      // ret is the 1-based number of the first empty, unparsable or out-of-order row. Returning
      // null with readError set leaves the calibration list unchanged.
      if (ret >= 0)
      {
        ReadErrorBox(ret);
        readError = true;
        return null;
      }

      // The new calibration is marked new and unused and gets an empty file name and the current
      // UTC date.
      CalLinOneCalib calibItem = new CalLinOneCalib();
      calibItem.NewCalib = true;
      calibItem.Used = false;
      calibItem.FileName = "";
      calibItem.CalibDate = Torlafen.Kernel.AGS.Servers.NowUTC;
      // Rows that reach this loop have passed the check, so both values parse. A grid holding only
      // the new-entry row yields a calibration with no records.
      foreach (DataGridViewRow row in GridCalibLin.Rows)
      {
        if (row.Index == GridCalibLin.Rows.Count - 1) break;        // Nowy pusty wiersz jest na końcu

        if (row.Cells[0].Value == null || row.Cells[1].Value == null)
        {
          ReadErrorBox(row.Index + 1);
          readError = true;
          return null;
        }
        CalLinOneRec rec = new CalLinOneRec();
        rec.InVal  = Xml.ConvertToMyInt   (row.Cells[0].Value.ToString());
        rec.OutVal = Xml.ConvertToMyDouble(row.Cells[1].Value.ToString());
        calibItem.RecList.Add(rec);
      }
      mXmlCalib.CalibsList.Add(calibItem);
      readError = false;

      return mXmlCalib.GetLocalRootNode(mChangesExist);
    }

    /// <summary>
    /// rowNr is 1-based, as returned by the check, and it is shown together with the parameter's
    /// menu name.
    /// </summary>
    public void ReadErrorBox(int rowNr)
    {
      TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.CalibReadError"], MenuItemName, rowNr), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
    }
    public ParamTypes Param
      { get { return mParamType; } }

    #region ICalibCanvas Members
    string Kernel.ICalibCanvas.Name
    {
      get
      {
        return this.Name;
      }
      set
      {
        this.Name = value;
      }
    }
    #endregion

    /// <summary>
    /// Starting to edit any cell, including typing into the new-entry row, counts as a change even
    /// if the value stays the same.
    /// </summary>
    private void GridCalibLin_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      mChangesExist = true;
    }

    /// <summary>
    /// Deleting rows changes the record list, so it also marks the calibration as changed.
    /// </summary>
    private void GridCalibLin_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
    {
      mChangesExist = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      this.GridCalibLin       = new DataGridViewX();
      this.ColIn              = new DataGridViewTextBoxColumn();
      this.ColOut             = new DataGridViewTextBoxColumn();
      this.BevelLineCalibType = new BevelLine();
      ((ISupportInitialize)(this.GridCalibLin)).BeginInit();
      this.SuspendLayout();
      // 
      // GridCalibLin
      // 
      this.GridCalibLin.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.GridCalibLin.Columns.AddRange(new DataGridViewColumn[] { this.ColIn, this.ColOut });
      cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      cellStyle.BackColor = SystemColors.Window;
      cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      cellStyle.ForeColor = SystemColors.ControlText;
      cellStyle.SelectionBackColor = SystemColors.Highlight;
      cellStyle.SelectionForeColor = SystemColors.ControlText;
      cellStyle.WrapMode = DataGridViewTriState.False;
      this.GridCalibLin.DefaultCellStyle = cellStyle;
      this.GridCalibLin.Dock = DockStyle.Fill;
      this.GridCalibLin.GridColor = Color.FromArgb(208, 215, 229);
      this.GridCalibLin.Location = new Point(0, 30);
      this.GridCalibLin.Name = "GridCalibLin";
      this.GridCalibLin.Size = new Size(307, 298);
      this.GridCalibLin.TabIndex = 1;
      this.GridCalibLin.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.GridCalibLin_CellBeginEdit);
      this.GridCalibLin.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.GridCalibLin_RowsRemoved);
      // 
      // ColIn
      // 
      this.ColIn.HeaderText = "WEJŚCIE";
      this.ColIn.Name = "ColIn";
      // 
      // ColOut
      // 
      this.ColOut.HeaderText = "WYJŚCIE";
      this.ColOut.Name = "ColOut";
      // 
      // BevelLineCalibType
      // 
      this.BevelLineCalibType.Angle = 90;
      this.BevelLineCalibType.Dock = DockStyle.Top;
      this.BevelLineCalibType.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.BevelLineCalibType.ForeColor = Color.DarkBlue;
      this.BevelLineCalibType.Location = new Point(0, 0);
      this.BevelLineCalibType.Name = "BevelLineCalibType";
      this.BevelLineCalibType.Size = new Size(307, 30);
      this.BevelLineCalibType.TabIndex = 15;
      this.BevelLineCalibType.Text = "Calib type";
      // 
      // CanvCalibLinear
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.GridCalibLin);
      this.Controls.Add(this.BevelLineCalibType);
      this.Name = "CanvCalibLinear";
      this.Size = new Size(307, 328);
      ((ISupportInitialize)(this.GridCalibLin)).EndInit();
      this.ResumeLayout(false);
    }

  }
}
