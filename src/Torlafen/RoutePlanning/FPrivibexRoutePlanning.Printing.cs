/*
 * Turns the route's current points into a printable table and prepares the route planning form's
 * look and export menu. FillPrintTable walks mCurrentPoints and writes one row per point into the
 * shared mDataTable. Each row joins the area's address parts, its documents' numbers and box
 * counts, contractor contact values and annotation fields. A point with no documents gets an order
 * type and box count instead. The form setup code sets colors, toolbar and menu images, the tree
 * image list, the send-state combo and the document grid columns. The context menu handlers switch
 * the selected route between closed and allowed for export.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Text;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;

using Torlafen.BaseForms;
using Torlafen.RoutePlanning.Privibex;
using Torlafen.Utils;
using ResData = Torlafen.ResData.Properties;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using DevComponents.Editors;
using XPTable.Models;

namespace Torlafen.RoutePlanning
{
// #####################################################################
    public partial class FPrivibexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
    /// <summary>
    /// Reuses the form's mDataTable rather than making a new one, so the caller gets the same
    /// instance back each time, refilled with one row per point in mCurrentPoints.
    /// </summary>
    private DataTable FillPrintTable(BasePlanRoute route)
    {
      // Clearing first keeps rows from an earlier print from piling up under the new ones.
      mDataTable.Rows.Clear();

      foreach(BaseRoutePlanPoint pt in mCurrentPoints)
        {
          DataRow row = mDataTable.NewRow();

          StringBuilder docsbld = new StringBuilder();
          StringBuilder cntbld = new StringBuilder();
          StringBuilder typebld = new StringBuilder();
          StringBuilder patronSetBld = new StringBuilder();

          // Empty entries are dropped, so a blank field moves later parts forward: an Info of
          // "a;;b" gives two parts, "a" and "b", not three.
          string[] au_arr = pt.Area.Info.Split(new char[] { ';' },
                                               StringSplitOptions.RemoveEmptyEntries);
          // The location starts with the area name on its own line, then up to seven Info parts.
          // Parts 0 to 2 are joined with ", ", part 3 follows a space, part 4 a slash, and parts 5
          // and 6 a space each. For example "p0;p1;p2;p3;p4" gives "Name\np0, p1, p2 p3/p4".
          string loc = String.Format("{0}\n", pt.Area.Name);
          if(au_arr.Length > 0)
          {
            loc += au_arr[0];
          }
          if(au_arr.Length > 1)
          {
            loc += ", " + au_arr[1];
          }
          if(au_arr.Length > 2)
          {
            loc += ", " + au_arr[2];
          }
          if(au_arr.Length > 3)
          {
            loc += " " + au_arr[3];
          }
          if(au_arr.Length > 4)
          {
            loc += "/" + au_arr[4];
          }
          if(au_arr.Length > 5)
          {
            loc += " " + au_arr[5];
          }
          if(au_arr.Length > 6)
          {
            // Parts after the seventh are not printed.
            loc += " " + au_arr[6];
          }

          //uzupelnij "wspólne" dane dla wszystkich dokumentów w danej lokalizacji
          if (pt.DocsList.Count > 0)
          {
              // Each document adds one line to the numbers text and one to the counts text, so the
              // two cells line up line by line. A null BoxesCnt prints as 0.
              foreach( BaseDelivDoc doc in pt.DocsList )
              {
                docsbld.AppendFormat("{0}\n", doc.Number);
                cntbld.AppendFormat("{0}\n", (!doc.BoxesCnt.IsNull ? doc.BoxesCnt.Value : 0) );
                // When the contractor Info is empty, the helper is given an empty document instead
                // of loading one, so the GetValue call further down falls back to its "" default.
                XMLDocSupport xmlDoc = new XMLDocSupport("Info");
                if(!String.IsNullOrEmpty(doc.Contractor.Info))
                {
                  string xmlstr = doc.Contractor.Info;
                  //odpowiednia transformacja stringa XML
                  if(xmlstr.IndexOf("&") >= 0)
                  {
                    // A bare ampersand is not valid XML, so LoadXML could not read the string
                    // without this replacement.
                    xmlstr = xmlstr.Replace("&", "&amp;");
                  }
                  xmlDoc.LoadXML(xmlstr);
                }
                else
                {
                  xmlDoc.InitDocument();
                }
                if(!String.IsNullOrEmpty(doc.Contractor.Phone))
                {
                  // Checking for the phone as a substring of loc means several documents from the
                  // same contractor add it only once. The same goes for the Nip below.
                  if( loc.IndexOf( doc.Contractor.Phone ) == -1 ) {
                    loc += "\n" + doc.Contractor.Phone;
                  }
                }
                if(!String.IsNullOrEmpty(doc.Contractor.Nip))
                {
                  if( loc.IndexOf( doc.Contractor.Nip ) == -1 ) {
                    loc += "\n" + doc.Contractor.Nip;
                  }
                }
                string nodeStr = xmlDoc.GetValue("/Patron", "");
                if( !String.IsNullOrEmpty(nodeStr) ) {
                  // Patron values are collected one per line and skipped when the text already
                  // contains them, again by substring.
                  if( patronSetBld.ToString().IndexOf(nodeStr) == -1 ) {
                    patronSetBld.AppendFormat("{0}\n", nodeStr);
                  }
                }

                //adnotacje procedura
                if (!String.IsNullOrEmpty(doc.Annotation))
                {
                    // Each document with an annotation overwrites the three annotation columns, so
                    // the row keeps the values of the last such document in DocsList.
                    XMLDocSupport xmlDocAnnot = new XMLDocSupport("annotation");
                    if (!String.IsNullOrEmpty(doc.Annotation))
                    {
                        xmlDocAnnot.LoadXML(doc.Annotation);
                    }
                    else
                    {
                        xmlDocAnnot.InitDocument();
                    }
                    string strAnnot = xmlDocAnnot.GetValue("/addressAnnotation", "");
                    row["AddressAnnotation"] = strAnnot;
                    // ReceptDate gets the receipt date and its info joined by ReceptDateAndInfo.
                    strAnnot = ReceptDateAndInfo(xmlDocAnnot);
                    row["ReceptDate"] = strAnnot;
                    strAnnot = xmlDocAnnot.GetValue("/orderAnnotation", "");
                    row["OrderAnnotation"] = strAnnot;
                }
              }
            }
            else if (pt.Area.IdOrderType != 0)
            {
              // A point without documents but with an order type is labelled "Inne" unless the
              // type is known and not Nieustalony, in which case its short name from FuelTypesDict
              // is used.
              string ot = "Inne";
              FuelTypes type = (FuelTypes)pt.Area.IdOrderType;
              if (type != FuelTypes.Nieustalony && FuelTypesDict.Dict.ContainsKey(type) )
              {
                  ot = FuelTypesDict.DictShort[(FuelTypes)pt.Area.IdOrderType];
              }
              // With no documents, the box count comes from the area itself.
              cntbld.AppendFormat("{0}\n",
                                   pt.Area.BoxesCount);
              typebld.AppendFormat("{0}\n",
                                    ot);
              // A fixed header line is put in front of the address of such a point.
              loc = "Punkt poboru\n" + loc;
            }

            row["Localization"] = loc;
            row["DocsList"] = docsbld.ToString();
            row["Count"] = cntbld.ToString();
            // ArriveTime is set only when a summary time exists, so rows without one keep the
            // column's empty default. Stored times are turned to local time for printing.
            if ( pt.SumaryTime != null)
            {
              row["ArriveTime"] = pt.SumaryTime.Value.ToLocalTime();
            }
            if (!pt.SegmentLen.IsNull)
            {
              // The segment length is divided by 1000 as a float, e.g. 12500 becomes 12.5.
              row["Distance"] = pt.SegmentLen.Value / 1000f;
            }
            if (!pt.SegmentTime.IsNull)
            {
              row["SegmentTime"] = pt.SegmentTime.Value;
            }
            mDataTable.Rows.Add(row);
        }
        return mDataTable;
    } //FillPrintTable

        /// <summary>
        /// Joins the receipt date and its info from the annotation XML. The "; " separator is added
        /// only when the info is not empty. So date "D" with no info gives "D", and no date with
        /// info "I" gives "; I".
        /// </summary>
        private string ReceptDateAndInfo(XMLDocSupport ds)
        {
            string dt = ds.GetValue("/receptDate", "");
            string dtInfo = ds.GetValue("/receptDateInfo", "");

            string separator = dtInfo.Length > 0 ? "; " : "";
            return String.Format("{0}{1}{2}", dt, separator, dtInfo);
        }
        #region InitForm

        /// <summary>
        /// Gives the list and the text boxes the shared background colors. It also creates
        /// mRightAlign, a style with Far text alignment.
        /// </summary>
        private void ChangeColors()
    {
        PlanRouteList.BackColor = Const.ListBgColor;
        TBoxName.BackColor = Const.TextBoxBgColor;
        TBoxMO.BackColor = Const.TextBoxBgColor;
        TBoxFrom.BackColor = Const.TextBoxBgColor;
        TBoxTo.BackColor = Const.TextBoxBgColor;
        TBoxBreaks.BackColor = Const.TextBoxBgColor;
        TBoxOrder.BackColor = Const.TextBoxBgColor;

        //font do wyciagu
        mRightAlign = new ElementStyle();
        mRightAlign.TextAlignment = eStyleTextAlignment.Far;
    }

    private void LoadImages()
    {

        BItemAdd.Image = ResData.Properties.Resources.Add16;
        BItemAddFast.Image = ResData.Properties.Resources.Add16;
        BItemAddWiz.Image = ResData.Properties.Resources.Add16;
        BItemMod.Image = ResData.Properties.Resources.Edit16;
        BItemDel.Image = ResData.Properties.Resources.Delete16;
        BItemHelp.Image = ResData.Properties.Resources.Info16;
        BItemGoTo.Image = ResData.Properties.Resources.Go16;
        BItemGoToAreas.Image = ResData.Properties.Resources.AreaExist16;
        BItemGoToCar.Image = ResData.Properties.Resources.Car;
        BItemCfg.Image = ResData.Properties.Resources.Config16;
        BItemImport.Image = ResData.Properties.Resources.Import16;// import zamowien z Compare

        BItemOneUp.Image = ResData.Properties.Resources.UpChange16;
        BItemOneDown.Image = ResData.Properties.Resources.DownChange16;
        BItemAnchor.Image = ResData.Properties.Resources.Anchor16;
        BItemOptimalize.Image = ResData.Properties.Resources.OptimizeRoad16; // optymalizacje
        BItemTrace.Image = ResData.Properties.Resources.OptimizeRoadByOrder16;
        BItemMap.Image = ResData.Properties.Resources.GoToMap16;
        BItemPrev.Image = ResData.Properties.Resources.Preview16;
        BItemPrint.Image = ResData.Properties.Resources.Printer16;
        BItemXLS.Image = ResData.Properties.Resources.ExcelExport16;
        BItemPDF.Image = ResData.Properties.Resources.Exportpdf16;
        BItemCancel.Image = ResData.Properties.Resources.Delete16;
        BItemSave.Image = ResData.Properties.Resources.SaveTemplate16;

        BtnUp.Image = ResData.Properties.Resources.UpOne16;
        BtnDown.Image = ResData.Properties.Resources.DownOne16;
        BtnRefresh.Image = ResData.Properties.Resources.Refresh16;

        //menu kontekstowe
        MILocalizeDocOnMap.Image = ResData.Properties.Resources.GoToMap16;
        MIChangeState.Image = ResData.Properties.Resources.DevExch16;
        MIDocDetails.Image = ResData.Properties.Resources.Empty16;
        MISetArea.Image = ResData.Properties.Resources.AreaExist16;
        MIGoToDocArea.Image = ResData.Properties.Resources.Go16;
        MILocalizeAreaOnMap.Image = ResData.Properties.Resources.GoToMap16;
        MIGoToAreaFromTree.Image = ResData.Properties.Resources.Go16;
        MIAnchor.Image = ResData.Properties.Resources.Anchor16;

        //menu dodawania
        BItemAddBase.Image = ResData.Properties.Resources.Home16;
        BItemAddArea.Image = ResData.Properties.Resources.AreaExist16;
        BItemAddExists.Image = ResData.Properties.Resources.AreaExist16;
        BItemAddNew.Image = ResData.Properties.Resources.AreaExist16;

        MItemAllowToExport.Image = ResData.Properties.Resources.MapRouteYellow16;
        MItemDisallowToExport.Image = ResData.Properties.Resources.MapRoute16;
        MIStopTime.Image = ResData.Properties.Resources.Time16;


        // The position of each image in this list is the image index the route points tree refers
        // to, so adding or reordering images changes which icon a node shows.
        mAreaImgList = new ImageList();
        mAreaImgList.ColorDepth = ColorDepth.Depth32Bit;
        mAreaImgList.ImageSize = new Size(16, 16);
        mAreaImgList.TransparentColor = Color.Transparent;
        mAreaImgList.Images.Add(ResData.Properties.Resources.AreaExist16);
        mAreaImgList.Images.Add(ResData.Properties.Resources.AreaNotExist16);
        mAreaImgList.Images.Add(ResData.Properties.Resources.Empty16);
        mAreaImgList.Images.Add(ResData.Properties.Resources.AreaAnchor16);
        mAreaImgList.Images.Add(ResData.Properties.Resources.FuelBlue16);
        mAreaImgList.Images.Add(ResData.Properties.Resources.FuelAnchor16);
        TreeRoutePoints.ImageList = mAreaImgList;
    }

    private void FillComboDocSendState()
    {
      // Adds one combo item per send state in DDSendStates.Dict, in the dictionary's enumeration
      // order, except Skasowane.
      foreach (DeliveryDocSendStates state in DDSendStates.Dict.Keys)
      {
          //nie pokazujemy 'anulowany'
          if (state == DeliveryDocSendStates.Skasowane) continue;

          DDSendStatesItem item = new DDSendStatesItem(state,
                                                       DDSendStates.Dict[state]);
        ComboDocSendState.Items.Add(item);
      }
    }

    private void AddColumns()
    {
        // Two headers come from the localizer, so no columns are added while it is missing.
        if (LC.Localizer == null)
            return;

        AddColumn(new TextColumn("Nr zlecenia", 80), ColumnAlignment.Left);
        AddColumn(new TextColumn("Telefon", 100), ColumnAlignment.Left);
        AddColumn(new TextColumn("Kod", 60), ColumnAlignment.Left);
        AddColumn(new TextColumn(LC.Localizer["Common.City"], 100), ColumnAlignment.Left);
        AddColumn(new TextColumn("Dzielnica", 100), ColumnAlignment.Left);
        AddColumn(new TextColumn(LC.Localizer["Common.Street"], 140), ColumnAlignment.Left);
        AddColumn(new TextColumn("Uwagi adresu", 140), ColumnAlignment.Left);
        AddColumn(new TextColumn("Data", 100), ColumnAlignment.Left);
        AddColumn(new TextColumn("Data odbioru", 100), ColumnAlignment.Left);
        AddColumn(new TextColumn("Uwagi zlecenia", 140), ColumnAlignment.Left);
    }//AddColumns

    private void AddColumn(
        XPTable.Models.Column col,
        XPTable.Models.ColumnAlignment al)
    {
        col.Alignment = al;
        col.Sortable = true;
        // Saved settings are looked up by form id and the column's zero-based position, which is
        // the count before it is added. So the order of the AddColumn calls must stay the same for
        // the saved widths and visibility to land on the right columns. Without a saved setting,
        // the width given to the constructor is kept.
        ColumnSetting setting =
            TableColSettings.GetColumnSettings(Info.IdForm,
                                               DocColumns.Columns.Count);
        if (setting != null)
        {
            col.Width = setting.Width;
            col.Visible = setting.Visible;
        }

        DocColumns.Columns.Add(col);
    }//AddColumn

    private void AddColumn(
        XPTable.Models.Column col,
        XPTable.Models.ColumnAlignment al,
        string format)
    {
        // Sets the display format, then does the shared alignment, sorting and saved-settings work
        // of the two-argument overload.
        col.Format = format;
        AddColumn(col, al);
    }//AddColumn

    #endregion

    private void buttonItem1_Click(object sender, EventArgs e)
    {
      // The order list is refreshed only when the import dialog closes with OK.
      FImportOrders fio = new FImportOrders();
      if (fio.ShowDialog() == DialogResult.OK)
      {
          RefreshOrder();
      }
    }

    private void ContextMenuStripExport_Opening(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            // The export menu opens only for a single selected row whose Tag is a BasePlanRoute.
            // Otherwise opening is cancelled.
            if (PlanRouteList.SelectedItems.Length != 1)
            {
                e.Cancel = true;
                return;
            }

            BasePlanRoute route = PlanRouteList.SelectedItems[0].Tag
                                    as BasePlanRoute;

            if (route == null)
            {
                e.Cancel = true;
                return;
            }
            // A null export state, or Allowed or Exported, counts as open, and Closed as not open.
            // Any other value keeps the default of open.
            bool setOpenState = true;
            if (route.ExportState.IsNull)
                setOpenState = true;
            else
            {
                switch ((RoutePlannerExportState)route.ExportState.Value)
                {
                    case RoutePlannerExportState.Allowed:
                        setOpenState = true;
                        break;
                    case RoutePlannerExportState.Exported:
                        setOpenState = true;
                        break;
                    case RoutePlannerExportState.Closed:
                        setOpenState = false;
                        break;
                }
            }
            // Exactly one of the two menu items is enabled: allow for a closed route, disallow for
            // an open one.
            MItemAllowToExport.Enabled = !setOpenState;
            MItemDisallowToExport.Enabled = setOpenState;

        }

        private void OnMITemAllowToExportClick(object sender, EventArgs e)
        {
            if (PlanRouteList.SelectedItems.Length != 1)
                return;

            BasePlanRoute route = PlanRouteList.SelectedItems[0].Tag
                                    as BasePlanRoute;
            if (route == null)
                return;
            // Allowing export is only accepted from Closed. A null or any other state shows the
            // already-exported message instead.
            if (route.ExportState.IsNull
                || route.ExportState.Value != (short)RoutePlannerExportState.Closed)
            {
                TorlafenMessageBox.Show(
                    LC.Localizer["RoutePlan.RouteAllreadyExported"],
                    LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            // The list row and menu items are updated only when ChangeExportState reports success.
            if (route.ChangeExportState(RoutePlannerExportState.Allowed))
            {

                PlanRouteList.RefreshItem(PlanRouteList.SelectedItems[0]);
                MItemAllowToExport.Enabled = false;
                MItemDisallowToExport.Enabled = true;
            }
        }

        private void OnMITemDissallowToExportClick(object sender, EventArgs e)
        {
            if (PlanRouteList.SelectedItems.Length != 1)
                return;

            BasePlanRoute route = PlanRouteList.SelectedItems[0].Tag
                                    as BasePlanRoute;
            if (route == null)
                return;
            // Closing is refused when the state is null or Exported, so only a route in another
            // state, such as Allowed, can be set back to Closed.
            if (route.ExportState.IsNull
                || route.ExportState.Value == (short)RoutePlannerExportState.Exported)
            {
                TorlafenMessageBox.Show(
                    LC.Localizer["RoutePlan.RouteAllreadyExported"],
                    LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }
            // As with allowing, the row is refreshed and the menu items flipped only on success.
            if (route.ChangeExportState(RoutePlannerExportState.Closed))
            {
                PlanRouteList.RefreshItem(PlanRouteList.SelectedItems[0]);
                MItemAllowToExport.Enabled = true;
                MItemDisallowToExport.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on an explicit dispose, not from
            // a finalizer, before the base form releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
