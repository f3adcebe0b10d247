/*
 * Runs the route-planning form's context-menu actions and the helpers behind them. It shows
 * selected delivery documents or route points as numbered markers on a map layer and sends that
 * layer out through FormMessage, changes stop times, and builds, traces and times plan routes.
 * Route points are kept in mCurrentPoints, with matching nodes in TreeRoutePoints. A route's
 * LayersLst holds the point layer at index 0 (built by SetupPointLayer and read by TraceRoute) and
 * the traced route at index 1 (added by SetupRouteLayer). Planned vehicles and plans are read for
 * the picked date, from its value to 86399 seconds later, converted to UTC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

using Torlafen.BaseForms;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;

using FentaTo.Log;

namespace Torlafen.RoutePlanning.Lorranex
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public partial class FLorranexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		#region Methods

		/// <summary>
		/// Handling the drawing of a selected delivery document
		/// on the layer of the map control.
		/// </summary>
		private void OnMILocalizeDocOnMapClick(object sender, EventArgs e)
		{
			if (TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"],
									LC.Localizer["Messages.Error"],
									MessageBoxButtons.OK,
									MessageBoxIconA.Error);
				return;
			}

			// refresh cache only ones
			AGS.CacheMgr.RefreshCache(CardFiles.CFClientAreas);
			// baseArea is reset for every document, so a document without an area of its own or
			// through its contractor gets no marker.
			BaseArea baseArea;
			Layer layer = new Layer();
			layer.LayerName = LC.Localizer["RoutePlan.OrdersInfo"];
			layer.LayerDesc = LC.Localizer["RoutePlan.NewDocuments"];
			// i numbers markers, not documents: it only advances when a new marker is added, so
			// three documents on two areas give markers 1 and 2.
			int i = 1;
			foreach (XPTable.Models.Row item in TableDocuments.SelectedItems)
			{
				var doc = item.Tag as BaseDelivDoc;
				// A selected row whose tag is not a delivery document ends the handler at once,
				// and nothing is shown.
				if (doc == null)
				{
					return;
				}
				baseArea = null;
				// A document's own IdArea wins; otherwise the contractor's areas are loaded on
				// demand and the first one is used.
				if (doc.IdArea.IsNull)
				{
					if (!doc.Contractor.AreasLoaded)
					{
						doc.Contractor.ReadAreas();
					}
					if (doc.Contractor.AreasCnt.Value > 0)
					{
						baseArea = doc.Contractor.AreasLst[0];
					}
				}
				else
				{
					// Only IdArea is set here; CreateMapObj gets the shape and names through
					// GetMapObject.
					baseArea = new BaseArea();
					baseArea.IdArea = new SqlInt32(doc.IdArea.Value);
				}

				if (baseArea != null)
				{
					MapObject mo = CreateMapObj(doc, Color.Green, Color.FromArgb(160, Color.LightGreen), i, baseArea);
					// When the layer already holds a matching object, as FindMapObject2 decides,
					// this document is added as another line of that marker's CarDesc instead of a
					// second marker.
					MapObject move = layer.FindMapObject2(mo);
					if (move != null)
					{
						// Fallback fuel label, used when the order type is null, is Non, or is
						// missing from FuelTypesDict.Dict.
						String fueldesc = "Inne";
						if (!doc.IdOrderType.IsNull)
						{
							var fuelOrderType = (FuelTypes)(doc.IdOrderType.Value);
							if (fuelOrderType != FuelTypes.Non &&
								FuelTypesDict.Dict.ContainsKey(fuelOrderType))
							{
								fueldesc = FuelTypesDict.DictShort[fuelOrderType];
							}
						}
						move.CarDesc += String.Format("\n•{0}  {1}  {2} l",
														doc.Number.Trim(),
														fueldesc,
														doc.BoxesCnt);
					}
					else
					{
						layer.Add(mo);
						i++;
					}
				}
			}
	
			// Every selected document lacked an area, so there is nothing to show.
			if (layer.Count == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.SelDocsWithoutAreas"],
									LC.Localizer["Messages.Info"],
									MessageBoxButtons.OK,
									MessageBoxIconA.Info);
				return;
			}

			LayersList layers = new LayersList();
			layers.Add(layer);

			// The access check only runs when someone listens to FormMessage; with no listener the
			// layer is built and then dropped.
			if (FormMessage != null)
			{
				if (AGS.Glob.User.AccessToForm("FormRoutePlannerMap") == false)
				{
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
						LC.Localizer["Messages.Error"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return;
				}
				FormMessage(this, new FormMessageArgs(0, EFormMessageType.FormMapLayers, Info.IdForm,
					FormMessageArgs.GetId(8500, 8502), layers));
			}
		}

		private void OnMIGoToDocAreaClick(object sender, EventArgs e)
		{
			GoToClientAreasCardFile(GetAreaFromDoc());
		}

		private void OnMILocalizeAreaOnMapClick(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"],
									LC.Localizer["Messages.Error"],
									MessageBoxButtons.OK,
									MessageBoxIconA.Error);
				return;
			}

			// refresh cache only ones
			AGS.CacheMgr.RefreshCache(CardFiles.CFClientAreas);

			// Without a selected plan route the layer would have no name, so the handler stops
			// quietly.
			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				return;
			}

			Layer layer = new Layer();
			layer.LayerName = string.Format("Punkty {0}", bpr.Name);

			// The layer description (vehicle reference, name and start time) is only set when the
			// measure-objects cache holds the route's vehicle; otherwise it stays unset.
			var signsCache = AGS.CacheMgr.GetCache(CardFiles.CFMeasureObjects) as MeasureObjectsCache;
			if (signsCache != null)
			{
				var mo = signsCache.GetItem(bpr.IdMO.Value);
				if (mo != null)
				{
					String moDescStr = String.Format("{0}; {1}", mo.RefName, mo.Name);
					layer.LayerDesc = string.Format("{0}, {1}", moDescStr, bpr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
				}
			}

			int i = 1;
			// Non-point nodes are skipped without using up a number, so the markers stay numbered
			// 1..n in selection order.
			foreach (Node item in TreeRoutePoints.SelectedNodes)
			{
				var p = item.Tag as BaseRoutePlanPoint;
				if (p != null)
				{
					MapObject mo = CreateMapObj(p, Color.Red, Color.FromArgb(160, Color.LightGreen), i++);
					layer.Add(mo);
				}
			}

			LayersList layers = new LayersList();
			layers.Add(layer);
			if (FormMessage != null)
			{
				if (AGS.Glob.User.AccessToForm("FormRoutePlannerMap") == false)
				{
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
						LC.Localizer["Messages.Error"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return;
				}
				FormMessage(this, new FormMessageArgs(0,
														EFormMessageType.FormMapLayers,
														Info.IdForm,
														FormMessageArgs.GetId(8500, 8502), layers));
			}
		}

		private void OnMIGoToAreaFromTreeClick(object sender, EventArgs e)
		{
			GoToClientAreasCardFile(GetAreaFromTree());
		}

		private void OnMIAnchorClick(object sender, EventArgs e)
		{
			OnBtnAnchorClick(sender, e);
		}

		private void OnMIStopTimeClick(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeStops"],
									LC.Localizer["Messages.Error"],
									MessageBoxButtons.OK,
									MessageBoxIconA.Error);
				return;
			}

			var bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				return;
			}

			// The dialog opens with the first selected point's explicit break time, or with the
			// route default (0 when unset) if none of them has one.
			int time = (bpr.DefaultBreakTime.IsNull) ? 0 : bpr.DefaultBreakTime.Value;

			foreach (Node item in TreeRoutePoints.SelectedNodes)
			{
				var p = item.Tag as BaseRoutePlanPoint;
				if ((p != null) && !p.BreakTime.IsNull)
				{
					time = p.BreakTime.Value;
					break;
				}
			}

			var fsbt = new FChangeStopTime();
			fsbt.InitContent(time);
			if (fsbt.ShowDialog(this) == DialogResult.OK)
			{
				foreach (Node item in TreeRoutePoints.SelectedNodes)
				{
					var p = item.Tag as BaseRoutePlanPoint;
					if (p != null)
					{
						// PrevBreakTime keeps the break that was in effect before the change, the
						// explicit value or the route default, so RefreshSegmentData can shift
						// later arrivals by the difference.
						p.PrevBreakTime = p.BreakTime.IsNull ? new SqlInt32(bpr.DefaultBreakTime.IsNull ? 0 : bpr.DefaultBreakTime.Value) : p.BreakTime;
						p.BreakTime = new SqlInt32(fsbt.StopTime);
					}
				}
				// Arrival times are shifted in memory only; the route is not traced again.
				RefreshSegmentData(bpr);
				RefreshTree();
			}
		}

		private void PlannedCarsRefresh()
		{
			DateTime day = DtDate.Value;
			DateTime start = day.ToUniversalTime();
			day = DtDate.Value;
			// 86399 seconds is one second short of a day, so the range ends at 23:59:59 of the
			// picked date.
			day = day.AddSeconds(86399);
			List<int> planedCars = GetPlanedCars(start, day.ToUniversalTime());
			if (planedCars == null)
			{
				// A null result means the query failed and was already reported; an empty list
				// then marks no vehicle as planned.
				planedCars = new List<int>();
			}
			ObjectList.RedCarsList = planedCars;
			// -1 is passed when the unit selector is hidden.
			int idAreaSelected = (CBTreeUnits.Visible) ? CBTreeUnits.SelectedUnitId : -1;
			ObjectList.RefreshList(idAreaSelected, MOTypes.All);
		}

		public List<int> GetPlanedCars(DateTime start, DateTime stop)
		{
			List<int> list = new List<int>();
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				// Returns each vehicle at most once whose schedule starts in the half-open range
				// [start, stop).
				stmt.Append(" SELECT distinct rel.idMO FROM RoutePlannersSchedule rel where rel.startTime >= @start AND rel.startTime < @stop ");
				stmt.AddParameter("@start", SqlDbType.DateTime, (SqlDateTime)start);
				stmt.AddParameter("@stop", SqlDbType.DateTime, (SqlDateTime)stop);
				stmt.PrepareQuery();
				stmt.Execute();
				while (stmt.Read())
				{
					int id = stmt.GetInt32(0);
					list.Add(id);
				}
				stmt.Close();
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				// On a SQL error the error is logged and shown, and the method returns null
				// instead of a partial list.
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
				LC.Localizer["Messages.SqlError"],
				MessageBoxButtons.OK,
				MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				if (stmt != null)
				{
					stmt.Close();
				}
			}
			return list;
		}

		private void RefreshPlanRouteList()
		{
			ClearContent();
			BLinePlan.Text = "Planowane trasy";

			// Plans are only loaded when a vehicle is selected; otherwise the content stays
			// cleared under the default header.
			if (ObjectList.SelectedVehicle > 0)
			{
				DateTime day = DtDate.Value;
				BLinePlan.Text = string.Format("Plan na {0} dla {1}", day.ToString("dd.MM-ddd"), ObjectList.SelectedMOName);
				DateTime start = DtDate.Value;
				start = start.ToUniversalTime();
				day = DtDate.Value;
				day = day.AddSeconds(86399);
				PlanRouteList.RefreshList(start, day.ToUniversalTime(), ObjectList.SelectedVehicle);
			}
			BLinePlan.Refresh();
		}

		private void RefreshOrder()
		{
			CHBErrLocalize.Checked = false;
			// The filter is built from place, team and day, with "-" separators that are dropped
			// next to empty parts.
			var listContractors = new List<LorranexContractor>();
			String ordered = "-";
			String ordered_day = "-";

			if (ComboPlace.Items.Count > 0 && ComboTeam.Items.Count > 0 && ComboDay.Items.Count > 0)
			{
				String place = ComboPlace.SelectedItem.ToString();
				String team = ComboTeam.SelectedItem.ToString();
				String day = ComboDay.SelectedItem.ToString();
				int n = 0;

				// n counts the empty selections. For example, place "A", team "", day "Mon" gives
				// n=1 and ordered="", so the filter is "A" + "" + "" + "-" + "Mon" = "A-Mon". With
				// nothing empty it is "A-T-Mon", and with two or three empty parts no separators
				// are left.
				if (team == "") n++;
				if (place == "") n++;
				if (day == "") n++;
				if (n == 3 || n == 2)
				{
					ordered = "";
					ordered_day = "";
				}
				if (n == 1)
				{
					if (place == "") ordered = "";
					if (team == "") ordered = "";
					if (day == "") ordered_day = "";
				}

				String ffilter = String.Format("{0}{1}{2}{3}{4}", place, ordered, team, ordered_day, day);
				listContractors = LorranexContractor.LoadList(ffilter);
				// A null list is taken as a failed load, and the displayed list and count are left
				// as they were.
				if (listContractors == null) return;

				FillContractorsList(listContractors);
				ObjectCount = listContractors.Count;
				if (ContentNotify != null)
				{
					ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.CountChanged, ObjectCount));
				}
			}
		}

		private BasePlanRoute CreateNewRoute(int idMO, DateTime day)
		{
			DateTime date = day;
			// For a future day the start is 8 hours after the day's value. For today or a past day
			// it is the current hour plus one and the current minute after it, so at 14:37 the
			// start is 15:37, then converted to UTC.
			if (day > DateTime.Now)
			{
				// set to 8 AM
				date = date.AddHours(8);
				date = date.ToUniversalTime();
			}
			else
			{
				date = date.AddHours(DateTime.Now.Hour + 1);
				date = date.AddMinutes(DateTime.Now.Minute);
				date = date.ToUniversalTime();
			}

			// Route length in hours comes from configuration and defaults to 15, so a 08:00 start
			// stops at 23:00.
			int i = AGS.Config.GetValue("/Main/RoutePlan/RouteTime", 15);
			DateTime stop = date.AddHours(i);
			var bpr = new BasePlanRoute
			{
				IdMO = new SqlInt32(idMO),
				Name = string.Format("Plan TR-{0}", date.ToString("ddMMyyyy")),
				StartTime = new SqlDateTime(date),
				StopTime = new SqlDateTime(stop),
				OrderPoints = AGS.Config.GetValue("/Main/RoutePlan/CheckOrder", false)
			};
			i = AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 15);
			// Example: the default 15 minutes is stored as 900 seconds.
			bpr.DefaultBreakTime = i * 60; // configuration is in minutes and dafults in sec
			// The new route is saved right away, before it is returned.
			bpr.Save();
			return bpr;
		}

		private bool CanEditPoints()
		{
			return CanEditPoints(false);
		}

		private bool CanEditPoints(bool silent)
		{
			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				if (!silent)
				{
					TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"],
										LC.Localizer["Messages.Error"],
										MessageBoxButtons.OK,
										MessageBoxIconA.Error);
				}
				return false;
			}

			bool canEdit = false;
			// A route with no schedule id is never editable; otherwise it is editable only when
			// CheckNoEditable returns false.
			if (!bpr.IdRoutePlannersSchedule.IsNull)
			{
				canEdit = !BasePlanRoute.CheckNoEditable(bpr.IdRoutePlannersSchedule.Value);
			}

			if (!canEdit)
			{
				if (!silent)
				{
					TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"],
										LC.Localizer["Messages.Error"],
										MessageBoxButtons.OK,
										MessageBoxIconA.Error);
				}
				return false;
			}
			return true;
		}

		private void AddNewDoc(LorranexContractor c)
		{
			if (mCurrentPoints == null) 
			{
				return;
			}
			// Only the contractor's first area is used, and area id 0 means no usable area.
			int idArea = c.AreasLst[0].IdArea.Value;
			if (idArea == 0)
			{
				return;
			}

			// find proper place to insert point
			foreach (Node node in TreeRoutePoints.Nodes)
			{
				var brpp = (BaseRoutePlanPoint) node.Tag;
				if (brpp.Area.IdArea == idArea)
				{
					brpp.Contractor = c;
					mCurrentContractors.Add(c.IdContractor.Value, false);
					return;
				}
			}

			// point doesn't exist - create new
			var p = new BaseRoutePlanPoint();
			// A new point is only added when its area can be read; its PointOrder is the current
			// count, which places it last.
			if (!p.Area.Read(idArea))
			{
				return;
			}
			p.Anchor = false;
			p.Contractor = c;
			p.Expanded = true;
			p.PointOrder = new SqlInt32(mCurrentPoints.Count);
			p.IdRoutePlanner = new SqlInt32(ActIndex);
			var brpptree = AddTreeItemArea(p);
			brpptree.Expand();
			TreeRoutePoints.Nodes.Add(brpptree);
			mCurrentPoints.Add(p);
			mCurrentContractors.Add(c.IdContractor.Value, false);
		}

		private DateTime SetSegmentsData(BasePlanRoute route, List<RouteItinerary> list)
		{
			DateTime dt = route.StartTime.Value;
			// Route default break time in seconds, used for points without their own break.
			int time =  (route.DefaultBreakTime.IsNull) ? 0 : route.DefaultBreakTime.Value;

			int j = 0;
			int ttime = 0;
			int prev = 0;
			for (int i = 0; i < list.Count; ++i)
			{
				RouteItinerary ri = list[i];
				// Only the first entry, when it is a departure, and every arrival use up the next
				// point from mCurrentPoints, in order. The list must therefore hold at least as
				// many points as those entries.
				if ((i == 0) && (ri.Type == ItineraryType.DepartWaypoint))
				{
					// EntryTime is a running total in days, so multiplying by 86400 gives seconds;
					// 0.5 becomes 43200.
					ttime = (int) (ri.EntryTime * 24 * 60 * 60);
					BaseRoutePlanPoint rp = mCurrentPoints[j];
					rp.SegmentLen = new SqlSingle(ri.EntryDistance);
					// The segment time is the running total minus the previous one. Example: start
					// 08:00, default break 900 s, departure at 0 s gives arrival 08:00 and clock
					// 08:15; the next arrival at 1800 s gives segment 1800, arrival 08:45 and
					// clock 09:00.
					rp.SegmentTime = ttime - prev;
					rp.SumaryTime = dt.AddSeconds(rp.SegmentTime.Value);
					dt = rp.SumaryTime.Value;
					if (!rp.BreakTime.IsNull)
					{
						dt = dt.AddSeconds(rp.BreakTime.Value);
					}
					else
					{
						dt = dt.AddSeconds(time);
					}
					prev = ttime;
					j++;
				}
				else if (ri.Type == ItineraryType.ArriveWaypoint)
				{
					ttime = (int) (ri.EntryTime * 24 * 60 * 60);
					BaseRoutePlanPoint rp = mCurrentPoints[j];
					rp.SegmentLen = new SqlSingle(ri.EntryDistance);
					rp.SegmentTime = ttime - prev;
					rp.SumaryTime = dt.AddSeconds(rp.SegmentTime.Value);
					dt = rp.SumaryTime.Value;
					if (!rp.BreakTime.IsNull)
					{
						dt = dt.AddSeconds(rp.BreakTime.Value);
					}
					else
					{
						dt = dt.AddSeconds(time);
					}
					prev = ttime;
					j++;
				}
			}
			// Returns the clock after the last point's break.
			return dt;
		}

		private void RefreshSegmentData(BasePlanRoute bpr)
		{
			int move = 0;
			// move adds up the break changes of earlier points, so each point is shifted by the
			// changes before it and not by its own.
			foreach (BaseRoutePlanPoint rp in mCurrentPoints)
			{
				if (rp.SumaryTime.HasValue)
				{
					rp.SumaryTime = rp.SumaryTime.Value.AddSeconds(move);
				}
				if (!rp.BreakTime.IsNull && !rp.PrevBreakTime.IsNull)
				{
					// Example: a break raised from 900 to 1200 moves every later arrival by 300 s.
					// Clearing PrevBreakTime stops a second call from applying the same change
					// again.
					move += rp.BreakTime.Value - rp.PrevBreakTime.Value;
					rp.PrevBreakTime = SqlInt32.Null;
				}
			}
		}

		private void ClearRouteTrace(BasePlanRoute bpr)
		{
			foreach (BaseRoutePlanPoint rp in mCurrentPoints)
			{
				rp.SegmentLen = SqlSingle.Null;
				rp.SegmentTime = SqlInt32.Null;
				rp.SumaryTime = null;
			}
			// Besides clearing the computed segment values, all of the route's map layers are
			// removed.
			bpr.LayersClear();
		}

		private BaseRoutePlanPoint CreatePoint(BaseArea ba)
		{
			// Builds an unsaved point (null id) for the plan ActIndex. It is placed after the
			// existing points and copies the area's id, name, info and type.
			var bpp = new BaseRoutePlanPoint
			{
				IdRoutePlannerPoint = SqlInt32.Null,
				IdRoutePlanner = new SqlInt32(ActIndex),
				PointOrder = new SqlInt32(mCurrentPoints.Count),
				Area = { IdArea = ba.IdArea, Name = ba.Name, Info = ba.Info, AreaType = ba.AreaType },
				StartTime = SqlInt32.Null,
				StopTime = SqlInt32.Null,
				BreakTime = SqlInt32.Null,
				IdVisitCondition = new SqlInt32(1),
				SegmentLen = SqlSingle.Null,
				SegmentTime = SqlInt32.Null,
				SumaryTime = null
			};
			return bpp;
		}

		private void SetupPointLayer(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
		{
			// Always starts from an empty layer list; a null points list leaves the route with no
			// layers.
			pr.LayersClear();
			if (points == null)
			{
				return;
			}
			Layer layer = new Layer();
			layer.LayerName = string.Format("Punkty {0}", pr.Name);

			var signsCache = AGS.CacheMgr.GetCache(CardFiles.CFMeasureObjects) as MeasureObjectsCache;
			if (signsCache != null)
			{
				var mo = signsCache.GetItem(pr.IdMO.Value);
				if (mo != null)
				{
					String moDescStr = String.Format("{0}; {1}", mo.RefName, mo.Name);
					layer.LayerDesc = string.Format("{0}, {1}", moDescStr, pr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
				}
			}

			// refresh cache only ones
			AGS.CacheMgr.RefreshCache(CardFiles.CFClientAreas);

			int i = 1;
			foreach (BaseRoutePlanPoint p in points)
			{
				MapObject mo = CreateMapObj(p, Color.Red, Color.FromArgb(160, Color.LightGreen), i++);
				layer.Add(mo);
			}
			// The point layer becomes LayersLst[0], which TraceRoute and SetupRouteLayer read.
			pr.LayersLst.Add(layer);
			mPointsChanged = false;
		}

		private void SetupRouteLayer(BasePlanRoute bpr, RouteInformation info)
		{
			Layer layer = null;

			// With exactly two layers, the second (route) layer is cleared and reused; otherwise a
			// new one is appended. Layer 0 must exist, because its description is copied.
			if (bpr.LayersLst.Count == 2)
			{
				layer = bpr.LayersLst[1];
				layer.Clear();
			}
			else
			{
				layer = new Layer();
				bpr.LayersLst.Add(layer);
			}
			layer.LayerName = string.Format("Trasa {0}", bpr.Name);
			layer.LayerDesc = bpr.LayersLst[0].LayerDesc;

			var route = new Route
			{
				Color = Color.Blue,
				Visible = true,
				Name = bpr.Name,
				CarRefNr = bpr.Name,
				Desc = layer.LayerDesc,
				FrameVisible = true,
				Tag = EFrameTypeRoutePlan.None,
				ColorFont = Color.Black
			};
			route.FrameRenderer = new RoutePlanFrameRenderer(route);
			// The route line follows the calculated representation point by point, as longitude
			// and latitude.
			foreach (PositionPoint pp in info.Representation)
			{
				route.AddPoint().SetLonLat(pp.Longitude, pp.Latitude);
			}
			layer.Add(route);
		}

		private MapObject CreateMapObj(BaseRoutePlanPoint p, Color pt, Color frame, int nr)
		{
			var mo = p.Area.GetMapObject(CacheRefreshType.Directly);
			mo.Color = Color.GreenYellow;
			mo.Visible = true;
			mo.DescVisible = true;
			mo.NameVisible = true;
			mo.FrameVisible = true;
			mo.Name = p.Area.Name.Trim() ;
			mo.Desc = p.Area.Info.Trim();
			mo.CarDesc = "";
			// Example: nr 3 and area "Depot" give the label "03: Depot".
			mo.CarRefNr = String.Format("{0:D2}: {1}", nr, p.Area.Name.Trim());
			mo.Number = nr;
			mo.CenterPtColor = pt;
			mo.CenterPtVisible = true;
			mo.CenterPtDiameter = 12;
			mo.ColorFrame = frame;
			mo.Tag = EFrameTypeRoutePlan.Name;
			// Tag2 keeps the point itself, so the map object leads back to its plan point.
			mo.Tag2 = p;
			mo.ColorFont = Color.Black;
			mo.FrameRenderer = new RoutePlanFrameRenderer(mo);
			return mo;
		}

		private MapObject CreateMapObj(BaseDelivDoc doc, Color pt, Color frame, int nr, BaseArea area)
		{
			var mo = area.GetMapObject(CacheRefreshType.Directly);
			mo.Color = Color.GreenYellow;
			mo.Visible = true;
			mo.DescVisible = true;
			mo.NameVisible = true;
			mo.FrameVisible = true;
			mo.Name = area.Name.Trim();
			mo.Desc = area.Info.Trim();

			string fueldesc = "Inne";
			if (!doc.IdOrderType.IsNull)
			{
				var fuelOrderType = (FuelTypes)(doc.IdOrderType.Value);
				if (fuelOrderType != FuelTypes.Non &&
					FuelTypesDict.Dict.ContainsKey(fuelOrderType))
				{
					fueldesc = FuelTypesDict.DictShort[fuelOrderType];
				}
			}
			// Unlike a line appended for a second document on the same area, this first line has
			// no " l" suffix.
			mo.CarDesc = string.Format("•{0}  {1}  {2}", doc.Number.Trim(), fueldesc, doc.BoxesCnt);

			mo.CarRefNr = String.Format("{0:D2}: {1}", nr, area.Name.Trim());
			mo.Number = nr;
			mo.CenterPtColor = pt;
			mo.CenterPtVisible = true;
			mo.CenterPtDiameter = 12;
			mo.ColorFrame = frame;
			mo.Tag = EFrameTypeRoutePlan.Name;
			// Tag2 holds the delivery document rather than a route point.
			mo.Tag2 = doc;
			mo.ColorFont = Color.Black;
			mo.FrameRenderer = new RoutePlanFrameRenderer(mo);

			return mo;
		}

		private RouteInformation TraceRoute(BasePlanRoute bpr)
		{
			var list = new List<PositionPoint>();
			// Points are taken in layer order from the center of each marker on layer 0.
			foreach (MapObject mo in bpr.LayersLst[0])
			{
				list.Add((PositionPoint)mo.GetCenterObject());
			}
			return TracePoints(list);
		}

		#endregion

		private RouteInformation TracePoints(List<PositionPoint> points)
		{
			// Fewer than two points cannot form a route, so null is returned without a message.
			if (points.Count <= 1)
			{
				return null;
			}

			RouteInformation info = mMapSource.CalculateRoute(points);
			// A failed calculation is reported to the user, and null is returned just as for too
			// few points.
			if (info.Result != CalculateRoadResult.CalculateOk)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteError"],
									LC.Localizer["Messages.Error"],
									MessageBoxButtons.OK,
									MessageBoxIconA.Error);
				return null;
			}
			return info;
		}

		private BaseRoutePlanPoint GetPointOnPosition(int i, List<OptimizedPoint> opt)
		{
			// Maps a position after optimization back to the source point. For example, an entry
			// with source 2 and destination 0 makes position 0 return mCurrentPoints[2]; positions
			// with no entry keep their own point.
			foreach (OptimizedPoint op in opt)
			{
				if (op.DestinationEntryIndex == i)
				{
					return mCurrentPoints[op.SourceEntryIndex];
				}
			}
			return mCurrentPoints[i];
		}
	}
}
