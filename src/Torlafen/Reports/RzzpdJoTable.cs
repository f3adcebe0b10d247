/*
 * Shows the report as a table of the report data's ResultTable rows, under a header with the date
 * range and selection text. InitContent must run first: it binds columns to the OwnerName,
 * FuelSum, FuelSumD and Difference fields, registers the RZZPD_PO menu item and clears the view.
 * SetContent then stores the parameters, fills the header and appends the rows. When that menu
 * item is chosen, GetParameters turns the selected index into RzzpdPoParamsObj for a more detailed
 * report over the same period.
 */
namespace Torlafen.Reports
{
  using System;
  using System.Windows.Forms;
  using System.Data;
  using System.Collections;
    using XPTable.Models;
    using Torlafen.LangTools;
    using Torlafen.Kernel;
    using System.Linq;
    using System.Drawing;
    using Torlafen.Plugins;

  public class RzzpdJoTable : ReportContent, ILocalizable, IFormInitialize
  {
    //****************************************************************************************//

    #region Описание класса

    #region Приватные переменные
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Set by SetContent; GetParameters copies its dates from here, so a drill-down needs
    /// SetContent to have run first.
    /// </summary>
    private RzzpdJoParamsObj mParams;
    private Torlafen.CommonComp.BrwsTableDs TableView;
    private RepHeader RzzpdJoHead;
    /// <summary>
    /// Supplies the ResultTable rows that SetContent adds, so it must be assigned through
    /// ReportData beforehand.
    /// </summary>
    private RzzpdJoDataSet mReportData;
    #endregion

    #region Публичные свойства
    public RzzpdJoDataSet ReportData
    {
      get{ return mReportData; }
      set{ mReportData = value; }
    }

    public RzzpdJoParamsObj Params
    {
      get{ return mParams; }
      set{ mParams = value; }
    }
    #endregion

    #region Конструкторы
    public RzzpdJoTable()
    {
      this.InitializeComponent();
      // RzzpdJoHead exists only after InitializeComponent, so Header is assigned afterwards.
      this.Header = this.RzzpdJoHead;
      Localize();
    }

    public RzzpdJoTable(FBaseDockReport parent)
      : base(parent, ContentType.Table)
    {
      //
      // Необходимо для поддержки конструктора форм Windows
      //
      this.InitializeComponent();
      this.Header = this.RzzpdJoHead;
      Localize();
    }
    #endregion

    #region Debug функции
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion
    #endregion

    //****************************************************************************************//

    #region Методы

    #region Компоненты
    #region Программный код, сгенерированный конструктором компонентов
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.RzzpdJoHead = new RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // RzzpdJoHead
      // 
      this.RzzpdJoHead.BackColor = System.Drawing.Color.White;
      this.RzzpdJoHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RzzpdJoHead.Location = new System.Drawing.Point(0, 0);
      this.RzzpdJoHead.MainDescName = "Jednostka";
      this.RzzpdJoHead.Name = "RzzpdJoHead";
      this.RzzpdJoHead.Size = new System.Drawing.Size(563, 79);
      this.RzzpdJoHead.TabIndex = 5;
      // 
      // TableView
      // 
      this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.TableView.BackSummary = System.Drawing.Color.Beige;
      this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
      this.TableView.FullRowSelect = true;
      this.TableView.GridLines = XPTable.Models.GridLines.Both;
      this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TableView.IndexCol = -1;
      this.TableView.IndexNameCol = null;
      this.TableView.Location = new System.Drawing.Point(0, 79);
      this.TableView.Name = "TableView";
      this.TableView.ShowSummary = true;
      this.TableView.Size = new System.Drawing.Size(563, 519);
      this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.TableView.TabIndex = 6;
      this.TableView.Text = "brwsTableDs1";
      // 
      // RzzpdJoTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(563, 598);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.RzzpdJoHead);
      this.DoubleBuffered = true;
      this.Name = "RzzpdJoTable";
      this.Text = "RzzpdJoTable";
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    #endregion

    #region Локализация
    public override void Localize()
    {
      //
      // Проверка существования локализатора
      //
      if (LC.Localizer != null)
      {
        this.RzzpdJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }
    #endregion

    #region IReportContent members

    public override bool InitContent()
    {
      BrwsTable = this.TableView;
      Header = this.RzzpdJoHead;
      // Колонки
      AddColumn(new TextColumn(LC.Localizer["StdReports.ColOrgUnit"], 150), "OwnerName");
      // F1 is the standard numeric format for one decimal place.
      AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelSum"], 120), "FuelSum", true, "F1").Alignment = ColumnAlignment.Right;
      AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelSumD"], 180), "FuelSumD", true, "F1").Alignment = ColumnAlignment.Right;
      AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDifference"], 140), "Difference", true, "F1").Alignment = ColumnAlignment.Right;
      // The symbol registered here is the one GetParameters tests for.
      AddItemMenu("RZZPD_PO", true);
      TableView.ContextMenuStrip = ContextPopMenu;
      TableView.IndexNames.Add("idOwner");
      ReportElements.SetTableStyle(BrwsTable);
      this.SetReportTitle();
      // Leaves an empty header and table until SetContent supplies data.
      ClearContent();
      InitBrwsTableColumnsHints();
      return true;
    }

    public override void ClearContent()
    {
      RzzpdJoHead.ClearContent();
      TableView.BeginUpdate();
      TableView.TableModel.Rows.Clear();
      TableView.EndUpdate();
    }

    public override void SetContent(IReportParameters param)
    {
      // Any other parameter type throws InvalidCastException here, and a null param throws on the
      // next line.
      mParams = (RzzpdJoParamsObj)param;
      // Only the header shows local time; mParams keeps the original values, which GetParameters
      // passes on unchanged.
      this.RzzpdJoHead.DateFrom = mParams.DateStart.ToLocalTime();
      this.RzzpdJoHead.DateTo = mParams.DateStop.ToLocalTime();
      this.RzzpdJoHead.MainName = mParams.SelParams;

      TableView.BeginUpdate();
      TableView.AddRows(mReportData.ResultTable);
      TableView.EndUpdate();
      SetReportTitle();
    }

    public override IReportParameters GetParameters(string symbol, object index)
    {
      // Checked before the symbol, so a non-list index throws ArgumentException for every symbol,
      // including those the base class would handle.
      if (!(index is IList))
      {
        throw new ArgumentException("Parameter \"index\" is not a IList type.");
      }

      if (symbol == "RZZPD_PO")
      {
        // Unboxing to int needs the first element to be a boxed int; anything else throws
        // InvalidCastException.
        int selIndex = (int)((IList)index)[0];
        var moCache = Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
        // The new parameters keep this report's period, select all cars with an empty tag list,
        // and are limited to the vehicles the cache returns for the selected index.
        return new RzzpdPoParamsObj()
        {
          // Свойства параметров расчета из родительского элемента
          DateStart = mParams.DateStart,
          DateStop = mParams.DateStop,
          // Свойства параметров отфильтрованные по выбранной строке
          VehicleIds = moCache.GetVehiclesFromOrganizationUnit(selIndex).Select(x => x.Index),
          AllCars = true,
          TagsList = new System.Collections.Generic.List<int>()
        };
      }

      return base.GetParameters(symbol, index);
    }

    private void SetReportTitle()
    {
      // Before SetContent mParams is null, so the title is the label followed by a trailing space.
      ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RZZPD_JO_Label"], (mParams != null ? mParams.SelParams : ""));
    }
    #endregion

    #endregion
  }
}
