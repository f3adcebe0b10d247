/*
 * Plans the order of stops in a route plan and shows the results on maps, and sends selected
 * delivery documents to map forms. BItemOpt_Click either has the map source optimize the whole
 * route, or, when interior points are anchored, runs AnchorOpt segment by segment and then lets
 * BItemOrder_Click calculate the route in the resulting order. Both paths reorder mRoutePoints by
 * sorting on OptIdx, rebuild the selected plan's points layer and route layer, and call
 * SetSegmentsData to fill per-point distances and times from the itinerary. After success,
 * mClearSegments is cleared and the save and map buttons are enabled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;
using System.Windows.Forms;
using Torlafen.BaseForms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.ConfigTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using FentaTo.Log;
using XPTable.Events;
using XPTable.Models;

namespace Torlafen.RoutePlanning
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		#region events

		/// <summary>
		/// Builds one layer from the selected document rows and sends it to the route planner map
		/// form. Documents whose map object FindMapObject2 already finds in the layer only add a
		/// line to that object's CarDesc, so idx counts distinct objects, not documents.
		/// </summary>
		private void MILocalizeDocOnMap_Click(object sender, EventArgs e)
		{
			LayersList llst = new LayersList();
			Layer l = new Layer();

			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Start));

			l.LayerName = string.Format("Dokumenty");
			l.LayerDesc = string.Format("Nieprzydzielone dokumenty");

			BaseArea area = null;
			if (!(AGS.CacheMgr.GetCache(CardFiles.Area) is AreaCache))
				return;

			int idx = 1;
			foreach (Row r in TableDocuments.SelectedItems)
			{
				// Reset for each row, so a document that resolves no area does not reuse the
				// previous document's area.
				area = null;
				BaseDelivDoc doc = r.Tag as BaseDelivDoc;

				if (doc == null)
					continue;

				// A document without its own area falls back to its contractor's area only when
				// the contractor has exactly one. For example, a null IdArea with AreasCnt of 2
				// leaves area null, and the row is skipped below.
				if (doc.IdArea.IsNull && doc.Contractor.AreasCnt == 1)
					if (!GetContractorArea(doc, out area))
						continue;
				if (!doc.IdArea.IsNull)
				{
					if (!BaseDocsArea.GetAreaNameInfo(out area, doc.IdArea))
						continue;
				}

				if (area == null)
					continue;

				MapObject publicObj;

				MapObject o = CreateMapObj(doc, System.Drawing.Color.Green,
					System.Drawing.Color.FromArgb(160, System.Drawing.Color.LightGreen), idx, area);

				// The appended line uses the same format as the CarDesc that CreateMapObj sets for
				// a document, so merged objects list one line per document.
				if ((publicObj = l.FindMapObject2(o)) != null)
					publicObj.CarDesc += string.Format("•{0,-16} {1,10} PLN,\n",
						doc.Number.Trim(), doc.Value);
				else
				{
					l.Add(o);
					idx++;
				}
			}

			llst.Add(l);

			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Finish));

			if (FormMessage == null) return;

			// The layer is built before the privilege check, so a user without access still sees
			// the Start and Finish notifications.
			if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
			{
				TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			FormMessage(this, new FormMessageArgs(0, EFormMessageType.DataMessage,
				Info.IdForm, FormMessageArgs.GetId(8500, 8502), llst));
		}

		/// <summary>
		/// Sends one area to the client areas map form. The loop stops at the first selected
		/// document that either has an IdArea or belongs to a contractor with exactly one area. If
		/// no row qualifies, area stays null and is still sent.
		/// </summary>
		private void MIGoToAreaFromDocsLst_Click(object sender, EventArgs e)
		{
			BaseArea area = null;

			foreach (Row r in TableDocuments.SelectedItems)
			{
				BaseDelivDoc doc = r.Tag as BaseDelivDoc;
				if (doc == null)
					continue;

				if (doc.IdArea.IsNull && doc.Contractor.AreasCnt == 1)
				{
					// The return value is ignored, so area is whatever GetContractorArea leaves in
					// it.
					GetContractorArea(doc, out area);
					break;
				}

				if (!doc.IdArea.IsNull)
				{
					// Only the id is filled in, because the receiving form gets the area object as
					// it is.
					area = new BaseArea { IdArea = new SqlInt32(doc.IdArea.Value) };
					break;
				}
			}

			FormInfo fi = AGS.GetFormByName("FormClientAreasMap");
			if (fi == null)
				return;

			if (FormMessage == null) return;

			if (!AGS.Glob.User.HasAccessToForm(fi))
			{
				TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			FormMessage(this, new FormMessageArgs(-1, EFormMessageType.DataMessage,
								Info.IdForm, FormMessageArgs.GetId(7000, (ushort)fi.IdForm), area));
		}

		#endregion events

		#region private functions

		/// <summary>
		/// Writes each point's current position into OptIdx as a side effect. During AnchorOpt,
		/// points outside optimized segments keep these values, so the later sort leaves them in
		/// place. Returns true only for at least 4 points with an anchor that is not the first or
		/// last point. With 5 points, an anchor at index 2 gives true, while anchors only at index
		/// 0 or 4 give false.
		/// </summary>
		private bool CheckAnchors()
		{
			int anchCnt = 0;
			BaseRoutePlanPoint pt;

			int listCnt = mRoutePoints.Count;
			if (listCnt < 4)
				return false;
			for (int i = 0; i < listCnt; i++)
			{
				pt = mRoutePoints[i];
				pt.OptIdx = i;
				if (i != 0 && i != listCnt - 1 && pt.Anchor)
					anchCnt++;
			}

			return anchCnt > 0 ? true : false;
		}

		/// <summary>
		/// Splits the route at anchored points and the last point, then optimizes each piece
		/// separately. The closing point of one piece starts the next, so every anchor stays fixed.
		/// A piece is sent to OptimizeSegment only when stop - start &gt; 2, meaning at least 4
		/// points. With 6 points and an anchor at 2, piece 0..2 (difference 2) is kept as is, and
		/// piece 2..5 (difference 3) is optimized with offset 2.
		/// </summary>
		private void AnchorOpt()
		{
			List<PositionPoint> lst = new List<PositionPoint>();
			BaseRoutePlanPoint pt;

			int listCnt = mRoutePoints.Count;
			int start = 0;
			int stop = 0;

			AGS.CacheMgr.GetCache(CardFiles.Area, CacheRefreshType.Strong);

			for (int i = 0; i < listCnt; i++)
			{
				pt = mRoutePoints[i];
				// The map object is built only to obtain the area's center position for the
				// optimizer.
				MapObject o = CreateMapObj(pt, System.Drawing.Color.Red, System.Drawing.Color.LightGreen, i, 0);
				lst.Add(o.GetCenterObject());

				if (i == 0)
					start = 0;
				else if (i == listCnt - 1 || pt.Anchor)
				{
					stop = i;
					if (Math.Abs(stop - start) > 2)
					{
						RouteOptimized routeOpt = mMapSource.OptimizeSegment(lst);

						if (routeOpt.Result != OptimizeResult.OptimizeOk)
						{
							TorlafenMessageBox.Show("Error OptimizeRoute()");
							return;
						}
						// Sorting here reorders points only inside start..stop. Later indices keep
						// the OptIdx from CheckAnchors, so the loop can go on reading
						// mRoutePoints[i].
						ChangeListElemsSegment(routeOpt.OptimiezedPoints, start);
					}

					start = stop;
					// Keeps the closing point as the first position of the next segment's list.
					PositionPoint p = new PositionPoint(lst[lst.Count - 1].Longitude,
						lst[lst.Count - 1].Latitude);
					lst.Clear();
					lst.Add(p);
				}
			}
			lst.Clear();
		}

		private void BItemOpt_Click(object sender, EventArgs e)
		{
			BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;
			if (plan == null)
				return;

			// With 2 or 3 points, CheckAnchors returns false, so the whole-route optimization
			// below is used.
			if (mRoutePoints.Count < 2)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningTooLitllePts"], LC.Localizer["Messages.Warning"],
							MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}

			if (CheckAnchors())
			{
				AnchorOpt();
				// The anchored path relies on BItemOrder_Click to calculate the route, build the
				// layers and set segment data in the new order.
				BItemOrder_Click(sender, e);
				return;
			}

			Layer l = new Layer();
			string measureObjName = "";
			MeasureObjectObj mo =
								((MeasureObjectsCache)AGS.CacheMgr.GetCache(CardFiles.MeasureObjects)).GetItem(plan.IdMO.Value);

			if (mo != null)
				measureObjName = string.Format("{0}; {1}", mo.RefName, mo.Name);

			l.LayerName = string.Format("Punkty {0}", plan.Name);
			l.LayerDesc = string.Format("{0}, {1}", measureObjName,
										plan.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));

			List<PositionPoint> lst = new List<PositionPoint>();

			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Start));

			int idx = 1;
			AGS.CacheMgr.GetCache(CardFiles.Area, CacheRefreshType.Strong);
			// This first pass only collects center positions. Objects are rebuilt after
			// reordering, so their numbers follow the optimized order.
			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				MapObject o = CreateMapObj(pt, System.Drawing.Color.Red,
					System.Drawing.Color.FromArgb(160, System.Drawing.Color.LightGreen), idx++, 0);
				lst.Add(o.GetCenterObject());
			}

			RouteOptimized routeOpt = mMapSource.OptimizeRoute(lst);

			if (routeOpt.Result != OptimizeResult.OptimizeOk)
			{
				TorlafenMessageBox.Show("Error OptimizeRoute()");
				return;
			}

			// OptimiezedPoints maps each input position, in mRoutePoints order, to its place in
			// the optimized route.
			ChangeListElems(routeOpt.OptimiezedPoints);

			idx = 1;
			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				MapObject o = CreateMapObj(pt, System.Drawing.Color.Red,
					System.Drawing.Color.FromArgb(160, System.Drawing.Color.LightGreen), idx++, 0);
				l.Add(o);
			}

			// Replaces the plan's layers with the points layer followed by the route layer added
			// below.
			plan.LayersClear();
			plan.LayersLst.Add(l);

			//Segment Layer
			Layer lSeg = new Layer();
			lSeg.LayerName = string.Format("Trasa {0}", plan.Name);
			lSeg.LayerDesc = string.Format("{0}, {1}", measureObjName,
										plan.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));

			Route seg = new Route { Color = System.Drawing.Color.Blue, Visible = true, Name = plan.Name,
								CarRefNr = plan.Name, Desc = string.Format("{0}, {1}", measureObjName,
										plan.StartTime.Value.ToString("yyyy-MM-dd hh:mm")),
								FrameVisible = true, Tag = EFrameTypeRoutePlan.None,
								ColorFont = System.Drawing.Color.Black };
			seg.FrameRenderer = new RoutePlanFrameRenderer(seg);

			foreach (PositionPoint p in routeOpt.RouteInfo.Representation)
				seg.AddPoint().SetLonLat(p.Longitude, p.Latitude);

			lSeg.Add(seg);
			plan.LayersLst.Add(lSeg);

			// Returns the computed arrival at the last assigned point. If this is later than the
			// plan's StopTime, a warning is shown after the success message.
			DateTime? stopTime = SetSegmentsData(routeOpt.RouteInfo.Itinerary);

			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Finish));
			TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningOk"], LC.Localizer["Messages.Info"],
								MessageBoxButtons.OK, MessageBoxIconA.Info);

			if (stopTime.HasValue && stopTime.Value > plan.StopTime)
				TorlafenMessageBox.Show(
					string.Format(LC.Localizer["RoutePlan.BedStopTime"], stopTime.Value.ToLocalTime().ToString()),
					LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);

			mClearSegments = false;
			BItemSave.Enabled = true;
			BItemMap.Enabled = true;
		}

		private void ChangeListElemsSegment(List<OptimizedPoint> opList, int idxOffset)
		{
			int srcIdx = 0;
			foreach (OptimizedPoint op in opList)
			{
				// The optimizer's indices are relative to the segment, so the offset maps them
				// back to list positions. With offset 2, SourceEntryIndex 1 addresses
				// mRoutePoints[3] and gets OptIdx DestinationEntryIndex + 2.
				srcIdx = op.SourceEntryIndex + idxOffset;
				if (srcIdx > mRoutePoints.Count - 1)
				{
					// On an out-of-range index, the method returns before sorting, so the OptIdx
					// values already assigned stay unsorted.
					FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Index mRoutePoints. Nie ma tylu elementów na liście");
					TorlafenMessageBox.Show(LC.Localizer["Messages.SqlError"] + "Bład optymalizacji E2366X",
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return;
				}
				mRoutePoints[srcIdx].OptIdx = op.DestinationEntryIndex + idxOffset;
			}
			mRoutePoints.Sort(CompareByOptIdx);
		}

		private void ChangeListElems(List<OptimizedPoint> opList)
		{
			// Every point needs a destination index. On a count mismatch, the list is left
			// unchanged.
			if (mRoutePoints.Count != opList.Count)
			{
				TorlafenMessageBox.Show("ChangeListElems: Ilość elemtentów na listach nie jest równa ");
				return;
			}

			// With pairs 0→2, 1→0 and 2→1, the sort yields old points 1, 2, 0.
			foreach (OptimizedPoint op in opList)
				mRoutePoints[op.SourceEntryIndex].OptIdx = op.DestinationEntryIndex;

			mRoutePoints.Sort(CompareByOptIdx);
		}

		// Compare planned address index
		private static int CompareByOptIdx(BaseRoutePlanPoint a, BaseRoutePlanPoint b)
		{
			// List.Sort is not stable, so points with equal OptIdx have no guaranteed relative
			// order.
			return a.OptIdx.CompareTo(b.OptIdx);
		}

		/// <summary>
		/// Calculates the route through the points in their current order, without reordering.
		/// Objects are numbered 1.. in list order.
		/// </summary>
		private void BItemOrder_Click(object sender, EventArgs e)
		{
			BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;

			if (plan == null)
				return;

			if (mRoutePoints.Count < 2)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningTooLitllePts"], LC.Localizer["Messages.Warning"],
							MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}

			Layer l = new Layer();
			string measureObjName = "";
			MeasureObjectObj mo =
								((MeasureObjectsCache)AGS.CacheMgr.GetCache(CardFiles.MeasureObjects)).GetItem(plan.IdMO.Value);

			if (mo != null)
				measureObjName = string.Format("{0}; {1}", mo.RefName, mo.Name);

			l.LayerName = string.Format("Punkty {0}", plan.Name);
			l.LayerDesc = string.Format("{0}, {1}", measureObjName,
										plan.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
			
			List<PositionPoint> lst = new List<PositionPoint>();

			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Start));

			int idx = 1;
			AGS.CacheMgr.GetCache(CardFiles.Area, CacheRefreshType.Strong);
			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				MapObject o = CreateMapObj(pt, System.Drawing.Color.Red,
					System.Drawing.Color.FromArgb(160, System.Drawing.Color.LightGreen), idx++, 0);
				l.Add(o);
				lst.Add(o.GetCenterObject());
			}

			// The layers are replaced before the calculation, so if it fails, the plan keeps only
			// the new points layer.
			plan.LayersClear();
			plan.LayersLst.Add(l);
			RouteInformation info = mMapSource.CalculateRoute(lst);

			if (info.Result != CalculateRoadResult.CalculateOk)
			{
				TorlafenMessageBox.Show("Error info.Result");
				return;
			}

			Layer lSeg = new Layer();
			lSeg.LayerName = string.Format("Trasa {0}", plan.Name);
			lSeg.LayerDesc = string.Format("{0}, {1}", measureObjName,
										plan.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));

			Route seg = new Route
			{
				Color = System.Drawing.Color.Blue,
				Visible = true,
				Name = plan.Name,
				CarRefNr = plan.Name,
				Desc = string.Format("{0}, {1}", measureObjName,
															plan.StartTime.Value.ToString("yyyy-MM-dd hh:mm")),
				FrameVisible = true,
				Tag = EFrameTypeRoutePlan.None,
				ColorFont = System.Drawing.Color.Black
			};
			seg.FrameRenderer = new RoutePlanFrameRenderer(seg);
			foreach (PositionPoint p in info.Representation)
				seg.AddPoint().SetLonLat(p.Longitude, p.Latitude);

			lSeg.Add(seg);
			plan.LayersLst.Add(lSeg);
			DateTime? stopTime = SetSegmentsData(info.Itinerary);

			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Finish));

			TorlafenMessageBox.Show(LC.Localizer["RoutePlan.PlanningOk"], LC.Localizer["Messages.Info"],
								MessageBoxButtons.OK, MessageBoxIconA.Info);

			if (stopTime.HasValue && stopTime.Value > plan.StopTime)
				TorlafenMessageBox.Show(
					string.Format(LC.Localizer["RoutePlan.BedStopTime"], stopTime.Value.ToLocalTime().ToString()),
					LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);

			mClearSegments = false;
			BItemSave.Enabled = true;
			BItemMap.Enabled = true;
		}

		/// <summary>
		/// Raw itinerary update
		/// </summary>
		/// <param name="itLst">Itinerary List</param>
		private DateTime? SetSegmentsData(List<RouteItinerary> itLst)
		{
			// Assigns itinerary entries to points in list order. A leading DepartWaypoint goes to
			// the first point, then each ArriveWaypoint goes to the next point. Other entry types
			// are skipped, extra entries are ignored, and points beyond the matched entries keep
			// their old values.
			int ptCnt = mRoutePoints.Count;
			int idxPoint = 0;
			int lstCnt = itLst.Count;
			RouteItinerary ri = null;

			BasePlanRoute plan = PlanRouteList.SelectedBasePlanRoute;

			if (plan == null)
				return null;

			// Added in seconds to each arrival's running time, but not to the departure.
			int defBreakTime = plan.DefaultBreakTime.IsNull ? 0 : plan.DefaultBreakTime.Value;

			DateTime? lastStopTime = plan.StartTime.Value;
			int sumaT = 0;
			int segmentT = 0;

			for (int i = 0; i < lstCnt; i++)
			{
				ri = itLst[i];
				//start point
				if (i == 0)
				{
					if (ri.Type == ItineraryType.DepartWaypoint)
						if (ptCnt > idxPoint)
						{
							BaseRoutePlanPoint pt = mRoutePoints[idxPoint++];
							pt.SegmentLen = new SqlSingle(ri.EntryDistance);

							// EntryTime is cumulative and treated as a fraction of a day, so it is
							// converted to seconds. The segment time is the difference from the
							// previous cumulative value. For example, 0.025 days is 2160 s, and
							// with sumaT at 600 the segment is 1560 s.
							int abstimeSegment = (int)(ri.EntryTime * 24.0 * 60.0 * 60.0);
							segmentT = abstimeSegment - sumaT;
							sumaT = abstimeSegment;
							pt.SegmentTime = new SqlInt32(segmentT);
							lastStopTime = lastStopTime.Value.AddSeconds(segmentT);
							pt.SumaryTime = lastStopTime;
						}
				}
				else
					//rest points
					if (ri.Type == ItineraryType.ArriveWaypoint)
						if (ptCnt > idxPoint)
						{
							BaseRoutePlanPoint pt = mRoutePoints[idxPoint++];
							pt.SegmentLen = new SqlSingle(ri.EntryDistance);

							int abstimeSegment = (int)(ri.EntryTime * 24.0 * 60.0 * 60.0);
							segmentT = abstimeSegment - sumaT;
							sumaT = abstimeSegment;

							pt.SegmentTime = new SqlInt32(segmentT);
							lastStopTime = lastStopTime.Value.AddSeconds(segmentT + defBreakTime);
							pt.SumaryTime = lastStopTime;
						}
			}

			NewOrder();
			RefreshTree(-1);
			// Stays at the plan's StartTime when no entry matched a point.
			return lastStopTime;

		}

		private MapObject CreateMapObj(BaseRoutePlanPoint p, System.Drawing.Color pt, System.Drawing.Color frame, int nr, CacheRefreshType rType)
		{
			// The refresh type comes from the caller. The route-plan callers pass 0 after
			// refreshing the area cache with Strong.
			MapObject obj = p.Area.GetMapObject(rType);

			obj.Color = System.Drawing.Color.GreenYellow;
			obj.Visible = true;
			obj.DescVisible = true;
			obj.NameVisible = true;
			obj.FrameVisible = true;
			obj.Name = p.Area.Name.Trim();
			obj.Desc = p.Area.Info.Trim();
			obj.CarDesc = GetStringDocLst(p.DocsList);
			// D2 pads the number to two digits, so nr 3 gives "03: " plus the area name.
			obj.CarRefNr = string.Format("{0:D2}: {1}", nr, p.Area.Name.Trim());
			obj.Number = nr;
			obj.CenterPtColor = pt;
			obj.CenterPtVisible = true;
			obj.CenterPtDiameter = 12;
			obj.ColorFrame = frame;
			obj.ColorFont = System.Drawing.Color.Black;

			obj.Tag = EFrameTypeRoutePlan.Name;
			// Tag2 links the map object back to its route point, and in the other overload to its
			// document.
			obj.Tag2 = p;

			obj.FrameRenderer = new RoutePlanFrameRenderer(obj);

			return obj;
		}

		private MapObject CreateMapObj(BaseDelivDoc doc, System.Drawing.Color pt,
			System.Drawing.Color frame, int nr, BaseArea area)
		{
			// Uses Standard refresh, unlike the route-point overload, which takes its refresh type
			// from the caller.
			MapObject obj = area.GetMapObject(CacheRefreshType.Standard);

			obj.Color = System.Drawing.Color.GreenYellow;
			obj.Visible = true;
			obj.DescVisible = true;
			obj.NameVisible = true;
			obj.FrameVisible = true;
			obj.Name = area.Name.Trim();
			obj.Desc = area.Info.Trim();
			obj.CarDesc = string.Format("•{0,-16} {1,10} PLN,\n", doc.Number.Trim(),
										doc.Value);
			obj.CarRefNr = string.Format("{0:D2}: {1}", nr, area.Name.Trim());
			obj.Number = nr;
			obj.CenterPtColor = pt;
			obj.CenterPtVisible = true;
			obj.CenterPtDiameter = 12;
			obj.ColorFrame = frame;
			obj.ColorFont = System.Drawing.Color.Black;

			obj.Tag = EFrameTypeRoutePlan.Name;
			obj.Tag2 = doc;

			obj.FrameRenderer = new RoutePlanFrameRenderer(obj);

			return obj;
		}

		private string GetStringDocLst(List<BaseDelivDoc> list)
		{
			StringBuilder sb = new StringBuilder();
			BaseDelivDoc doc = null;
			int cnt = list.Count;
			for (int i = 0; i < cnt; i++)
			{
				doc = list[i];
				// One line per document: the number left-aligned in 16 columns, the value
				// right-aligned in 10. An empty list gives an empty string.
				sb.AppendFormat("•{0,-16} {1,10} PLN,\n", doc.Number.Trim(), doc.Value);
			}
			return sb.ToString();
		}

		#endregion private functions

		#region public functions

		//for Toolbar buttons
		private void BItemCfg_Click(object sender, EventArgs e)
		{
			// Does nothing when the "hideconfig" argument is present. A cancelled dialog sends no
			// message and triggers no refresh. Otherwise a Config message is sent, colors are
			// refreshed, and the plan list is reloaded.
			if (AGS.Args["hideconfig"] != null)
				return;

			FormConfig fc = new FormConfig();
			fc.SetContent();
			fc.SelectTab("RoutePlannerCfgCanv");

			if (fc.ShowDialog() == DialogResult.Cancel) return;
			if (FormMessage != null)
				FormMessage(this, new FormMessageArgs(0, EFormMessageType.Config, Info.IdForm,
							0, 0));

			AGS.RiseRefreshEvent(ERefreshReason.Colors, null);
			RefreshPlanRouteList();
		}

		#endregion public functions
	}
}
