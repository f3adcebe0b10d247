/*
 * Shows an LPG/PB summary report as a read-only grid. SetContent stores the parameters, fills the
 * header dates and passes ReportData.MainList to ShowResult, which adds one grid row per item,
 * styled by its row type, and keeps the item in the row's Tag. InitContent links each context-menu
 * item to another report form. A menu click or a double-click reads the selected row's Tag,
 * GetParameters builds that form's parameter object, and the result goes through the parent report
 * form after an access check. Header clicks sort the rows with a comparer and cycle the sort
 * glyph. ReportData must be assigned before SetContent runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;

using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  /// <summary>
  /// Raport zbiorczy: tabela leafy POL.
  /// </summary>
  public class LpgPolTable : global::Torlafen.Reports.ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
  {
    #region private members

    /// <summary>
    /// Kontener komponentów
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Parametry i ustawienia
    /// </summary>
    private LpgPolParamsObj mParams;

    /// <summary>
    /// Header control; the constructors and InitContent assign it to the base Header, and
    /// SetContent writes the date range into it.
    /// </summary>
    private RepHeader LpgPolHead;
    private DataGridViewX Grid;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem MIRep1;
    /// <summary>
    /// The order of these ten columns matches the cell indexes 0 to 9 that every Fill method
    /// writes, so adding or moving a column means changing those indexes too.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCar;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTime;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTimeLPG;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDriveTimePB;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColEffectiveTime;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLen;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLenLPG;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLenPB;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColEffectiveRoutesLen;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColUsedFuelPB;
    /// <summary>
    /// MIRep1..MIRep5 start with placeholder texts and keep them unless SetItemMenu finds the named
    /// form.
    /// </summary>
    private ToolStripMenuItem MIRep2;
    private ToolStripMenuItem MIRep3;
    private ToolStripMenuItem MIRep4;
    private ToolStripMenuItem MIRep5;

    /// <summary>
    /// Dane raportu
    /// </summary>
    private LpgPolDataSet mReportData;
    #endregion



    #region constructors
    /// <summary>
    /// Konstruktor
    /// </summary>
    public LpgPolTable()
    {
      InitializeComponent();
      // The header must be bound after InitializeComponent has created LpgPolHead, and Localize
      // then overwrites its designer description text.
      this.Header = LpgPolHead;
      this.Localize();
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    public LpgPolTable(FBaseDockReport parent)
      : base(parent, ContentType.Table)
    {
      InitializeComponent();
      this.Header = LpgPolHead;
      // When hosted in a dock report, the header hides its name label and its header area, so the
      // grid fills the content under the parent's own caption.
      this.LpgPolHead.ShowLabelName(false);
      this.LpgPolHead.HideHeader();
      this.Localize();
    }

    #endregion

    #region destructors
    /// <summary>
    /// Destruktor
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the managed components container is released; the context menu was created inside it.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region properties
    /// <summary>
    /// Wyniki raportu do prezentacji
    /// </summary>
    public LpgPolDataSet ReportData
    {
      // Not copied or checked here; SetContent reads MainList straight from it, so a null value
      // fails there.
      get { return this.mReportData; }
      set { this.mReportData = value; }
    }

    /// <summary>
    /// Parametry raportu
    /// </summary>
    public LpgPolParamsObj Params
    {
      // Also set by SetContent from the IReportParameters passed in, and read by ShowResult and
      // SetReportTitle for the title and dates.
      get { return this.mParams; }
      set { this.mParams = value; }
    }


    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Wymagana metoda obsługi projektanta — nie należy modyfikować
    /// zawartość tej metody z edytorem kodu.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
      this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColWorkTimeLPG = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDriveTimePB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEffectiveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoutesLenLPG = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoutesLenPB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEffectiveRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColUsedFuelPB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.LpgPolHead = new global::Torlafen.Reports.RepHeader();
      this.MIRep4 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep5 = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.SuspendLayout();
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2,
            this.MIRep3,
            this.MIRep4,
            this.MIRep5});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(153, 136);
      // 
      // MIRep1
      // 
      this.MIRep1.Name = "MIRep1";
      this.MIRep1.Size = new System.Drawing.Size(152, 22);
      this.MIRep1.Text = "Rep1";
      // 
      // MIRep2
      // 
      this.MIRep2.Name = "MIRep2";
      this.MIRep2.Size = new System.Drawing.Size(152, 22);
      this.MIRep2.Text = "Rep2";
      // 
      // MIRep3
      // 
      this.MIRep3.Name = "MIRep3";
      this.MIRep3.Size = new System.Drawing.Size(152, 22);
      this.MIRep3.Text = "Rep3";
      // 
      // Grid
      // 
      this.Grid.AllowUserToAddRows = false;
      this.Grid.AllowUserToDeleteRows = false;
      this.Grid.AllowUserToResizeRows = false;
      this.Grid.BackgroundColor = System.Drawing.Color.White;
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCar,
            this.ColWorkTime,
            this.ColWorkTimeLPG,
            this.ColDriveTimePB,
            this.ColEffectiveTime,
            this.ColRoutesLen,
            this.ColRoutesLenLPG,
            this.ColRoutesLenPB,
            this.ColEffectiveRoutesLen,
            this.ColUsedFuelPB});
      this.Grid.ContextMenuStrip = this.contextMenuStrip1;
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = dataGridViewCellStyle5;
      this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
      this.Grid.HighlightSelectedColumnHeaders = false;
      this.Grid.Location = new System.Drawing.Point(0, 26);
      this.Grid.MultiSelect = false;
      this.Grid.Name = "Grid";
      dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
      this.Grid.RowHeadersVisible = false;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
      this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle1;
      this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.Grid.ShowCellToolTips = false;
      this.Grid.ShowEditingIcon = false;
      this.Grid.ShowRowErrors = false;
      this.Grid.Size = new System.Drawing.Size(1148, 500);
      this.Grid.TabIndex = 6;
      this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
      this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
      this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
      // 
      // ColumnCar
      // 
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle2;
      this.ColumnCar.Frozen = true;
      this.ColumnCar.HeaderText = "Pojazd";
      this.ColumnCar.Name = "ColumnCar";
      this.ColumnCar.ReadOnly = true;
      this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColumnCar.Width = 80;
      // 
      // ColWorkTime
      // 
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColWorkTime.DefaultCellStyle = dataGridViewCellStyle4;
      this.ColWorkTime.HeaderText = "Czas pracy silnika";
      this.ColWorkTime.Name = "ColWorkTime";
      this.ColWorkTime.ReadOnly = true;
      this.ColWorkTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColWorkTime.Width = 80;
      // 
      // ColWorkTimeLPG
      // 
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColWorkTimeLPG.DefaultCellStyle = dataGridViewCellStyle6;
      this.ColWorkTimeLPG.HeaderText = "Czas jazdy na LPG";
      this.ColWorkTimeLPG.Name = "ColWorkTimeLPG";
      this.ColWorkTimeLPG.ReadOnly = true;
      this.ColWorkTimeLPG.Width = 80;
      // 
      // ColDriveTimePB
      // 
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColDriveTimePB.DefaultCellStyle = dataGridViewCellStyle7;
      this.ColDriveTimePB.HeaderText = "Czas jazdy na PB";
      this.ColDriveTimePB.Name = "ColDriveTimePB";
      this.ColDriveTimePB.ReadOnly = true;
      this.ColDriveTimePB.Width = 80;
      // 
      // ColEffectiveTime
      // 
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColEffectiveTime.DefaultCellStyle = dataGridViewCellStyle8;
      this.ColEffectiveTime.HeaderText = "Efektywny czas jazdy na LPG [%]";
      this.ColEffectiveTime.Name = "ColEffectiveTime";
      this.ColEffectiveTime.ReadOnly = true;
      this.ColEffectiveTime.Width = 80;
      // 
      // ColRoutesLen
      // 
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle9;
      this.ColRoutesLen.HeaderText = "Długość tras [km]";
      this.ColRoutesLen.Name = "ColRoutesLen";
      this.ColRoutesLen.ReadOnly = true;
      this.ColRoutesLen.Width = 80;
      // 
      // ColRoutesLenLPG
      // 
      dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColRoutesLenLPG.DefaultCellStyle = dataGridViewCellStyle10;
      this.ColRoutesLenLPG.HeaderText = "Długość tras LPG [km]";
      this.ColRoutesLenLPG.Name = "ColRoutesLenLPG";
      this.ColRoutesLenLPG.ReadOnly = true;
      this.ColRoutesLenLPG.Width = 80;
      // 
      // ColRoutesLenPB
      // 
      dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColRoutesLenPB.DefaultCellStyle = dataGridViewCellStyle11;
      this.ColRoutesLenPB.HeaderText = "Długość tras PB [km]";
      this.ColRoutesLenPB.Name = "ColRoutesLenPB";
      this.ColRoutesLenPB.ReadOnly = true;
      this.ColRoutesLenPB.Width = 80;
      // 
      // ColEffectiveRoutesLen
      // 
      dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColEffectiveRoutesLen.DefaultCellStyle = dataGridViewCellStyle12;
      this.ColEffectiveRoutesLen.HeaderText = "Efektywna długość tras na LPG [%]";
      this.ColEffectiveRoutesLen.Name = "ColEffectiveRoutesLen";
      this.ColEffectiveRoutesLen.ReadOnly = true;
      this.ColEffectiveRoutesLen.Width = 80;
      // 
      // ColUsedFuelPB
      // 
      dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColUsedFuelPB.DefaultCellStyle = dataGridViewCellStyle13;
      this.ColUsedFuelPB.HeaderText = "Zużyte paliwo z wtryskiwaczy [l]";
      this.ColUsedFuelPB.Name = "ColUsedFuelPB";
      this.ColUsedFuelPB.ReadOnly = true;
      // 
      // LpgPolHead
      // 
      this.LpgPolHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.LpgPolHead.BackColor = System.Drawing.Color.White;
      this.LpgPolHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.LpgPolHead.Location = new System.Drawing.Point(0, 0);
      this.LpgPolHead.MainDescName = "Jednostka";
      this.LpgPolHead.MinimumSize = new System.Drawing.Size(596, 25);
      this.LpgPolHead.Name = "LpgPolHead";
      this.LpgPolHead.Size = new System.Drawing.Size(1148, 26);
      this.LpgPolHead.TabIndex = 5;
      // 
      // MIRep4
      // 
      this.MIRep4.Name = "MIRep4";
      this.MIRep4.Size = new System.Drawing.Size(152, 22);
      this.MIRep4.Text = "Rep4";
      // 
      // MIRep5
      // 
      this.MIRep5.Name = "MIRep5";
      this.MIRep5.Size = new System.Drawing.Size(152, 22);
      this.MIRep5.Text = "Rep5";
      // 
      // LpgPolTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1148, 526);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.LpgPolHead);
      this.DoubleBuffered = true;
      this.Name = "LpgPolTable";
      this.Text = "LpgPolTable";
      this.contextMenuStrip1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    #region public methods

    /// <summary>
    /// Inicjuj dynamicznie wygenerowane  formont zawartość raportu.
    /// </summary>
    /// <returns>True: inicjacja przebiegła prawidłowo</returns>
    public override bool InitContent()
    {
      // Clears any previous header content and title before the menu and grid extension are set
      // up.
      Header = LpgPolHead;
      SetReportTitle();
      ClearContent();

      // The designer sets Programmatic sorting on only the first two columns, so this applies it
      // to all of them. Header clicks then go through Grid_ColumnHeaderMouseClick instead of the
      // grid's built-in sort.
      this.SetProgrammaticSort();
      // MIRep1 is the default item, shown bold, and is also what a double-click runs. The two
      // RST_ZZ_PO items share one form and differ only by the suffix and the special flag (true
      // for LPG, false for PB) that GetParameters reads.
      this.SetItemMenu(this.MIRep1, "RSLOT_PO", true);
      this.SetItemMenu(this.MIRep2, "RST_ZZ_PO", false, " dla LPG", true);
      this.SetItemMenu(this.MIRep3, "RST_ZZ_PO", false, " dla PB", false);
      this.SetItemMenu(this.MIRep4, "RAS_PO", false);
      this.SetItemMenu(this.MIRep5, "ASP_PO", false);

      // GridTable is only assigned after the grid extension is initiated, so the base class sees a
      // prepared grid.
      this.Grid.InitiateExtension();
      this.GridTable = this.Grid;

      return true;
    }

    /// <summary>
    /// Looks up the report form by its unique name and binds it to the menu item. If the form is
    /// not found, the item keeps its designer text and gets no Click handler, so clicking it does
    /// nothing.
    /// </summary>
    private void SetItemMenu(ToolStripItem item, String report, bool isDefault, String itemText, object special)
    {
      FormInfo formInfo = AGS.GetFormByName(report);
      if (formInfo == null)
        return;

      item.Text = formInfo.MenuItemName;
      item.Image = formInfo.Image;
      item.Tag = formInfo;
      item.Click += new EventHandler(this.MenuItem_Click);
      // An empty suffix leaves the form's menu name unchanged, e.g. "RST_ZZ_PO" with " dla LPG"
      // appends that text to the found name.
      if (itemText.Length > 0)
        item.Text += itemText;
      // The final Tag is an ExtraTag holding the form and the special value; MenuItem_Click casts
      // Tag to ExtraTag, so this replacement must stay.
      ExtraTag tag = new ExtraTag(formInfo, special);
      item.Tag = tag;

      if (isDefault)
        item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
      else
        item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
    }

    /// <summary>
    /// Overload for menu items with no text suffix and no special value.
    /// </summary>
    private void SetItemMenu(ToolStripItem item, String report, bool isDefault)
    {
      this.SetItemMenu(item, report, isDefault, "", null);
    }

    /// <summary>
    /// The selected row index is read before anything else; -1 means no row is selected and is
    /// passed on to GetParameters, which then defers to the base class.
    /// </summary>
    private void MenuItem_Click(object sender, EventArgs e)
    {
      int currentSelectIndex = -1;
      if (this.Grid.SelectedRows.Count > 0)
        currentSelectIndex = this.Grid.SelectedRows[0].Index;

      ToolStripItem item = sender as ToolStripItem;

      if (item == null)
        return;

      if (item.Tag == null)
        return;

      ExtraTag extraTag = (ExtraTag)item.Tag;
      FormInfo formInfo = extraTag.FormInfo;

      if (formInfo != null)
      {
        // A null result, e.g. for a non-Day row, ends the click silently, before the privilege
        // check and without any message.
        object param = GetParameters(formInfo.UniqName, currentSelectIndex, extraTag.SpecialParams);

        if (param == null)
          return;

        // The user's access is checked per target form. Without it, an error box is shown and no
        // message reaches the parent.
        if (!AGS.Glob.User.HasAccessToForm(formInfo))
        {
          TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
          return;
        }

        // Sends an event message from this report's form id to the target form id with the built
        // parameters; the parent report form handles opening the target.
        this.ParentReportForm.FormMessage(this.ParentReportForm, new FormMessageArgs(0, EFormMessageType.EFormMessageEvent, ((IFormPlugin)this.ParentForm).Info.IdForm, formInfo.IdForm, param));
      }
    }

    public void SetProgrammaticSort()
    {
      foreach (DataGridViewColumn col in this.Grid.Columns)
      {
        col.SortMode = DataGridViewColumnSortMode.Programmatic;
      }
    }

    public void FilterData(String txt)
    {

    }


    private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
    {
      DataGridViewProgressBarXColumn progressCol = sender as DataGridViewProgressBarXColumn;
      if (progressCol != null)
      {
        double val = progressCol.Value / 10.0;
        progressCol.Text = val.ToString("F1") + " %";
        progressCol.ColorTable = eProgressBarItemColor.Normal;
      }
    }

    #endregion

    #region ILocalizable Members

    /// <summary>
    /// Zlokalizuj formularz
    /// </summary>
    public override void Localize()
    {
      if (LC.Localizer != null)
      {
        LpgPolHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }

    #endregion


    #region ReportContent Members

    public override void ClearContent()
    {
      LpgPolHead.ClearContent();
    }

    public override void SetContent(IReportParameters param)
    {
      this.mParams = (LpgPolParamsObj)param;

      LpgPolHead.DateFrom = mParams.DateStart.ToLocalTime();
      LpgPolHead.DateTo = mParams.DateStop.ToLocalTime();
      LpgPolHead.MainName = "";

      // mParams is set first because ShowResult reads its dates to build a title. SetReportTitle
      // then replaces that title with the SelParams-based one.
      ShowResult(this.mReportData.MainList, "");


      SetReportTitle();
    }

    #endregion

    private void ShowResult(List<LpgPolItemRow> list, String filter)
    {
      // Dates are shown in local time as day-month-year. This title is overwritten when called
      // from SetContent.
      ReportTitle = String.Format("{0}  od {1} do {2}", LC.Localizer["StdReports.LPG_POL_Label"], mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy"), mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy"));

      this.Grid.PerformLayout();
      // Rows are rebuilt from scratch on each call; the filter argument is not used in the body.
      this.Grid.Rows.Clear();

      foreach (LpgPolItemRow item in list)
      {
        // Each row type maps to one fill method. A type not listed here adds no grid row at all.
        switch (item.RowType)
        {
          case ERowType.Day: { this.FillDataRow(item); break; }
          case ERowType.TotalMo: { this.FillCarRow(item); break; }
          case ERowType.TotalSeparator: { this.FillEmptyRow(item); break; }

          case ERowType.Total: { this.FillSumRow(item); break; }
          case ERowType.Device: { this.FillInfoRow(item); break; }
        }

      }

      this.Grid.ResumeLayout();

      //refresh hack
      this.Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }



    /// <summary>
    /// Day rows use a plain black 8.25 pt font. A null value becomes an empty cell, so an absent
    /// reading is not shown as zero.
    /// </summary>
    private void FillDataRow(LpgPolItemRow item)
    {
      int grdRowIndex = this.Grid.Rows.Add();
      DataGridViewRow grdRow = this.Grid.Rows[grdRowIndex];

      DataGridViewCellStyle vald = new DataGridViewCellStyle();
      float fntSize = 8.25f;
      vald.Font = new Font(this.Grid.Font.FontFamily.Name, fntSize);
      vald.ForeColor = Color.Black;
      grdRow.DefaultCellStyle = vald;


      this.Grid.Rows[grdRowIndex].Cells[0].Value = item.RowName;
      this.Grid.Rows[grdRowIndex].Cells[1].Value = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[2].Value = item.WorkTimeLPG.HasValue ? AGS.TimeSpanFormat(item.WorkTimeLPG.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[3].Value = item.WorkTimePB.HasValue ? AGS.TimeSpanFormat(item.WorkTimePB.Value, true, false) : "";
      // Percentages use F0, e.g. 87.6 becomes "88 %". Distances and fuel use F1, e.g. 12.34
      // becomes "12.3". RoutesLen uses its default ToString with no fixed format.
      this.Grid.Rows[grdRowIndex].Cells[4].Value = item.WorkTimeEffective.HasValue ? string.Format("{0:F0} %", item.WorkTimeEffective.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[5].Value = item.RoutesLen.HasValue ? item.RoutesLen.Value.ToString() : "";
      this.Grid.Rows[grdRowIndex].Cells[6].Value = item.RoutesLenLPG.HasValue ? string.Format("{0:F1}", item.RoutesLenLPG.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[7].Value = item.RoutesLenPB.HasValue ? string.Format("{0:F1}", item.RoutesLenPB.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[8].Value = item.RoutesLenEffective.HasValue ? string.Format("{0:F0} %", item.RoutesLenEffective.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[9].Value = item.FuelUsedFromInjectors.HasValue ? string.Format("{0:F1}", item.FuelUsedFromInjectors.Value) : "";


      // The Tag keeps the source item. GetParameters, Grid_CellPainting and the sort comparer read
      // rows back through it, so every added row stores one.
      this.Grid.Rows[grdRowIndex].Tag = item;
    }

    /// <summary>
    /// Per-vehicle total rows (TotalMo) fill the same ten cells as Day rows but use the sum-row
    /// background, a regular font and a fixed 20 px height.
    /// </summary>
    private void FillCarRow(LpgPolItemRow item)
    {
      int grdRowIndex = this.Grid.Rows.Add();
      DataGridViewRow grdRow = this.Grid.Rows[grdRowIndex];

      DataGridViewCellStyle valueStyle = new DataGridViewCellStyle();
      float fntSize = 8.25f;
      valueStyle.Font = new Font(this.Grid.Font.FontFamily.Name, fntSize);
      valueStyle.BackColor = AGS.Const.SumRowReportTableColor;
      grdRow.DefaultCellStyle = valueStyle;
      grdRow.Height = 20;

      this.Grid.Rows[grdRowIndex].Cells[0].Value = item.RowName;
      this.Grid.Rows[grdRowIndex].Cells[1].Value = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[2].Value = item.WorkTimeLPG.HasValue ? AGS.TimeSpanFormat(item.WorkTimeLPG.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[3].Value = item.WorkTimePB.HasValue ? AGS.TimeSpanFormat(item.WorkTimePB.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[4].Value = item.WorkTimeEffective.HasValue ? string.Format("{0:F0} %", item.WorkTimeEffective.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[5].Value = item.RoutesLen.HasValue ? item.RoutesLen.Value.ToString() : "";
      this.Grid.Rows[grdRowIndex].Cells[6].Value = item.RoutesLenLPG.HasValue ? string.Format("{0:F1}", item.RoutesLenLPG.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[7].Value = item.RoutesLenPB.HasValue ? string.Format("{0:F1}", item.RoutesLenPB.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[8].Value = item.RoutesLenEffective.HasValue ? string.Format("{0:F0} %", item.RoutesLenEffective.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[9].Value = item.FuelUsedFromInjectors.HasValue ? string.Format("{0:F1}", item.FuelUsedFromInjectors.Value) : "";

      this.Grid.Rows[grdRowIndex].Tag = item;
    }

    /// <summary>
    /// Grand total rows use the sum-row background like vehicle totals but take a bold version of
    /// the grid font.
    /// </summary>
    private void FillSumRow(LpgPolItemRow item)
    {
      int grdRowIndex = this.Grid.Rows.Add();
      DataGridViewRow grdRow = this.Grid.Rows[grdRowIndex];

      DataGridViewCellStyle rowSumStyle = new DataGridViewCellStyle();
      rowSumStyle.BackColor = AGS.Const.SumRowReportTableColor;
      rowSumStyle.Font = new Font(this.Grid.Font, FontStyle.Bold);
      grdRow.DefaultCellStyle = rowSumStyle;
      grdRow.Height = 20;

      this.Grid.Rows[grdRowIndex].Cells[0].Value = item.RowName;
      this.Grid.Rows[grdRowIndex].Cells[1].Value = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[2].Value = item.WorkTimeLPG.HasValue ? AGS.TimeSpanFormat(item.WorkTimeLPG.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[3].Value = item.WorkTimePB.HasValue ? AGS.TimeSpanFormat(item.WorkTimePB.Value, true, false) : "";
      this.Grid.Rows[grdRowIndex].Cells[4].Value = item.WorkTimeEffective.HasValue ? string.Format("{0:F0} %", item.WorkTimeEffective.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[5].Value = item.RoutesLen.HasValue ? item.RoutesLen.Value.ToString() : "";
      this.Grid.Rows[grdRowIndex].Cells[6].Value = item.RoutesLenLPG.HasValue ? string.Format("{0:F1}", item.RoutesLenLPG.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[7].Value = item.RoutesLenPB.HasValue ? string.Format("{0:F1}", item.RoutesLenPB.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[8].Value = item.RoutesLenEffective.HasValue ? string.Format("{0:F0} %", item.RoutesLenEffective.Value) : "";
      this.Grid.Rows[grdRowIndex].Cells[9].Value = item.FuelUsedFromInjectors.HasValue ? string.Format("{0:F1}", item.FuelUsedFromInjectors.Value) : "";


      this.Grid.Rows[grdRowIndex].Tag = item;
    }

    private int GetRowHeight(int linesCnt)
    {
      switch (linesCnt)
      {
        case 1: return 20;
        case 2: return 30;
        case 3: return 40;
        case 4: return 50;
        case 5: return 60;
        case 6: return 60;
        default: return 20;
      }
    }

    /// <summary>
    /// Device rows act as section labels. Only the first cell gets the row name, in a 7 pt bold
    /// font on the info-row colour, and selecting that cell shows red.
    /// </summary>
    private void FillInfoRow(LpgPolItemRow item)
    {
      int grdRowIndex = this.Grid.Rows.Add();
      DataGridViewRow grdRow = this.Grid.Rows[grdRowIndex];

      DataGridViewCellStyle rowSumStyle = new DataGridViewCellStyle();
      rowSumStyle.BackColor = AGS.Const.InfoRowReportTableColor;
      rowSumStyle.Font = new Font(this.Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);
      grdRow.DefaultCellStyle = rowSumStyle;

      DataGridViewCellStyle newStyle = new DataGridViewCellStyle();
      newStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      newStyle.Format = "F2";
      newStyle.SelectionBackColor = Color.Red;

      grdRow.Cells[0].Style = (newStyle);

      this.Grid.Rows[grdRowIndex].Cells[0].Value = item.RowName;
      this.Grid.Rows[grdRowIndex].Tag = item;
    }


    /// <summary>
    /// Separator rows hold no values and only keep the item in the Tag, so painting can strip their
    /// borders and sorting can still place them.
    /// </summary>
    private void FillEmptyRow(LpgPolItemRow item)
    {
      int grdRowIndex = this.Grid.Rows.Add();

      this.Grid.Rows[grdRowIndex].Tag = (item);
    }

    /// <summary>
    /// Builds the parameter object for the report named by symbol from the row at index. Only Day
    /// rows yield one; for any other row, or an unknown symbol, null is returned and the menu click
    /// does nothing.
    /// </summary>
    public object GetParameters(string symbol, object index, object special)
    {
      if ((int)index == -1)
        return base.GetParameters(symbol, index);

      LpgPolItemRow item = this.Grid.Rows[(int)index].Tag as LpgPolItemRow;
      if (item == null)  return null;

      if (symbol == "RSLOT_PO")
      {
        if (item == null || item.RowType != ERowType.Day)  return null;

        RslotPoParamsObj param = new RslotPoParamsObj();
        // Each target report covers one calendar day: a Day at midnight gives a start of 00:00:00
        // and a stop of 23:59:59 of that day, both converted from local time to UTC.
        param.DateStart = item.Day.ToUniversalTime();
        param.DateStop = item.Day.AddDays(1).AddSeconds(-1).ToUniversalTime();
        param.MOID = item.IdMo;
        param.VehicleName = item.MoName;

        return param;
      }

      if (symbol == "ASP_PO")
      {
        if (item == null || item.RowType != ERowType.Day)  return null;

        AspPoParamsObj param = new AspPoParamsObj();
        param.MOID = item.IdMo;
        param.VehicleName = item.MoName;
        param.DateStart = item.Day.ToUniversalTime();
        param.DateStop = item.Day.AddDays(1).AddSeconds(-1).ToUniversalTime();
        // With no parameter cache the whole request returns null rather than opening the report
        // with an empty list.
        ParametersCache paramCache = AGS.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
        if (paramCache == null)   return null;

        param.ParamList = new List<ParameterObjExt>();
        foreach (ParameterObj p in paramCache.Items)
        {
          // Keeps this vehicle's field and hardware parameters, plus its kilometre counters whose
          // names contain LPG or PB in any letter case.
          if (p.IdMObject == param.MOID)
          {
            if (p.ParamType == ParamTypes.PARAMETR_POLA || p.ParamType == ParamTypes.PARAMETR_SPRZETOWY)
              param.ParamList.Add(new ParameterObjExt(p));
            if (p.ParamType == ParamTypes.LICZNIK_KM)
            {
              if (p.Name.ToUpper().Contains("LPG") || p.Name.ToUpper().Contains("PB"))
                param.ParamList.Add(new ParameterObjExt(p));
            }
          }
        }
        // Called after the list is complete, so the parameter object prepares its list from the
        // full set.
        param.InitializeParamsLst();
        return param;
      }

      if (symbol == "RAS_PO")
      {
        if (item == null || item.RowType != ERowType.Day)   return null;

        RasPoParamsObj param = new RasPoParamsObj();
        param.MOID = item.IdMo;
        param.VehicleName = item.MoName;
        param.DateStart = item.Day.ToUniversalTime();
        param.DateStop = item.Day.AddDays(1).AddSeconds(-1).ToUniversalTime();

        param.Alarms = new List<AlarmTypeObj>();
        AlarmTypeCache cache = AGS.CacheMgr.GetCache(CardFiles.AlarmTypes) as AlarmTypeCache;

        //filter LPG alarms
        if (cache == null) return null;
        // Every alarm type whose name contains LPG in any case is added; the list is not narrowed
        // to the selected vehicle.
        foreach (AlarmTypeObj t in cache.Items)
        {
          if (t.Name.ToUpper().Contains("LPG"))
            param.Alarms.Add(t);
        }
        return param;
      }

      if (symbol == "RST_ZZ_PO")
      {
        if (item == null || item.RowType != ERowType.Day)     return null;

        RstZzPoParamsObj param = new RstZzPoParamsObj();
        param.MOID = item.IdMo;
        param.VehicleName = item.MoName;
        param.DateStart = item.Day.ToUniversalTime();
        param.DateStop = item.Day.AddDays(1).AddSeconds(-1).ToUniversalTime();

        bool lpgMode = true;
        // special comes from the ExtraTag set in InitContent. Only RST_ZZ_PO items carry a bool
        // there, and any other value would fail this cast.
        lpgMode = (bool)special;

        EventConditionsCache condCache = AGS.CacheMgr.GetCache(CardFiles.EventConditions) as EventConditionsCache;
        if (condCache == null)    return null;

        param.Events = new List<EventConditionObj>();
        // Keeps user-defined event conditions of this vehicle whose aggregate name contains LPG or
        // PB, chosen by the mode flag, in any letter case.
        foreach (EventConditionObj t in condCache.Items)
        {
          if (t.IsUserDefined && t.IdMeasureObject == item.IdMo)
          {
            if (lpgMode)
            {
              if (t.AggregateName.ToUpper().Contains("LPG"))
                param.Events.Add(t);
            }
            else
            {
              if (t.AggregateName.ToUpper().Contains("PB"))
                param.Events.Add(t);
            }
          }
        }
        return param;
      }

      return null;
    }

    private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // A double-click on any cell, including a header cell, runs the default MIRep1 item as if it
      // were chosen from the menu.
      MenuItem_Click(MIRep1, null);
    }

    private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // This is set back to false after the sort, so no extra row is left in the grid.
      this.Grid.AllowUserToAddRows = true;
      //Force redraw despite AutoGenerateColumns = false and DataGridView's  DataSource = null.
      //Force UI redraw to update header's column sort-indicator 
      DataGridViewColumn column = this.Grid.Columns[e.ColumnIndex];

      //DataGridView Sorting
      SortOrder sortOrder = column.HeaderCell.SortGlyphDirection;

      //Setting the sortOrder value.
      switch (sortOrder)
      {
        // The glyph cycles None to Ascending to Descending, then back to Ascending; the new value
        // also decides the comparer's direction below.
        case SortOrder.None: column.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
        case SortOrder.Ascending: column.HeaderCell.SortGlyphDirection = SortOrder.Descending; break;
        case SortOrder.Descending: column.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;

        default: column.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
      }

      // Only the clicked column keeps a glyph; every other header is reset to None.
      foreach (DataGridViewColumn iColumn in this.Grid.Columns)
      {
        if(!iColumn.Name.Equals(column.Name))  
          iColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
      }

      //Sort the DataGridView
      this.Grid.Sort(new RowComparerLpgPolTable(column.HeaderCell.SortGlyphDirection, column));
      this.Grid.AllowUserToAddRows = false;
    }

    private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Columns whose name contains ColLocation keep their default borders; none of the designer
      // columns here has such a name.
      if (this.Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation"))
        return;

      if (e.RowIndex >= 0 && e.RowIndex < this.Grid.Rows.Count)
      {
        LpgPolItemRow item = this.Grid.Rows[e.RowIndex].Tag as LpgPolItemRow;
        if (item != null)
        {
          // Device and separator rows lose their left and right cell borders, so they paint as one
          // band across the full width.
          if (item.RowType == ERowType.Device)
          {
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
          }

          if (item.RowType == ERowType.TotalSeparator)
          {
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
          }
        }
      }
    }


    /// <summary>
    /// Title uses the localized report label and the selection text from the parameters. Before
    /// SetContent has set them, the suffix is empty.
    /// </summary>
    void SetReportTitle()
    {
      this.ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.LPG_POL_Label"], mParams != null ? mParams.SelParams : "");
    }
  }
}
