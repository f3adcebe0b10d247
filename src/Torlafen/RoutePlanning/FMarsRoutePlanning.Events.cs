/*
 * Handles the toolbar, menu, tree, table and timer events of the route planning form. These
 * handlers add areas to the selected route plan, toggle anchors on route points, move points
 * between the document table and the route-point tree, switch a route's export state, and reload
 * routes that are waiting for export. Handlers that change the points follow one pattern: change
 * mRoutePoints through AddFirst, AddLast or AddToTree; call SetEditMode(false) if Save was already
 * enabled; enable Save; then call RefreshTree. Timer refreshes are spaced out by mNextRefresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Torlafen.Maps;
using Torlafen.MapControl;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.BaseForms;
using Torlafen.TrackAreas;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using System.Data.SqlTypes;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning
{
  public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    #region Обработчики событий
    private void BItemFirm_Click(object sender, EventArgs e)
    {
      // A negative SelectedRoute means no route plan is selected, so there is nothing to add the
      // area to.
      if (this.PlanRouteList.SelectedRoute < 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      
      // The configured owner area defaults to -1 when the key is absent, and that value is
      // rejected just below.
      int idarea = AGS.Config.GetValue("/Main/RoutePlan/OwnerArea", -1);
      if (idarea == -1)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoAreaID"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      BaseArea o = null;
      bool nfirst = true;
      bool nlast = true;

      // The area is only placed in the route when its name info can be loaded; a failed lookup
      // shows the same error as a missing setting.
      if (BaseDocsArea.GetAreaNameInfo(out o, new SqlInt32(idarea)))
      {
        if (this.BItemSave.Enabled == true)
        {
          SetEditMode(false);
        }
        this.BItemSave.Enabled = true;
        // The owner area is added at the front only if the first point is not already that area,
        // so clicking twice does not duplicate it.
        if (mRoutePoints.Count > 0 && mRoutePoints[0].Area != null && mRoutePoints[0].Area.IdArea.Value == idarea)
        {
          nfirst = false;
        }
        if (nfirst == true)
        {
          AddFirst(o);
        }
        // The same check is made for the tail, against whatever is last after the possible
        // AddFirst.
        if (mRoutePoints.Count > 0 && mRoutePoints[mRoutePoints.Count - 1].Area != null && mRoutePoints[mRoutePoints.Count - 1].Area.IdArea.Value == idarea)
        {
          nlast = false;
        }
        if (nlast == true)
        {
          AddLast(o);
        }
        RefreshTree(-1);
      }
      else
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoAreaID"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
      }
    }

    private void BItemAnchor_Click(object sender, EventArgs e)
    {
      if (this.TreeRoutePoints.SelectedNodes.Count < 1)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToAnchor"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }
      int num = 0;
      int idroutepoint = -1;
      // Each selected node that carries a route point has its Anchor flag flipped, so a mixed
      // selection inverts each point on its own rather than setting them all to one value.
      foreach (Node n in this.TreeRoutePoints.SelectedNodes)
      {
        BaseRoutePlanPoint rp = n.Tag as BaseRoutePlanPoint;
        if (rp != null)
        {
          // Only the id of the first toggled point is kept and passed to RefreshTree, while other
          // handlers pass -1.
          if (num == 0)
            idroutepoint = rp.IdRoutePlannerPoint.Value;

          rp.Anchor = !rp.Anchor;
          num++;
        }
      }
      // A selection of nodes without route-point tags toggles nothing and is reported like an
      // empty selection.
      if (num == 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToAnchor"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }      
      RefreshTree(idroutepoint);
    }

    private void BItemAddArea_Click(object sender, EventArgs e)
    {
      if (this.PlanRouteList.SelectedRoute < 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      FChoiceArea f = new FChoiceArea(true);
      if (f.ShowDialog() == DialogResult.OK)
      {
        foreach(BaseArea a in f.AreaLst)
        {
          AddLast(a);
        }
        // An empty selection leaves the edit state and the tree untouched even when the dialog
        // returned OK.
        if (f.AreaLst.Count > 0)
        {
          if (this.BItemSave.Enabled == true)
            SetEditMode(false);
          this.BItemSave.Enabled = true;
          RefreshTree(-1);
        }
      }
      f = null;
      System.GC.Collect();
    }

    private void BItemAddAdressArea_Click(object sender, EventArgs e)
    {
      if (this.PlanRouteList.SelectedRoute < 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      FNewAddressArea f = new FNewAddressArea(false);
      if (f.ShowDialog() == DialogResult.OK)
      {
        // A dialog that returns OK without an area changes nothing.
        if (f.Area != null)
        { 
          if (this.BItemSave.Enabled == true)
            SetEditMode(false);
          this.BItemSave.Enabled = true;
          AddLast(f.Area);
          RefreshTree(-1);
        }
      }
    }

    private void BItemHelp_Click(object sender, EventArgs e)
    {
      AGS.ShowHelp(this, "FMarsRoutePlanning");
    }

    /// <summary>
    /// A double click on a document row does the same as the Up button.
    /// </summary>
    private void TableDocuments_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
    {
      BtnUp_Click(sender, e);
    }

    /// <summary>
    /// A double click on a tree node does the same as the Down button.
    /// </summary>
    private void TreeRoutePoints_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
    {
      BtnDown_Click(sender, e);
    }

    /// <summary>
    /// Removes a point passed in as an untyped object: its node is selected, then SelectetDown acts
    /// on that selection.
    /// </summary>
    private void DelFromTree(object data)
    {
      BaseRoutePlanPoint rp = data as BaseRoutePlanPoint;
      if (rp != null)
      {
        SelectAreaOnTree(rp);
        SelectetDown();
        // The column width is shifted by mSwitch, and then the sign is flipped, so calls alternate
        // between adding and subtracting; with mSwitch 1 and width 100 the width goes to 101, then
        // back to 100.
        this.ColHName.Width.Absolute += mSwitch;
        mSwitch *= -1;
      }
    }

    private void SelectAreaOnTree(BaseRoutePlanPoint p)
    {
      // Clearing first leaves only nodes whose point id matches p selected.
      this.TreeRoutePoints.SelectedNodes.Clear();
      foreach (Node node in this.TreeRoutePoints.Nodes)
      {
        BaseRoutePlanPoint data = node.Tag as BaseRoutePlanPoint;
        if ((data != null) && (data.IdRoutePlannerPoint.Value == p.IdRoutePlannerPoint.Value))
        {
          this.TreeRoutePoints.SelectedNodes.Add(node);
        }
      }
    }

    /// <summary>
    /// Returns 1 when the point was added and 0 when a point for the same area is already in the
    /// route.
    /// </summary>
    private int AddToTree(BaseRoutePlanPoint pp)
    {
      foreach (BaseRoutePlanPoint p in mRoutePoints)
      {
        // Duplicates are detected by area id, so every point in mRoutePoints is expected to have
        // an Area.
        if (p.Area.IdArea.Value == pp.Area.IdArea.Value)
        {
          return 0;
        }
      }
      // PointOrder is used as the index when it falls inside the list; otherwise the point is
      // appended. With 3 points, order 1 inserts at index 1, while order 3 or 5 appends.
      if (mRoutePoints.Count > pp.PointOrder.Value)
      {
        mRoutePoints.Insert(pp.PointOrder.Value, pp);
      }
      else
      {
        mRoutePoints.Add(pp);
      }
      // NewOrder runs after each successful insert.
      NewOrder();
      return 1;
    }

    private void DeleteDocs(BaseRoutePlanPoint pp)
    {
      int cnt;
      // For each document of the point, the first table row whose document id matches is removed.
      foreach (BaseDelivDoc d in pp.DocsList)
      {
        // The row count is read again for every document because the previous removals shrink the
        // table.
        cnt = this.TabModel1.Rows.Count;
        for (int i = 0; i < cnt; i++)
        {
          XPTable.Models.Row r = this.TabModel1.Rows[i];
          BaseDelivDoc doc = r.Tag as BaseDelivDoc;
          if (doc != null)
          {
            if (doc.IdDeliveryDocument.Value == d.IdDeliveryDocument.Value)
            {
              this.TabModel1.Rows.Remove(r);
              // Leaving the loop right after Remove keeps the loop from reading past the shortened
              // row list.
              break;
            }
          }          
        }
      }
    }

    /// <summary>
    /// Overload that takes an untyped object; the table rows for a point's documents are removed
    /// only when the point was actually added.
    /// </summary>
    private void AddToTree(object data)
    {
      BaseRoutePlanPoint rp = data as BaseRoutePlanPoint;
      if (rp != null)
      {
        if (AddToTree(rp) > 0)
        {
          DeleteDocs(rp);
          RefreshTree(-1);
          if (this.BItemSave.Enabled == true)
            SetEditMode(false);
          this.BItemSave.Enabled = true;
        }
      }
    }

    private void OnMITemAllowToExportClick(object sender, EventArgs e)
    {
      // Export state is changed only for a single selected route.
      if (this.PlanRouteList.SelectedItems.Length != 1)
      {
        return;
      }
      BasePlanRoute pr = this.PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
      if (pr == null)
      {
        return;
      }
      // Only a route with no export state or DontExport can be marked as waiting for export.
      if (pr.ExportState.IsNull == false && pr.ExportState.Value != (byte)RoutePlannerExportState.DontExport)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteAllreadyExported"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
        return;
      }
      // The menu items are swapped only when ChangeExportState reports success, so a failed change
      // leaves the list and the menu as they were.
      if (pr.ChangeExportState(RoutePlannerExportState.WaitsExport) == true)
      {
        this.PlanRouteList.RefreshItem(this.PlanRouteList.SelectedItems[0]);
        this.MItemAllowToExport.Enabled = false;
        this.MItemDisallowToExport.Enabled = true;
      }
    }

    private void OnMITemDissallowToExportClick(object sender, EventArgs e)
    {
      if (this.PlanRouteList.SelectedItems.Length != 1)
      {
        return;
      }
      BasePlanRoute pr = this.PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
      if (pr == null)
      {
        return;
      }
      // A route with no state or one already exported cannot be set back to DontExport; any other
      // state can.
      if (pr.ExportState.IsNull == true || pr.ExportState.Value == (byte)RoutePlannerExportState.Exported)
      {
        TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteAllreadyExported"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
        return;
      }
      if (pr.ChangeExportState(RoutePlannerExportState.DontExport) == true)
      {
        this.PlanRouteList.RefreshItem(this.PlanRouteList.SelectedItems[0]);
        this.MItemAllowToExport.Enabled = true;
        this.MItemDisallowToExport.Enabled = false;
      }
    }

    private void OnRefreshTimerClick(object sender, EventArgs e)
    {
      // Ticks are ignored while the route list is disabled.
      if(this.PlanRouteList.Enabled == false)
      {
        return;
      }
      // Between successful passes at least 60 seconds must pass, however often the timer fires.
      if(DateTime.Now < mNextRefresh)
      {
        return;
      }
      foreach (XPTable.Models.Row r in this.PlanRouteList.TableModel.Rows)
      {
        BasePlanRoute pr = r.Tag as BasePlanRoute;
        if (pr != null)
        {
          // Only routes waiting for export are read again, and a row is redrawn only when the read
          // succeeds.
          if (pr.ExportState == (byte)RoutePlannerExportState.WaitsExport)
          {
            if (pr.Read(pr.IdRoutePlanner.Value, pr.IdRoutePlannersSchedule.Value) == true)
            {
              this.PlanRouteList.RefreshItem(r);
            }
          }
        }
      }
      // The next allowed refresh is set only after a full pass.
      mNextRefresh = DateTime.Now.AddSeconds(60);
    }

    private void BItemDoc_Click(object sender, EventArgs e)
    {
      Mars.FDocList f = new Mars.FDocList();
      f.ShowDialog(this);
    }
    #endregion

    /// <summary>
    /// Освободить все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
      // The designer components container is disposed only on explicit disposal, and only if it
      // was created.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
