/*
 * Fills the header fields of a report view from three sources: the user's header configuration
 * (logo and three firm lines), the report's data set (generation time, period and symbol) and
 * localized label texts. Both constructors run FillMembers; the three-argument one also sets the
 * landscape flag. After construction, SetHiddenColumns can reload the hidden-column list from the
 * column settings saved for the form that matches the report symbol, and SetColumnsNames can swap
 * in a new list of column names.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Torlafen.CommonComp;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
  public class RepViewHeader : MSRepViewHeader
  {
    // konstruktor dla orientacji poziomej
    public RepViewHeader          (ReportElements repData, string repParam1
                                  , bool landscape)
    {
      FillMembers (repData, repParam1);
      // Set after FillMembers; the two-argument constructor leaves mLandscape at the base class's
      // value.
      mLandscape = landscape;
    }

    public RepViewHeader          (ReportElements repData, string repParam1)
    {
      FillMembers (repData, repParam1);
    }

    public void FillMembers       (ReportElements repData, string repParam1)
    {
      ReportHeaderConfig headerCfg = AGS.Glob.User.GetUserHdrConfig ();
      if (null != headerCfg)
      {
        this.mImageLogo = headerCfg.Logo;
        // A missing logo becomes an empty 20x20 bitmap, so mImageLogo is never null after this
        // method.
        if (this.ImageLogo == null)
          this.mImageLogo = new Bitmap (20, 20);
        // With a configuration present, an empty firm line becomes a single space; without one,
        // all three lines become empty strings.
        this.mFirmLine1 = headerCfg.FormatedLine1.Length > 0 ? headerCfg.FormatedLine1 : " ";
        this.mFirmLine2 = headerCfg.FormatedLine2.Length > 0 ? headerCfg.FormatedLine2 : " ";
        this.mFirmLine3 = headerCfg.FormatedLine3.Length > 0 ? headerCfg.FormatedLine3 : " ";
      }
      else
      {
        this.mImageLogo = new Bitmap (20, 20);
        this.mFirmLine1 = "";
        this.mFirmLine2 = "";
        this.mFirmLine3 = "";
      }

      // wyliczenie czasu zestawienia
      // jeśli nie ustalono ręcznie czasu generacji (widoki), wyliczamy sobie sami
      this.mRepGenDateTime       = repData.DataSet.GenerationDate;
      // DateTime.MinValue means the data set carries no generation time, so the current local time
      // is used instead.
      if (this.mRepGenDateTime.Equals (DateTime.MinValue))
        this.mRepGenDateTime     = DateTime.Now;
      this.mRepGenDateTimeLabel  = LangTools.LC.Localizer ["StdReports.RepGenDateTimeLabel"];
      string LastName            = AGS.Glob.User.Name + " " + AGS.Glob.User.LastName;
      // With an empty first and last name the joined string is just " " (length 1), so the login
      // is used instead.
      if (LastName.Length < 2)
        LastName                 = AGS.Glob.User.Login;
      this.mRepGenUser           = LastName;
      this.mRepGenUserLabel      = LangTools.LC.Localizer ["StdReports.RepGenUser"];
      this.mGaltavanAplVer        = Application.ProductVersion;

      this.mRepStart    = repData.DataSet.Parameters.DateStart.ToLocalTime ();
      this.mRepStop     = repData.DataSet.Parameters.DateStop.ToLocalTime ();
      this.mRepPeriodLabel       = LangTools.LC.Localizer ["StdReports.RepPeriodLabel"] + ": ";

      // The table view's title wins. The chart view's title is used only when there is no table
      // view, and with neither the title is left unchanged.
      if (null != repData.TableView)
        this.mRepTitle             = repData.TableView.ReportTitle;
      else if (null != repData.ChartView)
        mRepTitle                  = repData.ChartView.ReportTitle;

      this.mRepParamsLine1       = repParam1;
      this.mRepParamsLine2       = "";
      this.mRepSymbol            = repData.DataSet.Symbol;
      this.mRepSymbolLabel       = LangTools.LC.Localizer ["StdReports.RepSymbolLabel"] + ": ";
      this.mRepSumLabel          = LangTools.LC.Localizer ["StdReports.RepSumLabel"];

      if (null != repData.TableView)
      {
        // Hidden columns and column names are filled by ref into the inherited lists, and only
        // when a table view exists.
        repData.TableView.GetHiddenColumns (ref mHiddenColumns);
        repData.TableView.GetColumnNames (ref mColumnsNames);
      }

    }

    public void SetHiddenColumns ()
    {
      //szukamy formy po nazwie
      Plugins.FormInfo form = AGS.GetFormByName (mRepSymbol);
      // If no form matches the symbol, the method returns and the current hidden-column list is
      // left unchanged.
      if(form == null)
        return;

      List<int> hiddenColumnsList = AGS.TableColSettings.GetHiddenColumns (form.IdForm);
      // Once a form is found the list is cleared first, so null saved settings leave it empty
      // rather than stale.
      mHiddenColumns.Clear();
      if (hiddenColumnsList == null)
        return;

      if (hiddenColumnsList.Count > 0)
        mHiddenColumns.AddRange (hiddenColumnsList);
    }

    public void SetColumnsNames (List<string> colNames)
    {
      // Stores the caller's list object itself, so later changes the caller makes to that list
      // also show up here.
      mColumnsNames = colNames;
    }
  }
}
