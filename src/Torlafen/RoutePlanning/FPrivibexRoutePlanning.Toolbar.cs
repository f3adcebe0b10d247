/*
 * Handles the toolbar, button and menu events of the route planning form. It moves delivery
 * documents between the unassigned documents table and the route point tree, reorders and anchors
 * points, and adds depot, existing and new area points. It also optimizes and traces the route,
 * opens the map, saves or cancels edits, and prints or exports the plan. The handlers share the
 * form's state: mCurrentPoints (the ordered point list, whose PointOrder values match list and
 * top-level tree positions), mCurrentDocs, mRemoved, mEditMode and mPointsChanged. Most editing
 * handlers first call CanEditPoints and SetEditState(true) when not already in edit mode. After a
 * change they clear the route trace and set mPointsChanged; Save persists through
 * RoutePlannerPoints.SavePoints, and Cancel reloads the points from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using WebApiLibrary;
using FentaTo.Log;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using XPTable.Models;
using XPTable.Editors;
using XPTable.Sorting;
using XPTable.Renderers;
using XPTable.Events;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using Torlafen.Maps;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.RoutePlanning.Privibex;
using Torlafen.RoutePlanning.Sollelio;

namespace Torlafen.RoutePlanning
{
   public partial class FPrivibexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
   {
        #region Event

        /// <summary>
        /// Opens the FCardCars form filtered to the selected plan's measurement object and its
        /// owner. It returns silently if that form isn't registered, shows an error if the user
        /// lacks access, and sends the form message only when FormMessage has a subscriber.
        /// </summary>
        private void OnBtnGoToVehicleClick(object sender, EventArgs e)
        {
            MsgSelectCar FilterCar = new MsgSelectCar();
            // Both idMO and Owner start at -1. They stay -1 when no plan is selected, and Owner
            // also stays -1 when the cache or the object can't be found.
            int idMO = -1;
            FilterCar.Owner = -1;

            BasePlanRoute selectedPlan = PlanRouteList.SelectedBasePlanRoute;

            if (selectedPlan != null)
            {
                idMO = (int)selectedPlan.IdMO;
                // The `as` cast yields null if the cache is missing or of another type, so the
                // owner filter is left at -1 rather than throwing.
                MeasureObjectsCache carCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasurementObjects) as MeasureObjectsCache;
                if (carCache != null)
                {
                    MeasureObjectObj car = carCache.GetItem(idMO);

                    if (car != null)
                    {
                        FilterCar.Owner = car.IdOwner;
                    }
                }
            }

            FormInfo formCarsCard = AGS.GetFormByName("FCardCars");
            if (null == formCarsCard)
                return;

            if (!AGS.Glob.User.HasAccessToForm(formCarsCard))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            if (this.FormMessage != null)
            {
                // The message carries idMO as its value and FilterCar as the parameter object for
                // the vehicle card form.
                this.FormMessage.Invoke(this,
                    new FormMessageArgs(idMO, EFormMessageType.DoFormParams, Info.IdForm,
                        FormMessageArgs.GetId((ushort)Ids.FPlanerGroup, (ushort)formCarsCard.IdForm),
                        FilterCar));
            }
        }

        /// <summary>
        /// When the send-state filter changes, the period combo is refilled. The flag passed is
        /// true only for AwaitingSend, so that state gets its own set of periods.
        /// </summary>
        private void OnOrderFilterChange(object sender, EventArgs e)
        {
            if (ComboDocSendState.SelectedIndex == -1)
                return;

            if ((ComboDocSendState.SelectedItem as DDSendStatesItem).State ==
                DeliveryDocSendStates.AwaitingSend)
                ComboPeriod.RefreshCombo(true);
            else
                ComboPeriod.RefreshCombo(false);

            // The selection is reset to the first entry so that it always points into the freshly
            // refilled list.
            ComboPeriod.SelectedIndex = 0;

        }

        private void OnTimePeriodChange(object sender, EventArgs e)
        {
            // Documents are reloaded only when both filters hold a selection.
            if (ComboPeriod.SelectedIndex == -1 || ComboDocSendState.SelectedIndex == -1) return;
            RefreshOrder();
        }

        private void OnBtnRefreshClick(object sender, EventArgs e)
        {
            RefreshOrder();
        }

        private void OnDocTableColumnPropChanged(object sender, ColumnEventArgs e)
        {
            // Only move and resize events are stored, with the column index, visibility and width,
            // keyed by this form's id.
            if (e.EventType == ColumnEventType.Move || e.EventType == ColumnEventType.Resize)
            {
                AGS.TableColSettings.ChangeColumnProperties(Info.IdForm,
                e.Index, e.Column.Visible, e.Column.Width);
            }
        }

        private void OnDocumentsSelectionChanged(object sender, SelectionEventArgs e)
        {
            if (TableDocuments.SelectedItems.Length == 0)
            {
                BtnUp.Enabled = false;
                return;
            }

            // Moving documents into the route needs a selection and either modify rights (BItemMod
            // enabled) or an edit session already open.
            BtnUp.Enabled = BItemMod.Enabled || mEditMode;
        }

        private void OnPointSelectionChanged(object sender, EventArgs e)
        {
            // With nothing selected, every tree action is disabled.
            if (TreeRoutePoints.SelectedNodes.Count == 0)
            {
                BtnDown.Enabled = false;
                BItemOneUp.Enabled = false;
                BItemOneDown.Enabled = false;
                BItemAnchor.Enabled = false;
                return;
            }

            BtnDown.Enabled = BItemMod.Enabled || mEditMode;
            // One-step moves need exactly one selected node, while removal and anchoring accept
            // several.
            BItemOneUp.Enabled = (BItemMod.Enabled || mEditMode) && TreeRoutePoints.SelectedNodes.Count == 1;
            BItemOneDown.Enabled = (BItemMod.Enabled || mEditMode) && TreeRoutePoints.SelectedNodes.Count == 1;
            BItemAnchor.Enabled = BItemMod.Enabled || mEditMode;
        }
        #endregion

        #region Plan Route

        /// <summary>
        /// Moves the selected documents from the table into the route. Every selected document is
        /// validated before any is added, so one invalid document aborts the whole move and leaves
        /// the route unchanged.
        /// </summary>
        private void OnBtnUpClick(object sender, EventArgs e)
        {
            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (TableDocuments.SelectedItems.Length == 0)
                return;

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            List<int> lstDelete = new List<int>();
            for (int i = 0; i < TableDocuments.SelectedIndicies.Length; i++)
            {
                int index = TableDocuments.SelectedIndicies[i];
                BaseDelivDoc doc = (BaseDelivDoc)TableDocuments.TableModel.Rows[index].Tag;

                // A document with no destination area is rejected when it has a destination text
                // that couldn't be resolved to an area, or when its contractor has no areas. It
                // passes only if the destination is empty and the contractor has at least one
                // area.
                if (String.IsNullOrEmpty(doc.DestinationArea) && !String.IsNullOrEmpty(doc.Destination))
                {
                    TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError1"], doc.Number.Trim(), doc.Destination.Trim()), 
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }

                if (String.IsNullOrEmpty(doc.DestinationArea) && doc.Contractor.AreasCnt == 0)
                {
                    TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError2"], doc.Number.Trim()), 
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;
                }

                lstDelete.Add(index);
            }

            // Documents are added in a second pass, only after all of them have passed validation.
            for (int i = 0; i < lstDelete.Count; i++)
            {
                BaseDelivDoc doc = (BaseDelivDoc)TableDocuments.TableModel.Rows[lstDelete[i]].Tag;
                AddNewDoc(doc);
            }

            // Rows are removed from the highest index down so that earlier removals don't shift
            // later ones. For example, with rows 2 and 5 selected, 5 goes first; removing 2 first
            // would make the old row 5 become row 4.
            lstDelete.Sort();
            for (int i = lstDelete.Count - 1; i >= 0; i--)
            {
                TableDocuments.TableModel.Rows.RemoveAt(lstDelete[i]);
            }

            // Changing the points makes any traced route stale, so the trace is cleared before the
            // tree is rebuilt.
            ClearRouteTrace(plan);
            RefreshTree();

            // These limits count top-level point nodes: optimizing needs more than two, tracing
            // more than one and the map at least one. For example, a two-point route can be traced
            // but not optimized.
            BItemOptimalize.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 2;
            BItemTrace.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 1;
            BItemMap.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 0;

            mPointsChanged = true;
        }

        /// <summary>
        /// Removes the selected tree nodes from the route. A document node is detached from its
        /// point, while a point node takes all its documents with it. Each removed document goes
        /// into mRemoved and leaves mCurrentDocs. It is put back into the table only if its
        /// resulting send state matches the current filter.
        /// </summary>
        private void OnBtnDownClick(object sender, EventArgs e)
        {
            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (TreeRoutePoints.SelectedNodes.Count == 0)
                return;

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            List<Node> lstDelete = new List<Node>();
            // The current filter state decides whether a document returned from the route is shown
            // in the table again.
            DDSendStatesItem state = ComboDocSendState.SelectedItem as DDSendStatesItem;

            foreach (Node node in TreeRoutePoints.SelectedNodes)
            {
                if (node.Tag is BaseDelivDoc)
                {
                    BaseDelivDoc doc = (BaseDelivDoc)node.Tag;
                    BaseRoutePlanPoint point = (BaseRoutePlanPoint)node.Parent.Tag;

                    point.DocsList.Remove(doc);

                    // Documents already delivered keep their state; all others revert to
                    // AwaitingSend.
                    if (doc.IdSendState.Value != (int)DataTypes.DeliveryDocSendStates.Delivered)
                    {
                        doc.IdSendState = (int)DeliveryDocSendStates.AwaitingSend;
                    }
                    mRemoved.Add(doc);
                    if (doc.IdSendState.Value == (int)state.State)
                    {
                        AddDocument(doc);
                    }
                    mCurrentDocs.Remove(doc.IdDeliveryDocument.Value);
                    if (!doc.Value.IsNull)
                    {
                        // The document's value is subtracted from its point's area total, so the
                        // total keeps matching the remaining documents. For example, an area at
                        // 12.5 loses a document worth 4 and drops to 8.5. Null values are skipped.
                        point.Area.Value -= Convert.ToDouble(doc.Value.Value);
                    }
                    // When a point loses its last document, the point itself is dropped from the
                    // route and its node is queued for removal too.
                    if (point.DocsList.Count == 0)
                    {
                        mCurrentPoints.Remove(point);
                        lstDelete.Add(node.Parent);
                    }
                }
                else
                    if (node.Tag is BaseRoutePlanPoint)
                    {
                        BaseRoutePlanPoint point = (BaseRoutePlanPoint)node.Tag;

                        foreach (BaseDelivDoc doc in point.DocsList)
                        {
                            mRemoved.Add(doc);
                            if (doc.IdSendState.Value != (int)DataTypes.DeliveryDocSendStates.Delivered)
                            {
                                doc.IdSendState = (int)DeliveryDocSendStates.AwaitingSend;
                            }
                            if (doc.IdSendState.Value == (int)state.State)
                            {
                                AddDocument(doc);
                            }
                            mCurrentDocs.Remove(doc.IdDeliveryDocument.Value);
                        }
                        mCurrentPoints.Remove(point);
                    }
                // Nodes are only collected here and removed after the loop, because the loop is
                // still walking SelectedNodes.
                lstDelete.Add(node);
            }

            foreach (Node node in lstDelete)
            {
                // Document nodes are removed from their parent point, while point nodes sit at the
                // tree root.
                if (node.Parent != null)
                {
                    node.Parent.Nodes.Remove(node);
                }
                else
                {
                    TreeRoutePoints.Nodes.Remove(node);
                }

            }

            ClearRouteTrace(plan);
            RefreshTree();

            BItemOptimalize.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 2;
            BItemTrace.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 1;
            BItemMap.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 0;

            mPointsChanged = true;
        }

        /// <summary>
        /// Swaps the single selected point with its neighbour. The button's Tag holds the signed
        /// step that is added to the point's PointOrder. This depends on PointOrder being equal to
        /// both the point's index in mCurrentPoints and its top-level tree index.
        /// </summary>
        private void OnBtnOneUpDownClick(object sender, EventArgs e)
        {
            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (TreeRoutePoints.SelectedNodes.Count != 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"], LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK, MessageBoxIconA.Info);
                return;
            }

            BaseRoutePlanPoint selectedPoint = TreeRoutePoints.SelectedNode.Tag as BaseRoutePlanPoint;
            if (selectedPoint == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"], LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK, MessageBoxIconA.Info);
                return;
            }

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            ButtonItem btnClick = sender as ButtonItem;

            if (btnClick == null)
            {
                return;
            }

            int value = (int)btnClick.Tag;
            // For example, a point at order 3 with a Tag of -1 gets index 2. The points at 2 and 3
            // trade PointOrder values, Reverse(2, 2) swaps them in the list, and the node moves
            // from position 3 to position 2.
            int index = selectedPoint.PointOrder.Value + value;
            int oldIndex = selectedPoint.PointOrder.Value;

            // An out-of-range index means the first point was moved up or the last one down, so
            // nothing changes.
            if (index < 0 || index >= mCurrentPoints.Count)
            {
                return;
            }

            selectedPoint.PointOrder = index;
            // mCurrentPoints[index] is still the neighbour at this step, because the list isn't
            // swapped until the next line.
            mCurrentPoints[index].PointOrder = oldIndex;
            mCurrentPoints.Reverse(Math.Min(index, oldIndex), 2);

            Node node = TreeRoutePoints.Nodes[oldIndex];
            TreeRoutePoints.Nodes.RemoveAt(oldIndex);
            TreeRoutePoints.Nodes.Insert(index, node);

            ClearRouteTrace(plan);
            RefreshTree();

            // The moved node is reselected after the rebuild so that repeated clicks keep moving
            // the same point.
            TreeRoutePoints.SelectedNode = node;
            mPointsChanged = true;
        }

        /// <summary>
        /// Toggles the anchor flag on each selected point node; document nodes are skipped. Unlike
        /// the other edits, this handler doesn't clear the route trace or set mPointsChanged.
        /// </summary>
        private void OnBtnAnchorClick(object sender, EventArgs e)
        {
            if (TreeRoutePoints.SelectedNodes.Count < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToAnchor"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }
            int cnt = 0;
            foreach (Node node in TreeRoutePoints.SelectedNodes)
            {

                BaseRoutePlanPoint point = node.Tag as BaseRoutePlanPoint;
                if (point != null)
                {
                    point.Anchor = !point.Anchor;
                    // A point with documents, or whose area has IdOrderType 0, uses image 3 when
                    // anchored and 0 when not. Any other point uses 5 when anchored and 4 when
                    // not.
                    if (point.DocsList.Count > 0 || point.Area.IdOrderType == 0)
                    {
                        node.ImageIndex = point.Anchor ? 3 : 0;
                    }
                    else
                    {
                        node.ImageIndex = point.Anchor ? 5 : 4;
                    }
                    cnt++;
                }
            }

        }

        /// <summary>
        /// Adds the chosen area as both the first and the last point, so the route starts and ends
        /// there. It then renumbers every point from 0.
        /// </summary>
        private void OnBItemAddBaseClick(object sender, EventArgs e)
        {

            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            FChoiceArea dlg = new FChoiceArea(false);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (dlg.Area != null)
                {
                    mCurrentPoints.Insert(0, CreatePoint(dlg.Area));
                    mCurrentPoints.Add(CreatePoint(dlg.Area));

                    // The renumbering restores the PointOrder = index rule after the insert at 0.
                    // For example, three points become five, with the chosen area at 0 and at 4.
                    int ind = 0;
                    foreach (BaseRoutePlanPoint point in mCurrentPoints)
                    {
                        point.PointOrder = (SqlInt32)(ind++);
                    }

                    ClearRouteTrace(plan);
                    FillTree(plan, mCurrentPoints);
                    mPointsChanged = true;
                }
            }

            dlg = null;
            // The dialog reference is dropped and a full garbage collection is forced once the
            // dialog has closed.
            GC.Collect();

        }

        /// <summary>
        /// Appends every area picked in the multi-select dialog to the end of the route. The tree
        /// and trace are touched only when at least one area was chosen.
        /// </summary>
        private void OnBItemAddExistsClick(object sender, EventArgs e)
        {
            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            FChoiceArea dlg = new FChoiceArea(true);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (BaseArea area in dlg.AreaLst)
                {
                    mCurrentPoints.Add(CreatePoint(area));
                }

                if (dlg.AreaLst.Count > 0)
                {
                    ClearRouteTrace(plan);
                    FillTree(plan, mCurrentPoints);
                    mPointsChanged = true;
                }
            }

            dlg = null;
            GC.Collect();

        }


        /// <summary>
        /// Lets the user create a new address area and adds it as a route point.
        /// </summary>
        private void OnBItemAddNewClick(object sender, EventArgs e)
        {

            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            TrackAreas.FNewAddressArea dlg = new TrackAreas.FNewAddressArea(false);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (dlg.Area != null)
                {
                    // A new address stop is added at the end of the list and the route trace is
                    // cleared, as for the depot and existing-area additions.
                    mCurrentPoints.Add(CreatePoint(dlg.Area));
                    ClearRouteTrace(plan);
                    FillTree(plan, mCurrentPoints);
                    mPointsChanged = true;
                }
            }
        }

        /// <summary>
        /// Reorders the points with the route optimizer, then traces the resulting route. Every
        /// exit after StartProcess sends a matching EndProcess notification. A null result from
        /// either the optimizer or the tracer ends the handler without changing the tree.
        /// </summary>
        private void OnBtnOptimalizeCLick(object sender, EventArgs e)
        {
            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartProcess, ObjectCount));

            // The point layer is rebuilt first when points were edited, so the optimizer works on
            // the current points.
            if (mPointsChanged)
                SetupPointLayer(plan, mCurrentPoints);

            List<OptimizedPoint> optimalized = OptimizeRoute(plan);
            if (optimalized == null)
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EndProcess, ObjectCount));
                return;
            }

            List<BaseRoutePlanPoint> newList = new List<BaseRoutePlanPoint>();
            // The new list has the same length as the old one. Each position i takes the point
            // that GetPointOnPosition returns for i, and is then renumbered to i.
            for (int i = 0; i < mCurrentPoints.Count; i++)
            {
                newList.Add(GetPointOnPosition(i, optimalized));
                newList[i].PointOrder = i;
            }

            mCurrentPoints = newList;
            // The point layer is rebuilt unconditionally here because the order has just changed.
            SetupPointLayer(plan, mCurrentPoints);

            RouteInformation routeInfo = TraceRoute(plan);
            if (routeInfo == null)
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EndProcess, ObjectCount));
                return;
            }

            SetupRouteLayer(plan, routeInfo);
            // SetSegmentsData returns a DateTime that is compared with the plan's StopTime after
            // the success message, to warn when the route runs past the planned end.
            DateTime dt = SetSegmentsData(plan, routeInfo.Itinerary);
            FillTree(plan, mCurrentPoints);

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EndProcess, ObjectCount));

            TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningRouteOk"], LC.Localizer["Messages.Info"],
                MessageBoxButtons.OK, MessageBoxIconA.Info);

            if (dt > plan.StopTime)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteTooLong"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
        }

        /// <summary>
        /// Traces the route through the points in their current order, without reordering them. It
        /// otherwise follows the same notification, layer and end-time check as the optimize
        /// handler.
        /// </summary>
        private void OnBtnTraceClick(object sender, EventArgs e)
        {
            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;

                SetEditState(true);
            }

            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartProcess, ObjectCount));

            if (mPointsChanged)
                SetupPointLayer(plan, mCurrentPoints);

            RouteInformation routeInfo = TraceRoute(plan);
            if (routeInfo == null)
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EndProcess, ObjectCount));
                return;
            }

            SetupRouteLayer(plan, routeInfo);
            DateTime dt = SetSegmentsData(plan, routeInfo.Itinerary);
            FillTree(plan, mCurrentPoints);

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EndProcess, ObjectCount));

            TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteOk"], LC.Localizer["Messages.Info"],
                MessageBoxButtons.OK, MessageBoxIconA.Info);

            if (dt > plan.StopTime)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteTooLong"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
        }

        /// <summary>
        /// Opens the route planner map with the plan's layers; if the plan has no layers, nothing
        /// happens. Unlike the editing handlers, this needs no edit mode.
        /// </summary>
        private void OnBtnMapClick(object sender, EventArgs e)
        {
            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (mPointsChanged)
                SetupPointLayer(plan, mCurrentPoints);

            if (plan.LayersLst != null && plan.LayersLst.Count > 0)
            {
                // With exactly one layer, the user is asked before opening the map. Yes traces the
                // route and adds its layer, No opens the map as it is, and Cancel aborts.
                if (plan.LayersLst.Count == 1)
                {
                    DialogResult dlgResult = TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoTraceRoute"], 
                    LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.YesNoCancel, MessageBoxIconA.Info);

                    if (dlgResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (dlgResult == DialogResult.Yes)
                    {
                        RouteInformation routeInfo = TraceRoute(plan);
                        SetupRouteLayer(plan, routeInfo);
                    }
                }


                if (this.FormMessage != null)
                {
                    // Access is checked by form name just before sending, after any tracing has
                    // already been done.
                    if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                            MessageBoxButtons.OK, MessageBoxIconA.Error);
                        return;
                    }
                    this.FormMessage.Invoke(this,
                        new FormMessageArgs(2, EFormMessageType.DoFormParams, Info.IdForm,
                            FormMessageArgs.GetId((ushort)ERegisteredModules.modRoutePlanning, (ushort)ERegisteredForms.FormRoutePlannerMap),
                            plan.LayersLst));
                }
            }
        }
        #endregion


        /// <summary>
        /// Saves the current points for the plan. CanEditPoints is checked again even during an
        /// edit session.
        /// </summary>
        private void OnBItemSaveClick(object sender, EventArgs e)
        {
            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
                return;

            if (!CanEditPoints())
                return;

            // If saving fails, the edit state and mRemoved are kept so the user can retry or
            // cancel.
            if (!RoutePlannerPoints.SavePoints(plan, mCurrentPoints))
            {
                return;
            }

            // After a successful save, the removed-document list is discarded, edit mode ends and
            // the documents table is reloaded.
            mRemoved.Clear();
            SetEditState(false);
            RefreshOrder();
        }

        /// <summary>
        /// Discards all unsaved edits. With a plan selected, its points are reloaded from the
        /// database and the tree and point layer are rebuilt; without one, the content is cleared.
        /// The documents table is reloaded in both cases.
        /// </summary>
        private void OnBItemCancelClick(object sender, EventArgs e)
        {
            SetEditState(false);
            mRemoved.Clear();

            BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
            if (plan == null)
            {
                ClearContent();
                RefreshOrder();
                return;
            }

            mCurrentPoints = RoutePlannerPoints.GetPointsFromDB(plan);
            FillTree(plan, mCurrentPoints);
            SetupPointLayer(plan, mCurrentPoints);
            RefreshOrder();
        }

        /// <summary>
        /// Builds the report header and table from the plan and shows a preview. Any exception is
        /// only logged, so the user gets no message.
        /// </summary>
        private void OnBtnPreviewClick(object sender, EventArgs e)
        {
            try
            {
                BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
                if (plan == null)
                    return;

                MSRepViewHeader header = FillPrintHeader(plan);
                RepPreviewForm dlg = new RepPreviewForm(FillPrintTable(plan), header);
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Prints the same header and table as the preview. Exceptions are only logged.
        /// </summary>
        private void OnBtnPrintClick(object sender, EventArgs e)
        {
            try
            {
                BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
                if (plan == null)
                    return;

                MSRepViewHeader header = FillPrintHeader(plan);
                PrintByMSRepView printer = new PrintByMSRepView();
                printer.Print(FillPrintTable(plan), header);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        private void OnBtnExportPDFClick(object sender, EventArgs e)
        {
            try
            {
                BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
                if (plan == null)
                    return;

                SaveFileDialog dlg = new SaveFileDialog();
                dlg.DefaultExt = "pdf";
                dlg.Filter = "PDF file (*.pdf)| *.pdf";
                dlg.RestoreDirectory = true;
                dlg.Title = LC.Localizer["StdReports.SaveDialogTitle"];
                // The suggested file name takes the form <start date as yyyyMMdd>_ID<planner id>.
                dlg.FileName = string.Format("{0}_ID{1}", plan.StartTime.Value.ToString("yyyyMMdd"), plan.IdRoutePlanner.Value);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    MSRepViewHeader header = FillPrintHeader(plan);
                    ExportByMSRepView exp = new ExportByMSRepView();
                    exp.Export(FillPrintTable(plan), ExportType.PDF, dlg.FileName, header);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Exports the plan report as an Excel file. It uses the same default name and the same
        /// logging-only error handling as the PDF export.
        /// </summary>
        private void OnBtnExportXLSClick(object sender, EventArgs e)
        {
            try
            {
                BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
                if (plan == null)
                    return;

                SaveFileDialog dlg = new SaveFileDialog();
                dlg.DefaultExt = "xls";
                dlg.Filter = "Excel file (*.xls)| *.xls";
                dlg.RestoreDirectory = true;
                dlg.Title = LC.Localizer["StdReports.SaveDialogTitle"];
                dlg.FileName = string.Format("{0}_ID{1}", plan.StartTime.Value.ToString("yyyyMMdd"), plan.IdRoutePlanner.Value);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    MSRepViewHeader header = FillPrintHeader(plan);
                    ExportByMSRepView exp = new ExportByMSRepView();
                    exp.Export(FillPrintTable(plan), ExportType.Excel, dlg.FileName, header);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        private void OnMIDocDetailsClick(object sender, EventArgs e)
        {
            // Exactly one row must be selected; both zero and several selected rows give the same
            // error.
            if (TableDocuments.SelectedItems.Length == 0 || TableDocuments.SelectedItems.Length > 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            Row row = TableDocuments.SelectedItems[0];
            if (row == null)
                return;

            BaseDelivDoc doc = row.Tag as BaseDelivDoc;
            if (doc == null)
                return;

            // The wait cursor stays on while the edit dialog is built and shown, and the previous
            // cursor is restored afterwards.
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            FPrivibexEditRecord dlg = new FPrivibexEditRecord(doc);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                PrivibexSaveDb tdb = new PrivibexSaveDb();
                // The table is reloaded only when ModRecord reports success.
                if (tdb.ModRecord(dlg.Record, doc))
                {
                    RefreshOrder();
                }
            }
            this.Cursor = cursor;
        }

        /// <summary>
        /// Changes the send state of the selected documents through a dialog. The dialog offers
        /// every state from the filter combo.
        /// </summary>
        private void OnMIChangeStateClick(object sender, EventArgs e)
        {
            List<BaseDelivDoc> selectedDoc = new List<BaseDelivDoc>();
            foreach (Row row in TableDocuments.SelectedItems)
            {
                BaseDelivDoc doc = row.Tag as BaseDelivDoc;
                // If any selected row has no document tag, the whole action is abandoned without a
                // message.
                if (doc == null)
                    return;

                selectedDoc.Add(doc);
            }

            if (selectedDoc.Count == 0)
                return;

            List<DDSendStatesItem> states = new List<DDSendStatesItem>();
            foreach (object obj in ComboDocSendState.Items)
            {
                states.Add((DDSendStatesItem)obj);
            }
            FChangeDocState dlg = new FChangeDocState(selectedDoc, states);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The table is reloaded only when the dialog is confirmed with OK.
                RefreshOrder();
            }
        }
   }
}
