/*
 * Route planning settings page that copies values between AGS.Config and its controls. SetContent
 * fills the controls from stored values, falling back to defaults when a key is absent, and
 * GetContent writes them back and always returns true. The chosen company area lives in mIdArea
 * rather than in a control, so BtnChoseFirm_Click and SetContent update it and GetContent saves
 * it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;

using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.LangTools;
using Torlafen.Maps;
using Torlafen.MapInterface;
using Torlafen.CommonComp;



namespace Torlafen.RoutePlanning {
  public partial class RoutePlannerCfgCanv : UserControl, IConfigCanvas, ILocalizable
  {
    /// <summary>
    /// Id of the area chosen as the company location; -1 means no area, and the text box is then
    /// cleared.
    /// </summary>
    private int mIdArea = -1;

    public RoutePlannerCfgCanv()
      : base() {
      InitializeComponent();
      // Localize must run after InitializeComponent because it replaces the designer placeholder
      // texts, and the combos are filled here so SetContent can select an item.
      Localize();
      ComboCalcTypes.RefreshCombo();
      ComboCarType.RefreshCombo();
      ComboPeriod.RefreshCombo(false);
    }

    public void Localize() {
      // With no localizer, the designer's placeholder texts stay visible.
      if (LC.Localizer != null) {
        BevelRoute.Text = LC.Localizer["RoutePlan.BevelRoute"];
        LabelRouteTime.Text = LC.Localizer["RoutePlan.LabelAvgRouteTime"];
        LabelH.Text = LC.Localizer["RoutePlan.LabelH"];
        LabelBreakTime.Text = LC.Localizer["RoutePlan.LabelBreakTime1"];
        LabelM.Text = LC.Localizer["RoutePlan.LabelM"];
        CheckOrder.Text = LC.Localizer["RoutePlan.CheckOrder1"];
        BevelOther.Text = LC.Localizer["RoutePlan.BevelOther"];
        LabelFirmLocalization.Text = LC.Localizer["RoutePlan.LabelFirmLocalization"];
        LabelFiltr1.Text = LC.Localizer["RoutePlan.LabelFiltr1"];
        LabelOptType.Text = LC.Localizer["RoutePlan.LabelOptType"];
        LabelCarType.Text = LC.Localizer["RoutePlan.LabelCarType"];
        LShowRoutesDays.Text= LC.Localizer["RoutePlan.ShowRoutesDays"];
      }
    }

    public void InitContent() {
      // Re-enables the area button, which SetContent disables when there is no SQL connection.
      BtnChoseFirm.Enabled=true;
    }

    public string MenuItemName {
      get {
        return(LC.Localizer["RoutePlan.RoutePlannerCfgName"]);
      }
    }

    string IConfigCanvas.Name {
      get {
        return(this.Name);
      }
      set {
        this.Name = value;
      }
    }

    public void SetContent() {
      InputRouteTime.Value = AGS.Config.GetValue("/Main/RoutePlan/RouteTime",15);
      InputBreakTime.Value = AGS.Config.GetValue("/Main/RoutePlan/BreakTime",15);
      CheckOrder.Checked = AGS.Config.GetValue("/Main/RoutePlan/CheckOrder",false);
      mIdArea=AGS.Config.GetValue("/Main/RoutePlan/OwnerArea",-1);
      if (mIdArea == -1) {
        TBFirmLocalization.Text = "";
      } else {
        // MapTools.GetArea is only called when a connection exists; otherwise the raw id is shown
        // and choosing a new area is blocked.
        if (AGS.SqlConn == null) {
          TBFirmLocalization.Text = mIdArea.ToString();
          BtnChoseFirm.Enabled=false;
        } else {
          TBFirmLocalization.Text = MapTools.GetArea(mIdArea);
        }
      }
      // Stored integers are cast directly to the combo enums; the period defaults to 1 when the
      // key is missing.
      int cs = AGS.Config.GetValue("/Main/RoutePlan/DocsVisiblePeriod", 1);
      ComboPeriod.SelectedPeriod = (EPeriod)cs;
      int a = AGS.Config.GetValue("/Main/RoutePlan/RouteCalculateType", (int)RouteCalculateTypes.Quickest);
      ComboCalcTypes.SelectedType = (RouteCalculateTypes)a;
      int b = AGS.Config.GetValue("/Main/RoutePlan/RouteCarType", (int)VehicleTypes.PassengerCar);
      ComboCarType.SelectedType = (VehicleTypes)b;
      TBShowRoutesDays.Text = AGS.Config.GetValue("/Main/RoutePlan/ShowRoutesDays", 2).ToString();
    }

    public bool GetContent() {
      AGS.Config.PutValue("/Main/RoutePlan/RouteTime", (int)InputRouteTime.Value);
      AGS.Config.PutValue("/Main/RoutePlan/BreakTime", (int)InputBreakTime.Value);
      AGS.Config.PutValue("/Main/RoutePlan/CheckOrder", CheckOrder.Checked);
      AGS.Config.PutValue("/Main/RoutePlan/OwnerArea", mIdArea);
      AGS.Config.PutValue("/Main/RoutePlan/DocsVisiblePeriod",(int)ComboPeriod.SelectedPeriod);
      AGS.Config.PutValue("/Main/RoutePlan/RouteCalculateType", (int)ComboCalcTypes.SelectedType);
      AGS.Config.PutValue("/Main/RoutePlan/RouteCarType", (int)ComboCarType.SelectedType);

      int showRoutesDays = 2;
      // Falls back to 2 for unparsable or negative text, so "abc" and "-3" both store 2, while "0"
      // is stored as 0.
      if (!Int32.TryParse(TBShowRoutesDays.Text, out showRoutesDays) || showRoutesDays < 0) {
        showRoutesDays = 2;
      }
      AGS.Config.PutValue("/Main/RoutePlan/ShowRoutesDays", showRoutesDays);
      return(true);
    }

    public bool GetContent(ref object cnt) {
      // Only the parameterless SetContent and GetContent pair is supported; both object overloads
      // throw.
      throw new NotSupportedException();
    }

    public void SetContent(object cnt) {
      throw new NotSupportedException();
    }

    private void BtnChoseFirm_Click(object sender, EventArgs e) {
      int oldId=mIdArea;
      FChoiceArea fc = new FChoiceArea(false);
      if (fc.ShowDialog() == DialogResult.OK) {
        // A dialog that returns OK with no area gives -1, which clears the location.
        mIdArea = fc.Area!=null ? (int)fc.Area.IdArea : -1;
        // The text changes only when the id changes, so choosing the same area again keeps the
        // text that SetContent built.
        if (mIdArea != oldId) {
          if (mIdArea == -1) {
            TBFirmLocalization.Text = "";
          } else {
            // For example, area 42 named "Depot" with info "North" displays "Depot; North; ID:42".
            TBFirmLocalization.Text = string.Format("{0}; {1}; ID:{2}", fc.Area.Name.Trim(), fc.Area.Info.Trim(), (int)fc.Area.IdArea);
          }
        } 
      } 
      fc = null;
      GC.Collect();
    }

  } 

}
