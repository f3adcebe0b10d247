/*
 * Toolbar and context-menu handlers for the route planning form. They move delivery documents
 * between the unplanned documents table and the route point tree, reorder, anchor and add points,
 * optimize or trace the route, open the map, save or revert, and print or export. Each editing
 * handler needs a selected route and enters edit mode through CanEditPoints and SetEditState(true)
 * if it is not already on. It then changes mCurrentPoints, mCurrentDocs, mRemoved and the tree,
 * clears the traced route and sets mPointsChanged so that map, trace and optimize rebuild the
 * point layer first. Save writes mCurrentPoints and leaves edit mode, cancel reloads the points
 * from the database, and the report handlers log exceptions instead of showing them.
 */
namespace Torlafen.RoutePlanning.Sollelio
{
	#region using

	using System;
	using System.Drawing;
	using System.Data.SqlTypes;
	using System.Drawing.Imaging;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using XPTable.Models;

	using DevComponents.DotNetBar;
	using DevComponents.AdvTree;
    using DevComponents.DotNetBar.Controls;

    using Torlafen.Kernel;
	using static Torlafen.Kernel.AGS;
	using Torlafen.Plugins;
	using Torlafen.LangTools;
	using Torlafen.BaseForms;
	using Torlafen.MapInterface;
    using Torlafen.MapControl;
	using Torlafen.Maps;
	using Torlafen.TrackAreas;
	using Torlafen.CommonComp;

	#endregion

	/// <summary>
	/// Store delivery documents to planning (planning route)
	/// </summary>
	public partial class FQuariraRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		#region Methods

		// Private Methods

		private void OnBtnUpClick(object sender, EventArgs e)
		{
			// Moves the selected rows of the documents table onto the route; nothing happens
			// without a selected route and at least one selected row.
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;

			if(TableDocuments.SelectedItems.Length == 0)
				return;
			
			// Edit mode is entered only if CanEditPoints allows it; if it refuses, the handler
			// returns before anything is changed.
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}

			// First pass only validates. A document with destination text but no resolved
			// destination area, or with no area and a contractor that has no areas, aborts the
			// whole move with a message, so a selection is never half moved.
			List<int> indexLst = new List<int>();
			for(int i = 0; i < TableDocuments.SelectedIndicies.Length; i++)
			{
				int index = TableDocuments.SelectedIndicies[i];
				BaseDelivDoc blDoc = (BaseDelivDoc)TableDocuments.TableModel.Rows[index].Tag;

				if(string.IsNullOrEmpty(blDoc.DestinationArea) && !string.IsNullOrEmpty(blDoc.Destination))
				{
					TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError1"], blDoc.Number.Trim(), blDoc.Destination.Trim()),
						LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return;
				}

				if (string.IsNullOrEmpty(blDoc.DestinationArea) && blDoc.Contractor.AreasCnt == 0)
				{
					TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError2"], blDoc.Number.Trim()),
						LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return;
				}
					
				indexLst.Add(index);
			}
			// Second pass runs only when every selected document passed, handing each to AddNewDoc
			// in selection order.
			for(int i = 0; i < indexLst.Count; i++)
			{
				BaseDelivDoc blDoc = (BaseDelivDoc)TableDocuments.TableModel.Rows[indexLst[i]].Tag;
				AddNewDoc(blDoc);
			}
			// Rows are removed from the highest index down so earlier removals don't shift rows
			// still to be removed; with rows 2 and 5 selected, removing 2 first would turn old row
			// 5 into row 4.
			indexLst.Sort();
			for(int i = indexLst.Count - 1; i >= 0; i--)			
				TableDocuments.TableModel.Rows.RemoveAt(indexLst[i]);
						
			ClearRouteTrace(blRoute);
			RefreshTree();
			// Optimize needs more than two top-level nodes, trace more than one and map at least
			// one, all with ActIndex above zero; with two points, trace and map are enabled but
			// optimize is not.
			BItemOptimalize.Enabled = ActIndex > 0 && this.TreeRoutePoints.Nodes.Count > 2;
			BItemTrace.Enabled = ActIndex > 0 && this.TreeRoutePoints.Nodes.Count > 1;
			BItemMap.Enabled = ActIndex > 0 && this.TreeRoutePoints.Nodes.Count > 0;
			mPointsChanged = true;
		}

		/// <summary>
		/// Takes the selected tree nodes off the route and returns their documents to the pool of
		/// unplanned documents.
		/// </summary>
		private void OnBtnDownClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;

			if (this.TreeRoutePoints.SelectedNodes.Count == 0)
				return;

			if (!mEditMode)
			{
				if (!CanEditPoints())
					return;
				SetEditState(true);
			}

			List<Node> removeLst = new List<Node>();
			// The send-state filter chosen in the combo; a removed document reappears in the table
			// only if its state, after the reset below, equals this filter.
			DDSendStatesItem ddSendState = ComboDocSendState.SelectedItem as DDSendStatesItem;
			foreach (Node nd in this.TreeRoutePoints.SelectedNodes)
			{
				// A document node is detached from its parent point and reset to NeOtvazhen unless
				// it is RealOtvazka. It is recorded in mRemoved for saving, dropped from
				// mCurrentDocs, and its value is subtracted from the point's Area.Value.
				if (nd.Tag is BaseDelivDoc)
				{
					BaseDelivDoc dDoc = (BaseDelivDoc)(nd.Tag);
					BaseRoutePlanPoint point = (BaseRoutePlanPoint)nd.Parent.Tag;
					point.DocsList.Remove(dDoc);
					if (dDoc.IdSendState.Value != (int)DataTypes.DeliveryDocSendStates.RealOtvazka)
						dDoc.IdSendState = (SqlInt32)(int)DataTypes.DeliveryDocSendStates.NeOtvazhen;
					mRemoved.Add(dDoc);
					if (dDoc.IdSendState.Value == (int)ddSendState.State)
						AddDocument(dDoc);
					mCurrentDocs.Remove(dDoc.IdDeliveryDocument.Value);
					if (!dDoc.Value.IsNull)
						point.Area.Value -= Convert.ToDouble(dDoc.Value.Value);
					// A point left without documents is removed too, together with its parent
					// node, so the tree holds no empty document points.
					if (point.DocsList.Count == 0)
					{
						mCurrentPoints.Remove(point);
						removeLst.Add(nd.Parent);
					}
				}
				else if (nd.Tag is BaseRoutePlanPoint)
				{
					// A point node releases all its documents the same way, but Area.Value is not
					// adjusted because the whole point goes.
					BaseRoutePlanPoint point = (BaseRoutePlanPoint)nd.Tag;
					foreach (BaseDelivDoc dDoc in point.DocsList)
					{
						mRemoved.Add(dDoc);
						if (dDoc.IdSendState.Value != (int)DataTypes.DeliveryDocSendStates.RealOtvazka)
							dDoc.IdSendState = (SqlInt32)(int)DataTypes.DeliveryDocSendStates.NeOtvazhen;
						if (dDoc.IdSendState.Value == (int)ddSendState.State)
							AddDocument(dDoc);
						mCurrentDocs.Remove(dDoc.IdDeliveryDocument.Value);
					}
					mCurrentPoints.Remove(point);
				}
				// The selected node itself is always queued for removal, whichever kind it is.
				removeLst.Add(nd);
			}
			// Nodes are detached only after the loop, so the selection collection is not changed
			// while it is being enumerated; child nodes leave their parent and top-level nodes
			// leave the tree.
			foreach (Node nd in removeLst)
			{
				if (nd.Parent != null)
					nd.Parent.Nodes.Remove(nd);
				else
					TreeRoutePoints.Nodes.Remove(nd);
			}

			ClearRouteTrace(blRoute);
			RefreshTree();
			BItemOptimalize.Enabled = ActIndex > 0 && this.TreeRoutePoints.Nodes.Count > 2;
			BItemTrace.Enabled = ActIndex > 0 && this.TreeRoutePoints.Nodes.Count > 1;
			BItemMap.Enabled = ActIndex > 0 && this.TreeRoutePoints.Nodes.Count > 0;
			mPointsChanged = true;
		}

		/// <summary>
		/// Swaps one selected point with a neighbour, using the signed offset stored in the clicked
		/// button's Tag.
		/// </summary>
		private void OnBtnOneUpDownClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;

			if (this.TreeRoutePoints.SelectedNodes.Count != 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"], LC.Localizer["Messages.Info"],
					MessageBoxButtons.OK, MessageBoxIconA.Info);
				return;
			}

			// Only a point node can be moved; a selected document node gets the same hint as a
			// wrong selection count.
			BaseRoutePlanPoint uRoutePoint = this.TreeRoutePoints.SelectedNode.Tag as BaseRoutePlanPoint;
			if (uRoutePoint == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"], LC.Localizer["Messages.Info"],
					MessageBoxButtons.OK, MessageBoxIconA.Info);
				return;
			}

			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}

			ButtonItem button = sender as ButtonItem;
			if(button == null)
				return;

			// PointOrder must equal the point's position in mCurrentPoints and in the top-level
			// tree nodes. For example, order 3 with shift -1 gives index1 2 and index2 3, and both
			// points swap places in the list and in the tree.
			int shift = (int)(button.Tag);
			int index1 = uRoutePoint.PointOrder.Value + shift;
			int index2 = uRoutePoint.PointOrder.Value;
			// Moving the first point up or the last point down falls outside the list and is
			// ignored.
			if(index1 < 0 || index1 >= this.mCurrentPoints.Count)
				return;

			uRoutePoint.PointOrder = (SqlInt32)index1;
			// The neighbour is read at index1 before the list is reordered, so it still is the
			// point being displaced.
			this.mCurrentPoints[index1].PointOrder = (SqlInt32)index2;

			// Reversing the two-element range starting at the lower index swaps the adjacent
			// entries.
			mCurrentPoints.Reverse(Math.Min(index1, index2), 2);

			Node nd = TreeRoutePoints.Nodes[index2];
			TreeRoutePoints.Nodes.RemoveAt(index2);
			TreeRoutePoints.Nodes.Insert(index1, nd);

			ClearRouteTrace(blRoute);
			RefreshTree();

			// Reselecting the moved node lets repeated clicks keep moving the same point.
			TreeRoutePoints.SelectedNode = nd;
			mPointsChanged = true;
		}

		/// <summary>
		/// Toggles the Anchor flag of every selected point node; selected document nodes are
		/// skipped.
		/// </summary>
		private void OnBtnAnchorClick(object sender, EventArgs e)
		{
			if (this.TreeRoutePoints.SelectedNodes.Count < 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToAnchor"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}

			int countAnchored = 0;
			foreach (Node nd in this.TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint point = nd.Tag as BaseRoutePlanPoint;
				if (point != null)
				{
					point.Anchor = !point.Anchor;

					// Points with documents, or whose area has IdOrderType 0, use images 0 and 3
					// (plain and anchored); other points use 4 and 5.
					if (point.DocsList.Count > 0 || point.Area.IdOrderType == 0)
						nd.ImageIndex = point.Anchor ? 3 : 0;
					else nd.ImageIndex = point.Anchor ? 5 : 4;
					countAnchored++;
				}
			}
		}

		/// <summary>
		/// Puts the chosen base area at both ends of the route, so the route starts and ends there.
		/// </summary>
		private void OnBItemAddBaseClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;
			
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}
			
			FChoiceArea frm = new FChoiceArea(false);
			if(frm.ShowDialog() == DialogResult.OK && frm.Area != null)
			{
				this.mCurrentPoints.Insert(0, CreatePoint(frm.Area));
				this.mCurrentPoints.Add(CreatePoint(frm.Area));
				// All points are renumbered from zero after the two inserts; three existing points
				// become five with orders 0 to 4.
				int pointOrder = 0;
				foreach(BaseRoutePlanPoint point in this.mCurrentPoints)
					point.PointOrder = (SqlInt32)(pointOrder++);
				
				ClearRouteTrace(blRoute);
				FillTree(blRoute, mCurrentPoints);
				mPointsChanged = true;
			}
			frm = null;
			GC.Collect();
		}

		/// <summary>
		/// Appends one point for each area chosen in the multi-select dialog.
		/// </summary>
		private void OnBItemAddExistsClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;
			
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}
			
			FChoiceArea frm = new FChoiceArea(true);
			if(frm.ShowDialog() == DialogResult.OK)
			{
				foreach(BaseArea area in frm.AreaLst)
					mCurrentPoints.Add(CreatePoint(area));
				
				// The tree and the trace are refreshed only if at least one area was chosen.
				if(frm.AreaLst.Count > 0)
				{
					ClearRouteTrace(blRoute);
					FillTree(blRoute, mCurrentPoints);
					mPointsChanged = true;
				}
			}
			frm = null;
			GC.Collect();
		}

		/// <summary>
		/// Appends a point for a newly entered address area.
		/// </summary>
		private void OnBItemAddNewClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;
			
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}
			
			FNewAddressArea frm = new FNewAddressArea(false);
			if(frm.ShowDialog() == DialogResult.OK && frm.Area != null)
			{
				mCurrentPoints.Add(CreatePoint(frm.Area));
				ClearRouteTrace(blRoute);
				FillTree(blRoute, mCurrentPoints);
				mPointsChanged = true;
			}
		}

		/// <summary>
		/// Reorders the points by route optimization, then traces the new order.
		/// </summary>
		private void OnBtnOptimalizeCLick(object sender, EventArgs e)
		{
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;
			
			// Activity is signalled after the edit-mode and route checks; every later exit signals
			// NoActivity again so the busy state is cleared.
			if(ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Activity, ObjectCount));

			// The point layer is rebuilt first when points changed, so it matches mCurrentPoints
			// before OptimizeRoute runs.
			if(mPointsChanged)
				SetupPointLayer(blRoute, this.mCurrentPoints);
			List<OptimizedPoint> optMnglst = OptimizeRoute(blRoute);
			if(optMnglst == null)
			{
				if(ContentNotify != null)
					ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.NoActivity, ObjectCount));
				return;
			}

			// For each position i, GetPointOnPosition picks the point the optimizer placed there,
			// and PointOrder is renumbered to i before the list is replaced.
			List<BaseRoutePlanPoint> optLst = new List<BaseRoutePlanPoint>();
			for(int i = 0; i < this.mCurrentPoints.Count; i++)
			{
				optLst.Add(GetPointOnPosition(i, optMnglst));
				optLst[i].PointOrder = (SqlInt32)i;
			}
				
			mCurrentPoints = optLst;
			// The layer is rebuilt with the new order before tracing so the trace follows it.
			SetupPointLayer(blRoute, mCurrentPoints);

			RouteInformation inform = TraceRoute(blRoute);
			if(inform == null)
			{
				if(ContentNotify != null)
					ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.NoActivity, ObjectCount));
				return;
			}
			
			SetupRouteLayer(blRoute, inform);
			// The SqlDateTime from SetSegmentsData is compared with the route's StopTime; a later
			// value triggers a warning after the success message.
			SqlDateTime routeLen = SetSegmentsData(blRoute, inform.Itinerary);
			FillTree(blRoute, mCurrentPoints);
			if(ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.NoActivity, ObjectCount));
			TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningRouteOk"], LC.Localizer["Messages.Info"],
				MessageBoxButtons.OK, MessageBoxIconA.Info);
			if(routeLen > blRoute.StopTime)
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteTooLong"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
		}

		/// <summary>
		/// Traces the current point order without reordering; otherwise it follows the same steps
		/// and notifications as optimize.
		/// </summary>
		private void OnBtnTraceClick(object sender, EventArgs e)
		{
			if(!mEditMode)
			{
				if(!CanEditPoints())
					return;
				SetEditState(true);
			}
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;

			if(ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Activity, ObjectCount));

			if(mPointsChanged)
				SetupPointLayer(blRoute, this.mCurrentPoints);
			RouteInformation inform = TraceRoute(blRoute);
			if(inform == null)
			{
				if(ContentNotify != null)
					ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.NoActivity, ObjectCount));
				return;
			}
			SetupRouteLayer(blRoute, inform);
			SqlDateTime routeLen = SetSegmentsData(blRoute, inform.Itinerary);

			FillTree(blRoute, mCurrentPoints);
			if(ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.NoActivity, ObjectCount));
			TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteOk"], LC.Localizer["Messages.Info"],
				MessageBoxButtons.OK, MessageBoxIconA.Info);
			if(routeLen > blRoute.StopTime)
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RouteTooLong"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
		}

		/// <summary>
		/// Opens the route on the map form. This is the one map-related handler that works outside
		/// edit mode.
		/// </summary>
		private void OnBtnMapClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;
			if(this.mPointsChanged)
				this.SetupPointLayer(blRoute, mCurrentPoints);

			// With exactly one layer the user is told the route isn't traced: Cancel aborts, Yes
			// traces and adds the route layer, and No opens the map with the existing layer.
			if(blRoute.LayersLst != null && blRoute.LayersLst.Count > 0)
			{
				if(blRoute.LayersLst.Count == 1)
				{
					DialogResult dResult = TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoTraceRoute"], LC.Localizer["Messages.Warning"],
						MessageBoxButtons.YesNoCancel, MessageBoxIconA.Info);
					if(dResult == DialogResult.Cancel)
						return;
					if(dResult == DialogResult.Yes)
					{
						RouteInformation inform = TraceRoute(blRoute);
						this.SetupRouteLayer(blRoute, inform);
					}
				}
				// The map form is requested through FormMessage only when the user may access
				// FormRoutePlannerMap, and the layer list is passed along; without a FormMessage
				// subscriber nothing opens.
				if(FormMessage != null)
				{
					if(!Glob.User.AccessToForm("FormRoutePlannerMap"))
					{
						TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
							MessageBoxButtons.OK, MessageBoxIconA.Error);
						return;
					}
					else
					FormMessage(this, new FormMessageArgs(2, EFormMessageType.ShowForm, Info.IdForm,
						FormMessageArgs.GetId((ushort)ERegisteredModules.modRoutePlanning, (ushort)RoutePlanning.ERegisteredForms.FormRoutePlannerMap), blRoute.LayersLst));
				}
			}
		}

		/// <summary>
		/// Saves the route's points. CanEditPoints is checked even outside edit mode.
		/// </summary>
		private void OnBItemSaveClick(object sender, EventArgs e)
		{
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			if(blRoute == null)
				return;
			
			if(!CanEditPoints())
				return;
			
			// If saving fails, edit mode and mRemoved stay as they are, so the user can retry or
			// cancel.
			if(!RoutePlannerPoints.SavePoints(blRoute, mCurrentPoints))
				return;
			
			mRemoved.Clear();
			SetEditState(false);
			RefreshOrder();
		}

		/// <summary>
		/// Leaves edit mode and discards removals, then reloads the points from the database and
		/// rebuilds the tree and the point layer.
		/// </summary>
		private void OnBItemCancelClick(object sender, EventArgs e)
		{
			SetEditState(false);
			mRemoved.Clear();
			BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
			// Without a selected route the form content is cleared instead of reloaded.
			if(blRoute == null)
			{
				ClearContent();
				RefreshOrder();
				return;
			}
			mCurrentPoints = RoutePlannerPoints.GetPointsFromDB(blRoute);
			FillTree(blRoute, mCurrentPoints);
			SetupPointLayer(blRoute, this.mCurrentPoints);
			RefreshOrder();
		}

		/// <summary>
		/// Print preview of the route report; any exception is logged, not shown.
		/// </summary>
		private void OnBtnPreviewClick(object sender, EventArgs e)
		{
			try
			{
				BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
				if(blRoute == null)
					return;
				MSRepViewHeader printHeader = FillPrintHeader(blRoute);
				new Torlafen.CommonComp.RepPreviewForm(FillPrintTable(blRoute), printHeader).ShowDialog();
			}
			catch(Exception err)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
			}
		}

		/// <summary>
		/// Sends the same report straight to printing, with the same logging of errors.
		/// </summary>
		private void OnBtnPrintClick(object sender, EventArgs e)
		{
			try
			{
				BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
				if(blRoute == null)
					return;
				MSRepViewHeader printHeader = FillPrintHeader(blRoute);
				new Torlafen.CommonComp.PrintByMSRepView().Print(FillPrintTable(blRoute), printHeader);
			}
			catch(Exception err)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
			}
		}

		/// <summary>
		/// Exports the route report to a PDF file chosen by the user.
		/// </summary>
		private void OnBtnExportPDFClick(object sender, EventArgs e)
		{
			try
			{
				BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
				if(blRoute == null)
					return;
				SaveFileDialog saveFile = new SaveFileDialog();
				saveFile.DefaultExt = "pdf";
				saveFile.Filter = "PDF file (*.pdf)| *.pdf";
				saveFile.RestoreDirectory = true;
				saveFile.Title = LC.Localizer["StdReports.SaveDialogTitle"];
				// Default name is the start date as yyyyMMdd, then _ID and the route id; route 42
				// gives <yyyyMMdd>_ID42.
				saveFile.FileName = string.Format("{0}_ID{1}", blRoute.StartTime.Value.ToString("yyyyMMdd"), blRoute.IdRoutePlanner.Value);
				if(saveFile.ShowDialog() == DialogResult.OK)
				{
					MSRepViewHeader printHeader = FillPrintHeader(blRoute);
					new Torlafen.CommonComp.ExportByMSRepView().Export(FillPrintTable(blRoute),
					    Torlafen.CommonComp.ExportType.PDF, saveFile.FileName, printHeader);
				}
			}
			catch(Exception err)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
			}
		}

		/// <summary>
		/// Same export as PDF but as an Excel file with the same default name.
		/// </summary>
		private void OnBtnExportXLSClick(object sender, EventArgs e)
		{
			try
			{
				BasePlanRoute blRoute = this.PlanRouteList.SelectedBasePlanRoute;
				if(blRoute == null)
					return;
				SaveFileDialog saveFile = new SaveFileDialog();
				saveFile.DefaultExt = "xls";
				saveFile.Filter = "Excel file (*.xls)| *.xls";
				saveFile.RestoreDirectory = true;
				saveFile.Title = LC.Localizer["StdReports.SaveDialogTitle"];
				saveFile.FileName = string.Format("{0}_ID{1}", blRoute.StartTime.Value.ToString("yyyyMMdd"), blRoute.IdRoutePlanner.Value);
				if(saveFile.ShowDialog() == DialogResult.OK)
				{
					MSRepViewHeader printHeader = FillPrintHeader(blRoute);
					new Torlafen.CommonComp.ExportByMSRepView().Export(FillPrintTable(blRoute),
					    Torlafen.CommonComp.ExportType.Excel, saveFile.FileName, printHeader);
				}
			}
			catch(Exception err)
			{
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, err);
			}
		}

		private void OnMIDocDetailsClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens the state-change dialog for the selected table documents; the combo's send states
		/// are the choices offered.
		/// </summary>
		private void OnMIChangeStateClick(object sender, EventArgs e)
		{
			if(this.TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return ;
			}
			List<BaseDelivDoc> frmDocsLst = new List<BaseDelivDoc>();
			foreach(Row row in this.TableDocuments.SelectedItems)
			{
				BaseDelivDoc blDoc = row.Tag as BaseDelivDoc;
				// A selected row without a document tag cancels the whole action.
				if(blDoc == null)
					return;
				frmDocsLst.Add(blDoc);
			}
			if(frmDocsLst.Count == 0)
				return;
			List<DDSendStatesItem> vals = new List<DDSendStatesItem>();
			foreach(DDSendStatesItem item in this.ComboDocSendState.Items)
				vals.Add(item);
			FChangeDocState frm = new FChangeDocState(frmDocsLst, vals);
			if(frm.ShowDialog() == DialogResult.OK)
			{
				// The table is reloaded only when the dialog is confirmed.
				RefreshOrder();
			}
			return;
		}

		/// <summary>
		/// Assigns one destination area to the selected documents, both in the database and in
		/// their table rows.
		/// </summary>
		private void OnMISetAreaClick(object sender, EventArgs e)
		{
			if(this.TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return ;
			}
			List<BaseDelivDoc> blDocsLst = new List<BaseDelivDoc>();
			List<int> contractorsLst = new List<int>();
			foreach(Row row in this.TableDocuments.SelectedItems)
			{
				BaseDelivDoc blDoc = row.Tag as BaseDelivDoc;
				if(blDoc == null)
					return;
				blDocsLst.Add(blDoc);
				// Distinct contractor ids are collected; documents of more than one contractor
				// need the user's confirmation.
				if(!contractorsLst.Contains(blDoc.Contractor.IdContractor.Value))
					contractorsLst.Add(blDoc.Contractor.IdContractor.Value);
			}
			if(this.TableDocuments.SelectedItems.Length > 0 && contractorsLst.Count > 1)
			{
				DialogResult result = TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ToManyContr"], LC.Localizer["Messages.Question"],
					MessageBoxButtons.YesNo, MessageBoxIconA.Question);
				if(result != DialogResult.Yes)
					return;
			}
			if(blDocsLst.Count == 0)
				return;
			// The contractor area ids from the database limit the dialog's choices and are passed
			// on to the update.
			List<int> areaIdCntrs = BaseDelivDoc.ContrAreasFromDB(blDocsLst);
			FChoiceArea frm = new FChoiceArea(areaIdCntrs);
			if(frm.ShowDialog() == DialogResult.OK)
			{
				// Rows are updated only after the database update succeeds; otherwise the table is
				// left unchanged.
				if(!BaseDelivDoc.UpdadeDestAreas(blDocsLst, areaIdCntrs, frm.Area.IdArea.Value))
					return;
				foreach(Row row in this.TableDocuments.SelectedItems)
				{
					BaseDelivDoc blDoc = row.Tag as BaseDelivDoc;
					if(blDoc != null)
					{
						blDoc.IdArea = new SqlInt32(frm.Area.IdArea.Value);
						// DestinationArea becomes the trimmed area name, a semicolon and the area
						// info.
						blDoc.DestinationArea = string.Format("{0}; {1}", frm.Area.Name.Trim(), frm.Area.Info);
						row.Cells[7].Image = mAreaImgList.Images[0];
						// Cells 8 to 10 take the first three non-empty parts of Info split on
						// semicolons, blank when missing; Info "A;;B" gives A, B and an empty cell
						// 10.
						string[] infoTab = frm.Area.Info.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
						if(infoTab.Length > 0)
							row.Cells[8].Text = infoTab[0];
						else
							row.Cells[8].Text = "";
						if(infoTab.Length > 1)
							row.Cells[9].Text = infoTab[1];
						else
							row.Cells[9].Text = "";
						if(infoTab.Length > 2)
							row.Cells[10].Text = infoTab[2];
						else
							row.Cells[10].Text = "";
					}
				}
			}
			frm = null;
			GC.Collect();
			return;
		}
		#endregion Methods 
	}
}
