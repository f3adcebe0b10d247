/*
 * Parameter panel for this report. The user picks an organisational unit in a combo tree, and the
 * date range comes from the base class's DtRange. Reading Parameters runs CheckData, which copies
 * the UTC dates and the unit id and name into the single held RfOcAcPoParamsObj. If no unit is
 * chosen, it shows a warning and yields null. Setting Parameters stores the object and pushes its
 * unit back into the tree. InitContent must run first so that the tree is loaded and the default
 * dates are set.
 */
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.CommonComp;
using Torlafen.ResData;
using Torlafen.LangTools;
using DevComponents.AdvTree;

namespace Torlafen.Reports
{
  /// <summary>
  /// Panel parametrów wejściowych do raportu.
  /// </summary>
  public class RfOcAcPoParams : ReportParams, ILocalizable, Torlafen.Plugins.IFormInitialize
  {
    #region Prywatne pola składowe

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The selected unit is the report's only required input; its id starts at -1.
    /// </summary>
    private CommonComp.ComboTreeUnits CBTreeUnits;
		private Torlafen.Kernel.BevelLine BevelLUnit;

    /// <summary>
    /// Tags control container
    /// </summary>
    private Torlafen.Kernel.AreaTags mAreaTags;

    /// <summary>
    /// Parametry według których budowny jest wydruk
    /// </summary>
    private RfOcAcPoParamsObj mReportParams = new RfOcAcPoParamsObj();

    #endregion Prywatne pola składowe

    #region Konstruktory

    /// <summary>
    /// Konstruktor domyślny z pustymi parametrami
    /// </summary>
    public RfOcAcPoParams()
    {
      InitializeComponent();
      Localize();
    }

    #endregion Konstruktory

    #region CBTreeUnits_SelectionChanged
    private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
    {
      int serId = CBTreeUnits.SelectedUnitId;
    }
    #endregion CBTreeUnits_SelectionChanged

    #region Metody publiczne

    /// <summary>
    /// Metoda tłumaczy nazwy prezentowane na kontrolce
    /// </summary>
    public void Localize()
    {
      if (LC.Localizer != null)
      {
				BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
      }
    }

    /// <summary>
    /// Inicjalizuje kontrolki okna 
    /// </summary>
    public override bool InitContent()
    {
      // Loads the tree before defaults are applied, so that a later SelectedUnitId assignment has
      // nodes to match.
      CBTreeUnits.RefreshTree();
			// Same symbol that RfOcAcPoForm passes to its base class and to SetDefaultDates in
			// OnNewReport.
			SetDefaultDates("RFOCAC_PO");
			mAreaTags = new Torlafen.Kernel.AreaTags();
      return true;
    }
    #endregion Metody publiczne

    #region Funkcje pomocnicze

    /// <summary>
    /// Sprawdza poprawność danych i w razie potrzeby wypełnia mReportParams
    /// </summary>
    /// <returns>
    /// Prawda jeśli parametry poprawne i uzupełnione w mReportParams;
    /// Fałsz w przypadku niepoprawnych parametrów
    /// </returns>
    private bool CheckData()
    {
      // Covers the case where the Parameters setter was given null, which leaves mReportParams
      // null.
      if (mReportParams == null)
        mReportParams = new RfOcAcPoParamsObj();

      mReportParams.DateStart = DtRange.StartUTC;
      mReportParams.DateStop = DtRange.StopUTC;
			// SelectedUnitId equal to SqlStmt.NullInt means nothing is selected; this is checked
			// below.
			mReportParams.UnitId = CBTreeUnits.SelectedUnitId;
      mReportParams.OrgUnitName = CBTreeUnits.SelectedUnitName;
      
      // Sprawdzenie poprawności danych
			if(mReportParams.UnitId == SqlStmt.NullInt)
			{
				// Shows the warning and returns false, so the Parameters getter returns null
				// instead of a report object.
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"],
					  LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

      // Nie wykorzystuje obszarów
      mReportParams.Areas.Clear(); 

      return true; 
    }

    /// <summary>
    /// Prezentuje w okienkach dialogowych zawartość parametrów raportu
    /// </summary>
    /// <param name="par">Eksponowane parametry raportu</param>
    public override void SetContent(IReportParameters par)
    {
      if (par == null)
        return;

      base.SetContent(par);

			// The cast throws if par is not an RfOcAcPoParamsObj; the date range is handled by
			// base.SetContent.
			CBTreeUnits.SelectedUnitId = ((RfOcAcPoParamsObj)par).UnitId;
    }
    #endregion Funkcje pomocnicze

    #region Publiczne właściwości

    /// <summary>
    /// Zwraca lub ustawia parametry raportu
    /// </summary>
    [ System.ComponentModel.Browsable(false) ]
    public override IReportParameters Parameters
    {
      // Returns the same instance on every read. RfOcAcPoDataSet.Parameters stores its own copy
      // through the copy constructor, so later edits here do not reach a report that is already
      // running.
      get
      {
        // Nie w trybie edycji!
        if (!DesignMode)
        {
          // In the designer, null is returned so that CheckData, with its message box and tree
          // access, never runs.
          if (CheckData())
            return mReportParams;
          else
            return null;
        }
        else
          return null;
      }
      set
      {
        // A null value is stored as is; SetContent then returns early, and CheckData recreates the
        // object on the next read.
        mReportParams = (RfOcAcPoParamsObj)value;
        SetContent(value);
      }
    }

    #endregion Publiczne właściwości

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose

    #region InitializeComponent

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(components);
      BevelLUnit = new Torlafen.Kernel.BevelLine();
      this.BackPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // BackPanel
      // 
      this.BackPanel.Controls.Add(this.CBTreeUnits);
      this.BackPanel.Controls.Add(this.BevelLUnit);
      this.BackPanel.Size = new System.Drawing.Size(345, 535);
      this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBorder;
      this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.BackPanel.Style.GradientAngle = 90;
      // 
      // DtRangeCanv
      // 
      this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
      // 
      // CBTreeUnits
      // 
      this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
      this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
      this.CBTreeUnits.ButtonDropDown.Visible = true;
      this.CBTreeUnits.ImageIndex = 0;
      this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
      this.CBTreeUnits.Location = new System.Drawing.Point(3, 24);
      this.CBTreeUnits.Name = "CBTreeUnits";
      this.CBTreeUnits.SelectedUnitId = -1;
      this.CBTreeUnits.Size = new System.Drawing.Size(339, 23);
      this.CBTreeUnits.TabIndex = 49;
      this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
      // 
      // BevelLUnit
      // 
      this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelLUnit.Angle = 90;
      this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
      this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
      this.BevelLUnit.Name = "BevelLUnit";
      this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
      this.BevelLUnit.TabIndex = 48;
      this.BevelLUnit.Text = "Jedn. org.";
      // 
      // RfOcAcPoParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(345, 643);
      this.Name = "RfOcAcPoParams";
      this.Text = "RokOoParams";
      this.BackPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  } // class RfOcAcPoParams
}
