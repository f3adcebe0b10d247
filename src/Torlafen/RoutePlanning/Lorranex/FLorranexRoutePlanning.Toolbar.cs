/*
 * Handles the route planner's toolbar and context menu. The handlers move contractors between the
 * documents table and the route point tree, reorder and anchor points, and add base, chosen or new
 * address points. They also optimize and trace the route, open the map, save or cancel edits, and
 * print or export the plan. They share mCurrentPoints, mCurrentContractors, mEditMode and
 * mPointsChanged. Editing handlers first enter edit mode through CanEditPoints and
 * SetEditState(true). After changing points they clear the trace, rebuild the tree and set
 * mPointsChanged, so that trace, optimize and map rebuild the point layer before using it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Utils;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Maps;
using Torlafen.TrackAreas;
using Torlafen.Plugins;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.RoutePlanning.Sollelio;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Events;
using XPTable.Editors;
using TableItem = System.Data.DataTable;

namespace Torlafen.RoutePlanning.Lorranex
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public partial class FLorranexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Moves the selected contractor rows from the documents table into the plan as route
		/// points. With no plan selected it only opens the area editor for a single selected
		/// contractor row, and marks that row's State cell when the dialog returns OK.
		/// </summary>
		private void OnBtnUpClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
			{
				if (TableDocuments.SelectedItems.Length != 1)
					return;
				Row Row = TableDocuments.SelectedItems[0];
				LorranexContractor Contractor = Row.Tag as LorranexContractor;
				if (Contractor == null)
					return;
				EditContrAreaForm Form = new EditContrAreaForm(Contractor);
				if (Form.ShowDialog() == DialogResult.OK)
				{
					// Image 0 of mAreaImgList marks a row whose contractor now has an area
					// assigned.
					Row.Cells[(int)DocsColumns.State].Image = mAreaImgList.Images[0];
				}
				GC.Collect();
				return;
			}
			if (TableDocuments.SelectedItems.Length == 0)
				return;
			// Edit mode is entered lazily; if CanEditPoints refuses, the handler ends before
			// anything is touched.
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
            // A first pass checks every selected row and collects its index, so AddNewDoc runs
            // only once all rows have passed; the first failing row ends the handler with nothing
            // added to the plan.
            List<int> NewRowsList = new List<int>();
			for (int i = 0; i < TableDocuments.SelectedIndicies.Length; i++)
			{
				int Index = TableDocuments.SelectedIndicies[i];
                LorranexContractor Contractor = (LorranexContractor)TableDocuments.TableModel.Rows[Index].Tag;
				// A contractor with a null or empty AreasLst has no place to visit, so it cannot
				// become a route point.
				if (Contractor.AreasLst == null || Contractor.AreasLst.Count == 0)
				{
                    TorlafenMessageBox.Show(string.Format("Brak przypisanego obszaru do kontrahenta {0}", Contractor.NameP1.Trim()), LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return;
				}
				// A first area whose color equals ErrAreaColor marks a badly located contractor;
				// the user is sent straight into the area editor for that row instead of adding
				// it.
				if (Contractor.AreasLst[0].AreaColor == AGS.Const.ErrAreaColor)
				{
                    TorlafenMessageBox.Show(string.Format("Błędnie zlokalizowany kontrahent {0}. Należy wykonać korektę lokalizacji", Contractor.NameP1.Trim()), LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Critical);
					Row Row = TableDocuments.TableModel.Rows[Index];
					EditContrAreaForm ContrForm = new EditContrAreaForm(Row.Tag as LorranexContractor);
					if (ContrForm.ShowDialog() == DialogResult.OK)
					{
						Row.Cells[(int)DocsColumns.State].Image = mAreaImgList.Images[0];
					}
					GC.Collect();
					return;
				}
                NewRowsList.Add(Index);
			}

            for (int i = 0; i < NewRowsList.Count; i++)
            {
                LorranexContractor Contractor = (LorranexContractor)TableDocuments.TableModel.Rows[NewRowsList[i]].Tag;
                AddNewDoc(Contractor);
            }

            // Rows are removed from the highest index down so earlier removals don't shift later
            // ones. For example, with indices 2 and 5, removing 2 first would turn the old row 5
            // into row 4 and the wrong row would go.
            NewRowsList.Sort();
            for (int i = NewRowsList.Count - 1; i >= 0; i--)
            {
                TableDocuments.TableModel.Rows.RemoveAt(NewRowsList[i]);
            }

            // The old trace no longer matches the points, so it is cleared. The buttons then
            // follow the top-level node count: optimize needs more than two points, trace more
            // than one and map at least one, all with ActIndex above zero.
            ClearRouteTrace(Plan);
            RefreshTree();
            BItemOptimalize.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 2;
            BItemTrace.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 1;
            BItemMap.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 0;
            // Tells trace, optimize and map that the point layer must be rebuilt before use.
            mPointsChanged = true;
		}

		/// <summary>
		/// Takes the selected tree nodes out of the route and returns their contractors to the
		/// table through AddContractor. A node tagged with a contractor is a document under a point
		/// node. A node tagged with a point removes the whole point.
		/// </summary>
		private void OnBtnDownClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
				return;
			if (TreeRoutePoints.SelectedNodes.Count == 0)
				return;
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
			// Nodes are only collected here and removed after the loop, so the tree is not changed
			// while SelectedNodes is being walked.
			List<Node> NodeList = new List<Node>();
			foreach (Node Child in TreeRoutePoints.SelectedNodes)
			{
				if (Child.Tag is LorranexContractor)
				{
					LorranexContractor ChildContractor = (LorranexContractor)Child.Tag;
                    // A contractor node is expected to sit under a node whose Tag is a
                    // BaseRoutePlanPoint.
                    BaseRoutePlanPoint Point = (BaseRoutePlanPoint)Child.Parent.Tag;
					AddContractor(ChildContractor);
					mCurrentContractors.Remove((int)ChildContractor.IdContractor);
					// If the parent point's DocsList is empty at this moment, the point leaves
					// mCurrentPoints and its node is queued for removal as well.
					if (Point.DocsList.Count == 0)
					{
						mCurrentPoints.Remove(Point);
						NodeList.Add(Child.Parent);
					}
				}
				else if (Child.Tag is BaseRoutePlanPoint)
				{
                    BaseRoutePlanPoint Point = (BaseRoutePlanPoint)Child.Tag;
                    AddContractor(Point.Contractor);
					if (Point.Contractor != null)
						mCurrentContractors.Remove((int)Point.Contractor.IdContractor);
					mCurrentPoints.Remove(Point);
				}
				NodeList.Add(Child);
			}
			foreach (Node Child in NodeList)
			{
				// Child nodes are removed from their parent's collection; top-level point nodes
				// from the tree itself.
				if (Child.Parent != null)
				{
					Child.Parent.Nodes.Remove(Child);
				}
				else
				{
                    TreeRoutePoints.Nodes.Remove(Child);
				}
			}
            ClearRouteTrace(Plan);
			RefreshTree();
            BItemOptimalize.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 2;
            BItemTrace.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 1;
            BItemMap.Enabled = ActIndex > 0 && TreeRoutePoints.Nodes.Count > 0;
            mPointsChanged = true;
		}

		/// <summary>
		/// Moves the single selected point one place up or down. The signed step comes from the
		/// sending button's Tag. This relies on PointOrder equalling both the point's index in
		/// mCurrentPoints and its top-level node index. Example: PointOrder 3 and step -1 give
		/// NewOrder 2; the two orders are exchanged, entries 2 and 3 are swapped, and node 3 is
		/// reinserted at 2.
		/// </summary>
		private void OnBtnOneUpDownClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
				return;
			if (TreeRoutePoints.SelectedNodes.Count != 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
				return;
			}
            // Only a point node can be moved; a selected document node gets the same prompt as a
            // wrong selection count.
            BaseRoutePlanPoint Point = TreeRoutePoints.SelectedNode.Tag as BaseRoutePlanPoint;
			if (Point == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
				return;
			}
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
            ButtonItem ButtonIt = sender as ButtonItem;
            if (ButtonIt == null)
                return;
            int DispDirection = (int)ButtonIt.Tag;
            int NewOrder = Point.PointOrder.Value + DispDirection;
            int OldOrder = Point.PointOrder.Value;
            // The first point cannot move up and the last cannot move down; such clicks are
            // silently ignored.
            if (NewOrder < 0 || NewOrder >= mCurrentPoints.Count)
                return;
			Point.PointOrder = NewOrder;
			mCurrentPoints[NewOrder].PointOrder = OldOrder;
			// Reversing a two-element range starting at the lower index swaps the pair, matching
			// the exchanged PointOrder values.
			mCurrentPoints.Reverse(Math.Min(NewOrder, OldOrder), 2);
			Node ChildNode = TreeRoutePoints.Nodes[OldOrder];
			TreeRoutePoints.Nodes.RemoveAt(OldOrder);
			TreeRoutePoints.Nodes.Insert(NewOrder, ChildNode);
			ClearRouteTrace(Plan);
			RefreshTree();
			// Reselecting the moved node lets repeated clicks keep moving the same point.
			TreeRoutePoints.SelectedNode = ChildNode;
			mPointsChanged = true;
		}

        /// <summary>
        /// Toggles the Anchor flag on every selected point node and updates its icon. Non-point
        /// nodes are skipped. Points with documents, or whose area has order type 0, use icons 3
        /// and 0 for anchored and free; other points use 5 and 4.
        /// </summary>
        private void OnBtnAnchorClick(object sender, EventArgs e)
        {
            if (TreeRoutePoints.SelectedNodes.Count < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToAnchor"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            if (!mEditMode)
            {
                if (!CanEditPoints())
                    return;
                SetEditState(true);
            }
            int RowCount = 0;
            foreach (Node ChildNode in TreeRoutePoints.SelectedNodes)
            {
                BaseRoutePlanPoint RPPoint = ChildNode.Tag as BaseRoutePlanPoint;
                if (RPPoint == null)
                    continue;
                RPPoint.Anchor = !RPPoint.Anchor;
                if(RPPoint.DocsList.Count > 0 || RPPoint.Area.IdOrderType == 0)
                    ChildNode.ImageIndex = RPPoint.Anchor ? 3 : 0;
                else
                    ChildNode.ImageIndex = RPPoint.Anchor ? 5 : 4;
                RowCount++;
            }
        }

		/// <summary>
		/// Makes the route start at the organisational unit's area and end at the vehicle carer's
		/// home area. Area1 starts from the configured owner area (-1 if unset) and is replaced by
		/// the IdArea of the selected vehicle owner's unit when that has one. Area2 comes from the
		/// carer's acronym.
		/// </summary>
		private void OnBItemAddBaseClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
			int Area1 = AGS.Config.GetValue("/Main/RoutePlan/OwnerArea", -1);
			int Area2 = -1;         // pole w WORKERS Acronim po znaku "_"
			#region wyszukiwanie ID obszaru z Acronimu pracownika
			if (ObjectList.SelectedVehicle > 0)
			{
				int OrgId = ObjectList.SelectedMOOwnerID;
                OrgUnitCache Cache = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
				if (Cache != null)
				{
                    OrgUnitObj OrgObj = Cache.TryGetItem(OrgId);
					if (OrgObj != null)
					{
						if (OrgObj.IdArea.HasValue)
							Area1 = OrgObj.IdArea.Value;
					}
				}
                MeasureObjectsCache Cache2 = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                if (Cache2 != null)
                {
                    MeasureObjectObj MoObj = Cache2.TryGetItem(ObjectList.SelectedVehicle);
                    if (MoObj != null && MoObj.IdCarer > 0)
                    {
                        WorkersCache Cache3 = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
                        if (Cache3 != null)
                        {
                            WorkerCacheObj WObj = Cache3.TryGetItem(MoObj.IdCarer);
                            if (WObj != null && WObj.Acronym.IndexOf("_") >= 0)
                            {
                                // Takes the text after the first underscore up to any next one,
                                // for example "ABC_125" gives 125. If parsing fails, TryParse
                                // leaves Area2 at 0, which passes the check below and is left to
                                // GetAreaNameInfo.
                                int.TryParse(WObj.Acronym.Split('_')[1], out Area2);
                            }
                        }
                    }
                }
			}
			#endregion
			// Both ends are required; missing either one stops the handler with an error message.
			if (Area1 == -1)
			{
				TorlafenMessageBox.Show("Nie zdefiniowano miejsca dla jednostki (Kartoteka jednostek organizacyjnych).", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}
			if (Area2 < 0)
			{
				TorlafenMessageBox.Show("Nie zdefiniowano miejsca \"dom pracownika\". Obszar powiązany z pracownikiem (opiekunem pojazdu) w kartotece pracowników (pole Akronim po znaku \"_\") ", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}
            BaseArea Obszar1 = null;
            BaseArea Obszar2 = null;
            // The home area is looked up first so its failure can report the ID that was not
            // found.
            if (!BaseDocsArea.GetAreaNameInfo(out Obszar2, Area2))
            {
                TorlafenMessageBox.Show(string.Format("Nie istnieje obszar - \"dom pracownika\". ID:{0}", Area2), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            if (BaseDocsArea.GetAreaNameInfo(out Obszar1, Area1))
            {
                if (Obszar1 != null)
                {
                    // An empty list gets both points. Otherwise the unit area is prepended only if
                    // the first point's area differs from it, and the home area is appended only
                    // if the last point's differs. Repeating the action therefore adds no
                    // duplicates.
                    if (mCurrentPoints.Count == 0)
                    {
                        mCurrentPoints.Add(CreatePoint(Obszar1));
                        mCurrentPoints.Add(CreatePoint(Obszar2));
                        mPointsChanged = true;
                    }
                    else
                    {
                        if (mCurrentPoints.Count > 0 && mCurrentPoints[0].Area != null && mCurrentPoints[0].Area.IdArea.Value != Area1)
                        {
                            mCurrentPoints.Insert(0, CreatePoint(Obszar1));
                            mPointsChanged = true;
                        }
                        if (mCurrentPoints.Count > 0 && mCurrentPoints[mCurrentPoints.Count - 1].Area != null && mCurrentPoints[mCurrentPoints.Count - 1].Area.IdArea.Value != Area2)
                        {
                            mCurrentPoints.Add(CreatePoint(Obszar2));
                            mPointsChanged = true;
                        }
                    }
                    // Renumbering keeps PointOrder equal to the list position after an insert at
                    // the front, which the move up and down handler depends on.
                    int Order = 0;
                    foreach (BaseRoutePlanPoint Point in mCurrentPoints)
                    {
                        Point.PointOrder = Order++;
                    }
                    ClearRouteTrace(Plan);
                    FillTree(Plan, mCurrentPoints);
                }
            }
			else
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoAreaID"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
			}
        }

		/// <summary>
		/// Appends one point, in order at the end, for each area picked in FChoiceArea. The tree
		/// and trace are touched only when at least one area was picked.
		/// </summary>
		private void OnBItemAddExistsClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
				return;
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
			FChoiceArea Form = new FChoiceArea(true);
			if (Form.ShowDialog() == DialogResult.OK)
			{
				foreach (BaseArea Area in Form.AreaLst)
				{
                    mCurrentPoints.Add(CreatePoint(Area));
				}
				if (Form.AreaLst.Count > 0)
				{
                    ClearRouteTrace(Plan);
					FillTree(Plan, mCurrentPoints);
					mPointsChanged = true;
				}
			}
			Form = null;
			GC.Collect();
		}

		/// <summary>
		/// Appends a single point for a newly defined address area from FNewAddressArea, if the
		/// dialog returns one.
		/// </summary>
		private void OnBItemAddNewClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
				return;
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
			FNewAddressArea Form = new FNewAddressArea(false);
			if (Form.ShowDialog() == DialogResult.OK)
			{
				if (Form.Area != null)
				{
					mCurrentPoints.Add(CreatePoint(Form.Area));
					ClearRouteTrace(Plan);
					FillTree(Plan, mCurrentPoints);
					mPointsChanged = true;
				}
			}
		}

        /// <summary>
        /// Reorders the points by OptimizeRoute, then traces the new order. InfoRun is sent before
        /// the work, and each exit after it sends InfoEnd, so a listener is not left in the running
        /// state. A null result from either step ends the handler.
        /// </summary>
        private void OnBtnOptimalizeCLick(object sender, EventArgs e)
        {
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
            if (Plan == null)
                return;
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoRun, ObjectCount));
                
			// The optimizer works from the point layer, so pending point edits are pushed into it
			// first.
			if (mPointsChanged)
				SetupPointLayer(Plan, mCurrentPoints);
            List<OptimizedPoint> OptLst = OptimizeRoute(Plan);
            if (OptLst == null)
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoEnd, ObjectCount));
                return;
            }
            #region Optymalizacja kolejnosci odwiedzania punktow obszarow
            // Position i of the new order is filled by GetPointOnPosition from the optimizer's
            // list and renumbered to i. The new list then replaces mCurrentPoints, and the layer
            // is rebuilt because the order changed.
            List<BaseRoutePlanPoint> NewPoints = new List<BaseRoutePlanPoint>();
            for (int i = 0; i < mCurrentPoints.Count; i++)
            {
                NewPoints.Add(GetPointOnPosition(i, OptLst));
                NewPoints[i].PointOrder = i;
            }
            mCurrentPoints = NewPoints;
            SetupPointLayer(Plan, mCurrentPoints);
            #endregion
            RouteInformation Info = TraceRoute(Plan);
            if (Info == null)
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoEnd, ObjectCount));
                return;
            }
			SetupRouteLayer(Plan, Info);
            // SetSegmentsData fills per-segment timing from the itinerary and returns the route's
            // end time. An end time later than Plan.StopTime produces a warning after the success
            // message.
            DateTime EndTime = SetSegmentsData(Plan, Info.Itinerary);
			FillTree(Plan, mCurrentPoints);
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoEnd, ObjectCount));
            TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningRouteOk"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
            if (EndTime > Plan.StopTime)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteTooLong"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
        }

		/// <summary>
		/// Traces the route along the current point order without reordering; otherwise it follows
		/// the same notify, layer, tree and end-time steps as optimize.
		/// </summary>
		private void OnBtnTraceClick(object sender, EventArgs e)
		{
			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
            if (Plan == null)
                return;
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoRun, ObjectCount));
			if (mPointsChanged)
				SetupPointLayer(Plan, mCurrentPoints);
			RouteInformation Info = TraceRoute(Plan);
			if (Info == null)
			{
				if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoEnd, ObjectCount));
                return;
			}
			SetupRouteLayer(Plan, Info);
			DateTime EndTime = SetSegmentsData(Plan, Info.Itinerary);
            FillTree(Plan, mCurrentPoints);
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.InfoEnd, ObjectCount));
            TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteOk"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
            if (EndTime > Plan.StopTime)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteTooLong"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
        }

        /// <summary>
        /// Opens the planner map with the plan's layers. Nothing happens when LayersLst is null or
        /// empty. A single layer is taken to mean no route trace yet: Yes traces one first, No
        /// opens the map without it, and Cancel stops.
        /// </summary>
        private void OnBtnMapClick(object sender, EventArgs e)
        {
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
            if (Plan == null)
                return;
			if (mPointsChanged)
				SetupPointLayer(Plan, mCurrentPoints);
			if (Plan.LayersLst != null && Plan.LayersLst.Count > 0)
			{
				if (Plan.LayersLst.Count == 1)
				{
                    DialogResult Ans = TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoTraceRoute"], LC.Localizer["Messages.Warning"], MessageBoxButtons.YesNoCancel, MessageBoxIconA.Information);
					if (Ans == DialogResult.Cancel)
						return;
					if (Ans == DialogResult.Yes)
					{
						RouteInformation RouteInfo = TraceRoute(Plan);
						SetupRouteLayer(Plan, RouteInfo);
					}
				}
                if (FormMessage != null)
                {
                    // The map opens only for users with access to FormRoutePlannerMap, and only if
                    // a FormMessage handler is attached to receive the ExecForm message.
                    if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
                    {
                        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return;
                    }
					FormMessage(this, new FormMessageArgs(2, EFormMessageType.ExecForm, Info.IdForm, FormMessageArgs.GetId((ushort)ERegisteredModules.modRoutePlanning, (ushort)ERegisteredForms.FormRoutePlannerMap), Plan.LayersLst));
                }
			}
        }

		/// <summary>
		/// Writes mCurrentPoints for the plan. Edit mode ends, the order list refreshes and the
		/// vehicle gets its planned icon only when SavePoints succeeds; on failure the edits stay
		/// pending.
		/// </summary>
		private void OnBItemSaveClick(object sender, EventArgs e)
		{
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
				return;
			if (!CanEditPoints())
				return;
			if (!RoutePlannerPoints.SavePoints(Plan, mCurrentPoints))
				return;
			SetEditState(false);
            RefreshOrder();
            AddCarPlannedIco(Plan.IdMO.Value);
		}

		/// <summary>
		/// Leaves edit mode and discards unsaved point edits by reloading the points from the
		/// database. With no plan selected the form content is simply cleared.
		/// </summary>
		private void OnBItemCancelClick(object sender, EventArgs e)
		{
			SetEditState(false);
            BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
			if (Plan == null)
			{
				ClearContent();
                RefreshOrder();
				return;
			}
			mCurrentPoints = GetPointsFromDB(Plan);
			FillTree(Plan, mCurrentPoints);
			SetupPointLayer(Plan, mCurrentPoints);
            RefreshOrder();
		}

		/// <summary>
		/// Preview, print and both exports build the same header and table from FillPrintHeader and
		/// FillPrintTable. Any exception is logged rather than shown.
		/// </summary>
		private void OnBtnPreviewClick(object sender, EventArgs e)
		{
            try
            {
                BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
                if (Plan == null)
                    return;

                MSRepViewHeader Header = FillPrintHeader(Plan);

                TableItem Table = FillPrintTable(Plan);
                RepPreviewForm Form = new RepPreviewForm(Table, Header);
                Form.ShowDialog();
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

		private void OnBtnPrintClick(object sender, EventArgs e)
		{
            try
            {
                BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
                if (Plan == null)
                    return;

                MSRepViewHeader Header = FillPrintHeader(Plan);

                TableItem Table = FillPrintTable(Plan);
                PrintByMSRepView Print = new PrintByMSRepView();
                Print.Print(Table, Header);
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
                BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
                if (Plan == null)
                    return;

                SaveFileDialog Dlg = new SaveFileDialog();
                Dlg.DefaultExt = "pdf";
                Dlg.Filter = "PDF file (*.pdf)| *.pdf";
                Dlg.RestoreDirectory = true;
                Dlg.Title = LC.Localizer["StdReports.SaveDialogTitle"];
                // The default name is the plan start date as yyyyMMdd, then "_ID" and the plan's
                // ID; StartTime and IdRoutePlanner must have values here.
                Dlg.FileName = string.Format("{0}_ID{1}", Plan.StartTime.Value.ToString("yyyyMMdd"), Plan.IdRoutePlanner.Value);
                if (Dlg.ShowDialog() == DialogResult.OK)
                {

                    MSRepViewHeader Header = FillPrintHeader(Plan);

                    TableItem Table = FillPrintTable(Plan);
                    ExportByMSRepView Export = new ExportByMSRepView();
                    Export.Export(Table, ExportType.PDF, Dlg.FileName, Header);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Same as the PDF export, but writes an XLS file.
        /// </summary>
        private void OnBtnExportXLSClick(object sender, EventArgs e)
        {
            try
            {
                BasePlanRoute Plan = PlanRouteList.SelectedBasePlanRoute;
                if (Plan == null)
                    return;

                SaveFileDialog Dlg = new SaveFileDialog();
                Dlg.DefaultExt = "xls";
                Dlg.Filter = "Excel file (*.xls)| *.xls";
                Dlg.RestoreDirectory = true;
                Dlg.Title = LC.Localizer["StdReports.SaveDialogTitle"];
                Dlg.FileName = string.Format("{0}_ID{1}", Plan.StartTime.Value.ToString("yyyyMMdd"), Plan.IdRoutePlanner.Value);
                if (Dlg.ShowDialog() == DialogResult.OK)
                {

                    MSRepViewHeader Header = FillPrintHeader(Plan);

                    TableItem Table = FillPrintTable(Plan);
                    ExportByMSRepView Export = new ExportByMSRepView();
                    Export.Export(Table, ExportType.XLS, Dlg.FileName, Header);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        #region obsługa menu podręcznego

        private void OnMIDocDetailsClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens FChangeDocState for the selected document rows, offering every state listed in
		/// ComboPlace. Any selected row whose Tag is not a BaseDelivDoc ends the handler silently.
		/// The order list is refreshed only on OK.
		/// </summary>
		private void OnMIChangeStateClick(object sender, EventArgs e)
		{
			if (TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}
			List<BaseDelivDoc> DocsList = new List<BaseDelivDoc>();
			foreach (Row Row in TableDocuments.SelectedItems)
			{
                BaseDelivDoc Doc = Row.Tag as BaseDelivDoc;
				if (Doc == null)
					return;
				DocsList.Add(Doc);
			}
			if (DocsList.Count == 0)
				return;
			List<DDSendStatesItem> DDItem = new List<DDSendStatesItem>();
			foreach (object Item in ComboPlace.Items)
			{
				DDItem.Add((DDSendStatesItem)Item);
			}
			FChangeDocState Form = new FChangeDocState(DocsList, DDItem);
			if (Form.ShowDialog() == DialogResult.OK)
			{
				RefreshOrder();
			}
		}
		
		/// <summary>
		/// Opens the area editor for exactly one selected contractor row. On OK the row is marked
		/// as having an area, and the first area's color is reset to SqlInt32.Null. The
		/// ErrAreaColor check in the move into route handler then no longer stops this contractor.
		/// </summary>
		private void OnMISetAreaClick(object sender, EventArgs e)
		{
			if (TableDocuments.SelectedItems.Length == 0 || TableDocuments.SelectedItems.Length > 1)
			{
				TorlafenMessageBox.Show("Zaznacz jeden wiersz", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}
			Row Row = TableDocuments.SelectedItems[0];
			LorranexContractor Contractor = Row.Tag as LorranexContractor;
			EditContrAreaForm Form = new EditContrAreaForm(Contractor);
			if (Form.ShowDialog() == DialogResult.OK)
			{
				Row.Cells[(int)DocsColumns.State].Image = mAreaImgList.Images[0];
                if (Contractor.AreasLst != null && Contractor.AreasLst.Count > 0)
                {
                    Contractor.AreasLst[0].AreaColor = SqlInt32.Null;
                }
			}
			GC.Collect();
		}

		#endregion
    }
}
