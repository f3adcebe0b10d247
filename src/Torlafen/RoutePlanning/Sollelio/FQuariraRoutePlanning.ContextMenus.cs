/*
 * Context-menu handlers and helpers for the route planning form. Selected document rows or
 * route-point tree nodes become a map layer, which is sent through FormMessage to the route
 * planner map form. Dialogs edit the fuel, stop time, state and annotation of selected tree items.
 * Helpers create routes, merge documents into the points tree and compute segment timings from an
 * itinerary. The helpers share mCurrentPoints, mCurrentDocs and the TreeRoutePoints nodes, whose
 * Tag holds a point or a document. SetSegmentsData and RefreshSegmentData rely on mCurrentPoints
 * being in route order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using XPTable.Models;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.BaseForms;

namespace Torlafen.RoutePlanning.Sollelio
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public partial class FQuariraRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{

		/// <summary>
		/// Builds one layer from the selected document rows. A document uses its own IdArea if set,
		/// otherwise its contractor's first area; documents with neither are skipped. Documents
		/// that map to an object already in the layer are merged into it, so each marker can list
		/// several documents.
		/// </summary>
		private void OnMILocalizeDocOnMapClick(object sender, EventArgs e)
		{
			if (TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			// Refreshes the client areas cache before any map object is built from an area.
			AGS.CacheMgr.RefreshCache(CardFiles.ClientAreas);

			Layer pl = new Layer();
			pl.LayerName = LC.Localizer["RoutePlan.OrdersInfo"];
			pl.LayerDesc = LC.Localizer["RoutePlan.NewDocuments"];
			int locNr = 1;
			foreach (Row row in TableDocuments.SelectedItems)
			{
				BaseDelivDoc dd = row.Tag as BaseDelivDoc;
				// A row without a BaseDelivDoc tag ends the whole handler, so no layer is sent
				// even for the rows already processed.
				if (dd == null) return;
				BaseArea ba = null;
				if (dd.IdArea.IsNull)
				{
					if (!dd.Contractor.AreasLoaded)
						dd.Contractor.ReadAreas();
					if (dd.Contractor.AreasCnt.Value > 0)
						ba = dd.Contractor.AreasLst[0];
				}
				else
				{
					// Only IdArea is filled in; the other area fields stay at their defaults.
					ba = new BaseArea();
					ba.IdArea = new SqlInt32(dd.IdArea.Value);
				}
				if (ba != null)
				{
					MapObject po = CreateMapObj(dd, Color.Green, Color.FromArgb(160, Color.LightGreen), locNr, ba);
					// When a matching object already exists, this document is appended to its
					// description instead of adding a second marker.
					MapObject exists = pl.FindMapObject2(po);
					BradeZaWebApi.Application.Shared.Vehicles.FuelTypes fuelType;
					if (exists != null)
					{
						// This default label is kept when the order type is null, Other, or not
						// present in the fuel dictionary.
						string fuelDesc = "Inne";
						if (!dd.IdOrderType.IsNull)
						{
							fuelType = (BradeZaWebApi.Application.Shared.Vehicles.FuelTypes)dd.IdOrderType.Value;
							if (fuelType != BradeZaWebApi.Application.Shared.Vehicles.FuelTypes.Other && CommonComp.FuelTypesDict.Dict.ContainsKey(fuelType))
								fuelDesc = CommonComp.FuelTypesDict.DictShort[fuelType];
						}
						// Appends one line per merged document: a bullet, the trimmed number, the
						// short fuel label and the box count followed by " l".
						exists.CarDesc += String.Format("\n•{0}  {1}  {2} l", dd.Number.Trim(), fuelDesc, dd.BoxesCnt); ;
					}
					else
					{
						pl.Add(po);
						// The number only advances when a marker is added, so markers have no
						// gaps: three documents where the second merges into the first give
						// markers 1 and 2.
						locNr++;
					}
				}
			}

			// Every selected document lacked an area.
			if (pl.Count == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.SelDocsWithoutAreas"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Info);
				return;
			}

			LayersList ls = new LayersList();
			ls.Add(pl);
			// The layer is sent only when FormMessage has subscribers and the user has access to
			// FormRoutePlannerMap; the target id is built from the module and form enums.
			if (FormMessage != null)
			{
				if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
				{
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				else
					FormMessage(this, new FormMessageArgs(0,
						EFormMessageType.SynchrOldObjectReuse, Info.IdForm, FormMessageArgs.GetId((ushort)ERegisteredModules.modRoutePlanning, (ushort)ERegisteredForms.FormRoutePlannerMap), ls));
			}
		}

		private void OnMIGoToDocAreaClick(object sender, EventArgs e)
		{
			GoToClientAreasCardFile(GetAreaFromDoc());
		}

		/// <summary>
		/// Same flow as the document handler, but over the selected tree nodes of the selected plan
		/// route. Nodes whose Tag is not a BaseRoutePlanPoint, such as document child nodes, are
		/// skipped and do not consume a number.
		/// </summary>
		private void OnMILocalizeAreaOnMapClick(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			AGS.CacheMgr.RefreshCache(CardFiles.ClientAreas);
			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null) return;
			Layer pl = new Layer();
			pl.LayerName = String.Format("Punkty {0}", bpr.Name);
			// The layer description (vehicle reference name, name and route start) is set only
			// when the measure object cache and item exist; otherwise it stays unset.
			MeasureObjectsCache mmo = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
			if (mmo != null)
			{
				MeasureObjectObj mo = mmo.GetItem(bpr.IdMO.Value);
				if (mo != null)
				{
					string car = String.Format("{0}; {1}", mo.RefName, mo.Name);
					pl.LayerDesc = String.Format("{0}, {1}", car, bpr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
				}
			}
			int locNr = 1;
			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint rp = node.Tag as BaseRoutePlanPoint;
				if (rp != null)
				{
					MapObject po = CreateMapObj(rp, Color.Red, Color.FromArgb(160, Color.LightGreen), locNr++);
					pl.Add(po);
				}
			}

			LayersList ls = new LayersList();
			ls.Add(pl);
			if (FormMessage != null)
			{
				if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
				{
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				else
					FormMessage(this, new FormMessageArgs(0,
						EFormMessageType.SynchrOldObjectReuse, Info.IdForm, FormMessageArgs.GetId((ushort)ERegisteredModules.modRoutePlanning, (ushort)ERegisteredForms.FormRoutePlannerMap), ls));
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

		/// <summary>
		/// Works on exactly one selected point that has no documents. The dialog is prefilled from
		/// the area's order type and box count. On OK both are written back and the tree is
		/// redrawn.
		/// </summary>
		private void OnMIFuelTankPointClick(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count != 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToSetFuel"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			if (PlanRouteList.SelectedBasePlanRoute == null) return;
			BaseRoutePlanPoint brpp = TreeRoutePoints.SelectedNodes[0].Tag as BaseRoutePlanPoint;
			if (brpp == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToSetFuel"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			if (brpp.DocsList.Count > 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.AreaHaveDocuments"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			FSetFuelTank oForm = new FSetFuelTank();
			oForm.InitContent((BradeZaWebApi.Application.Shared.Vehicles.FuelTypes)brpp.Area.IdOrderType, brpp.Area.BoxesCount);
			if (oForm.ShowDialog(this) == DialogResult.OK)
			{
				brpp.Area.IdOrderType = (int)oForm.FuelType;
				brpp.Area.BoxesCount = oForm.FuelCount;
				RefreshTree();
			}
		}

		/// <summary>
		/// The dialog starts from the first selected point that has its own break time, otherwise
		/// from the route default, or 0 when that is null. The chosen value is then applied to
		/// every selected point.
		/// </summary>
		private void OnMIStopTimeClick(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeStops"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null) return;
			int curStopTime = bpr.DefaultBreakTime.IsNull ? 0 : bpr.DefaultBreakTime.Value;
			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint rp = node.Tag as BaseRoutePlanPoint;
				if (rp != null && !rp.BreakTime.IsNull)
				{
					curStopTime = rp.BreakTime.Value;
					break;
				}
			}

			FChangeStopTime oForm = new FChangeStopTime();
			oForm.InitContent(curStopTime);
			if (oForm.ShowDialog(this) == DialogResult.OK)
			{
				foreach (Node node in TreeRoutePoints.SelectedNodes)
				{
					BaseRoutePlanPoint rp = node.Tag as BaseRoutePlanPoint;
					if (rp != null)
					{
						// The old value, or the route default when the point had none, is kept in
						// PrevBreakTime so RefreshSegmentData can shift later arrival times by the
						// difference.
						rp.PrevBreakTime = rp.BreakTime.IsNull ? new SqlInt32(bpr.DefaultBreakTime.IsNull ? 0 : bpr.DefaultBreakTime.Value) : rp.BreakTime;
						rp.BreakTime = new SqlInt32(oForm.StopTime);
					}
				}
				// Times are shifted before the tree is redrawn, so the tree shows the updated
				// arrivals.
				RefreshSegmentData(bpr);
				RefreshTree();
			}
		}

		/// <summary>
		/// In edit mode, or when the route's points are editable, the action is handed to
		/// OnBtnDownClick. Otherwise one document node that is not already New is returned to the
		/// New state with an annotation from the dialog.
		/// </summary>
		private void OnMIToRealizationClick(object sender, EventArgs e)
		{
			if (mEditMode)
			{
				OnBtnDownClick(sender, e);
				return;
			}
			
			if (TreeRoutePoints.SelectedNodes.Count != 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeState"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			if (PlanRouteList.SelectedBasePlanRoute == null) return;
			BaseDelivDoc dd = TreeRoutePoints.SelectedNodes[0].Tag as BaseDelivDoc;
			if (dd == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeState"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			// The silent check shows no message when points are not editable; the handler then
			// goes on to the state change.
			if (CanEditPoints(true))
			{
				OnBtnDownClick(sender, e);
				return;
			}

			if ((dd.IdSendState == (int)DeliveryDocSendStates.New))
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DDocIsAlreadyNew"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			FDDocAnnotation oForm = new FDDocAnnotation();
			oForm.InitContent(dd.Annotation);
			if (oForm.ShowDialog(this) == DialogResult.OK)
			{
				dd.Annotation = oForm.Annotation;
				// The annotation is assigned before the state change, so it is kept on the
				// document object even if the change fails.
				if (dd.ChangeDocState(DeliveryDocSendStates.New, SqlDateTime.Null, true))
				{
					// Cell 10 of a document node shows its annotation.
					TreeRoutePoints.SelectedNodes[0].Cells[10].Text = dd.Annotation;
					DDSendStatesItem it = ComboDocSendState.SelectedItem as DDSendStatesItem;
					// The document is put back into the documents list only when its new state
					// matches the state filter chosen in the combo.
					if (dd.IdSendState == (int)it.State)
						AddDocument(dd);
				}
			}
		}

		private void MIAddCommentClick(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count != 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeAnnotation"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			if (PlanRouteList.SelectedBasePlanRoute == null) return;
			BaseDelivDoc dd = TreeRoutePoints.SelectedNodes[0].Tag as BaseDelivDoc;
			if (dd == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeAnnotation"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			FDDocAnnotation oForm = new FDDocAnnotation();
			oForm.InitContent(dd.Annotation);
			if (oForm.ShowDialog(this) == DialogResult.OK)
			{
				// The tree cell is updated only when ChangeDocAnnotation reports success.
				if (dd.ChangeDocAnnotation(oForm.Annotation))
				{
					TreeRoutePoints.SelectedNodes[0].Cells[10].Text = dd.Annotation;
				}
			}
		}

		/// <summary>
		/// Reloads the plan routes for the single day in DtDate, wrapped in Begin/End list refresh
		/// notifications that carry the object count.
		/// </summary>
		private void RefreshPlanRouteList()
		{
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.BeginListRefresh, base.ObjectCount));
			// The range is the DtDate value plus 86399 seconds, both in UTC; for example local
			// 00:00 to 23:59:59 of that day.
			PlanRouteList.RefreshList(DtDate.Value.ToUniversalTime(), DtDate.Value.AddSeconds(24 * 3600.0 - 1).ToUniversalTime(), -1);
			base.ObjectCount = PlanRouteList.RowCount;
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(base.ActIndex, EContentNotifyType.EndListRefresh, base.ObjectCount));
		}

		private void RefreshOrder()
		{
			DDSendStatesItem it = ComboDocSendState.SelectedItem as DDSendStatesItem;
			DateTime dt = ComboPeriod.GetEndDate(DateTime.Today);

			List<BaseDelivDoc> ls = null;
			// Only the New state passes true to LoadDocuments; a null result leaves the documents
			// table unchanged.
			if (it.State == DeliveryDocSendStates.New)
				ls = BaseDelivDoc.LoadDocuments(it, dt, true);
			else
				ls = BaseDelivDoc.LoadDocuments(it, dt, false);

			if (ls == null) return;

			FillDocumentsList(ls);
		}

		/// <summary>
		/// Creates and saves a route for one vehicle. A future day starts at 05:00 on that day.
		/// Otherwise the start is the day plus the current hour plus one and the current minutes:
		/// day at 00:00 with the time now 14:37 gives 15:37. Hours are added in local time before
		/// the UTC conversion.
		/// </summary>
		private BasePlanRoute CreateNewRoute(int idMO, DateTime day)
		{
			DateTime dt = day;
			if (day > DateTime.Now)
				dt = dt.AddHours(5).ToUniversalTime();
			else
			{
				dt = dt.AddHours(DateTime.Now.Hour + 1);
				dt = dt.AddMinutes(DateTime.Now.Minute);
				dt = dt.ToUniversalTime();
			}
			// The route length comes from config in hours, 15 by default, so the default example
			// ends at 06:37 the next day.
			int len = AGS.Config.GetValue("/Main/RoutePlan/RouteTime", 15);
			DateTime end = dt.AddHours(len);

			BasePlanRoute bpr = new BasePlanRoute()
			{
				IdMO = new SqlInt32(idMO),
				Name = string.Format("Plan TR-{0}", dt.ToString("ddMMyyyy")),
				StartTime = new SqlDateTime(dt),
				StopTime = new SqlDateTime(end),
				OrderPoints = AGS.Config.GetValue("/Main/RoutePlan/CheckOrder", false)
			};
			int defBreakTime = AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 15);
			// The config value is in minutes and the route stores seconds: the default 15 gives
			// 900.
			bpr.DefaultBreakTime = new SqlInt32(defBreakTime * 60);
			bpr.Save();
			return bpr;
		}

		private bool CanEditPoints()
		{
			return CanEditPoints(false);
		}

		/// <summary>
		/// Returns true only when a route is selected, it has a schedule id, and CheckNoEditable
		/// returns false for that id. A route without a schedule is never editable. The silent flag
		/// only suppresses the error messages.
		/// </summary>
		private bool CanEditPoints(bool silent)
		{
			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				if (!silent)
				{
					TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				else
					return false;
			}

			bool ok = false;
			if (!bpr.IdRoutePlannersSchedule.IsNull)
				ok = !BasePlanRoute.CheckNoEditable(bpr.IdRoutePlannersSchedule.Value);

			if (!ok)
			{
				if (!silent)
				{
					TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				else
					return false;
			}
			return true;
		}

		/// <summary>
		/// Adds a document to the points tree of the current route. It uses the point that already
		/// has the document's area, or else a new point appended at the end. An id of 0 means no
		/// area could be resolved, and the document is then ignored.
		/// </summary>
		private void AddNewDoc(BaseDelivDoc dd)
		{
			if (mCurrentPoints == null)
				return;
			int idArea = 0;
			if (!dd.IdArea.IsNull)
				idArea = dd.IdArea.Value;
			else
			{
				if (dd.Contractor.AreasCnt > 0 && !dd.Contractor.AreasLoaded)
					dd.Contractor.ReadAreas();
				if (dd.Contractor.AreasLst.Count > 0)
					idArea = dd.Contractor.AreasLst[0].IdArea.Value;
			}
			if (idArea == 0) return;

			for (int i = 0; i < TreeRoutePoints.Nodes.Count; i++)
			{
				// The direct cast requires every top-level node to carry a BaseRoutePlanPoint tag;
				// any other tag throws.
				BaseRoutePlanPoint brp = (BaseRoutePlanPoint)TreeRoutePoints.Nodes[i].Tag;
				if (brp.Area.IdArea == idArea)
				{
					Node n = AddTreeItemDoc(dd);
					TreeRoutePoints.Nodes[i].Nodes.Add(n);
					brp.DocsList.Add(dd);
					if (!dd.Value.IsNull)
						brp.Area.Value += Convert.ToDouble(dd.Value.Value);
					if (!dd.BoxesCnt.IsNull)
						brp.Area.BoxesCount += dd.BoxesCnt.Value;
					if (!dd.IdOrderType.IsNull)
					{
						// Mixed order types reset the point's type to 0: an area of type 2
						// receiving a type 3 document becomes 0, and stays 0 for later documents.
						if (brp.Area.IdOrderType != dd.IdOrderType.Value)
							brp.Area.IdOrderType = 0;
					}
					// The document id is recorded in both branches, and only after the tree and
					// point lists were updated.
					mCurrentDocs.Add(dd.IdDeliveryDocument.Value, false);
					return;
				}
			}

			BaseRoutePlanPoint brpNew = new BaseRoutePlanPoint();
			// If the area cannot be read, nothing is added, including the mCurrentDocs entry.
			if (!brpNew.Area.Read(idArea)) return;
			brpNew.Anchor = false;
			brpNew.DocsList.Add(dd);
			brpNew.Expanded = true;
			// PointOrder equals the list count before the add, so orders run from zero in
			// insertion order.
			brpNew.PointOrder = new SqlInt32(mCurrentPoints.Count);
			brpNew.IdRoutePlanner = new SqlInt32(base.ActIndex);
			if (!dd.Value.IsNull)
				brpNew.Area.Value += Convert.ToDouble(dd.Value.Value);
			if (!dd.BoxesCnt.IsNull)
				brpNew.Area.BoxesCount += dd.BoxesCnt.Value;
			if (!dd.IdOrderType.IsNull)
			{
				brpNew.Area.IdOrderType = dd.IdOrderType.Value;
			}

			Node n1 = AddTreeItemArea(brpNew);
			Node n2 = AddTreeItemDoc(dd);
			n1.Nodes.Add(n2);
			n1.Expand();
			TreeRoutePoints.Nodes.Add(n1);
			mCurrentPoints.Add(brpNew);
			mCurrentDocs.Add(dd.IdDeliveryDocument.Value, false);
		}

		/// <summary>
		/// Consumes the itinerary in order: the first entry if it is a DepartWaypoint, then each
		/// ArriveWaypoint. Each consumed entry is matched to the next item of mCurrentPoints. The
		/// list therefore needs at least as many points as consumed entries. Other entry types are
		/// ignored. The method returns the clock after the last point's break.
		/// </summary>
		private DateTime SetSegmentsData(BasePlanRoute route, List<RouteItinerary> list)
		{
			DateTime dt = route.StartTime.Value;
			int locBreakTime = route.DefaultBreakTime.IsNull ? 0 : route.DefaultBreakTime.Value;
			int pLocNr = 0, iEntryTime = 0, iPrevEntryTime = 0;
			for (int i = 0; i < list.Count; i++)
			{
				RouteItinerary ri = list[i];
				if (i == 0 && ri.Type == ItineraryType.DepartWaypoint)
				{
					// EntryTime is in days and is turned into whole seconds. The segment time is
					// the difference from the previous entry, and the arrival is the running clock
					// plus that segment. Example: start 08:00, departure at 0 s gives arrival
					// 08:00; a 900 s break moves the clock to 08:15; the next arrival at 900 s
					// gives a 900 s segment and arrival 08:30.
					iEntryTime = (int)(ri.EntryTime * 24 * 60 * 60);
					BaseRoutePlanPoint p0 = mCurrentPoints[pLocNr];
					p0.SegmentLen = new SqlSingle(ri.EntryDistance);
					p0.SegmentTime = iEntryTime - iPrevEntryTime;
					p0.SumaryTime = dt.AddSeconds(p0.SegmentTime.Value);
					dt = p0.SumaryTime.Value;
					if (!p0.BreakTime.IsNull)
						dt = dt.AddSeconds(p0.BreakTime.Value);
					else
						dt = dt.AddSeconds(locBreakTime);
					iPrevEntryTime = iEntryTime;
					pLocNr += 1;
					continue;
				}
				if (ri.Type == ItineraryType.ArriveWaypoint)
				{
					iEntryTime = (int)(ri.EntryTime * 24 * 60 * 60);
					BaseRoutePlanPoint p = mCurrentPoints[pLocNr];
					p.SegmentLen = new SqlSingle(ri.EntryDistance);
					p.SegmentTime = iEntryTime - iPrevEntryTime;
					p.SumaryTime = dt.AddSeconds(p.SegmentTime.Value);
					dt = p.SumaryTime.Value;
					if (!p.BreakTime.IsNull)
						dt = dt.AddSeconds(p.BreakTime.Value);
					else
						dt = dt.AddSeconds(locBreakTime);
					iPrevEntryTime = iEntryTime;
					pLocNr += 1;
					continue;
				}
			}
			return dt;
		}

		/// <summary>
		/// Each arrival is shifted by the total break change of all earlier points, and a point's
		/// own change only affects the points after it. Example: A's break goes from 900 to 1500 s;
		/// A stays, B and C move 600 s later.
		/// </summary>
		private void RefreshSegmentData(BasePlanRoute bpr)
		{
			int diffSeconds = 0;

			for (int i = 0; i < mCurrentPoints.Count; i++)
			{
				BaseRoutePlanPoint brp = mCurrentPoints[i];
				if (brp.SumaryTime.HasValue)
					brp.SumaryTime = brp.SumaryTime.Value.AddSeconds(diffSeconds);
				if (!brp.BreakTime.IsNull && !brp.PrevBreakTime.IsNull)
				{
					diffSeconds += brp.BreakTime.Value - brp.PrevBreakTime.Value;
					// Clearing PrevBreakTime keeps a second call from applying the same change
					// again.
					brp.PrevBreakTime = SqlInt32.Null;
				}
			}
		}

		/// <summary>
		/// Removes computed segment lengths, times and arrivals from all current points, and
		/// removes every map layer of the route.
		/// </summary>
		private void ClearRouteTrace(BasePlanRoute bpr)
		{
			foreach (BaseRoutePlanPoint brp in mCurrentPoints)
			{
				brp.SegmentLen = SqlSingle.Null;
				brp.SegmentTime = SqlInt32.Null;
				brp.SumaryTime = null;
			}
			bpr.LayersClear();
		}

		/// <summary>
		/// Builds an unsaved point (null id) for the area, ordered after the existing points, with
		/// its timing fields empty.
		/// </summary>
		private BaseRoutePlanPoint CreatePoint(BaseArea ba)
		{
			BaseRoutePlanPoint brpNew = new BaseRoutePlanPoint();
			brpNew.IdRoutePlannerPoint = SqlInt32.Null;
			brpNew.IdRoutePlanner = new SqlInt32(base.ActIndex);
			brpNew.PointOrder = new SqlInt32(mCurrentPoints.Count);
			brpNew.Area.IdArea = ba.IdArea;
			brpNew.Area.Name = ba.Name;
			brpNew.Area.Info = ba.Info;
			brpNew.Area.AreaType = ba.AreaType;
			brpNew.StartTime = SqlInt32.Null;
			brpNew.StopTime = SqlInt32.Null;
			brpNew.BreakTime = SqlInt32.Null;
			brpNew.IdVisitCondition = new SqlInt32(1);
			brpNew.SegmentLen = SqlSingle.Null;
			brpNew.SegmentTime = SqlInt32.Null;
			brpNew.SumaryTime = null;
			return brpNew;
		}

		/// <summary>
		/// Rebuilds the route's layers from scratch with the points layer as the only one. When
		/// points is null the route is left with no layers. Points are numbered from 1 in list
		/// order, and the points-changed flag is reset.
		/// </summary>
		private void SetupPointLayer(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
		{
			pr.LayersClear();
			if (points == null)
				return;

			Layer pl = new Layer();
			pl.LayerName = String.Format("Punkty {0}", pr.Name);
			MeasureObjectsCache mmo = AGS.CacheMgr.GetCache(CardFiles.MeasureObject) as MeasureObjectsCache;
			if (mmo != null)
			{
				MeasureObjectObj mo = mmo.GetItem(pr.IdMO.Value);
				if (mo != null)
				{
					string car = String.Format("{0}; {1}", mo.RefName, mo.Name);
					pl.LayerDesc = String.Format("{0}, {1}", car, pr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
				}
			}
			AGS.CacheMgr.RefreshCache(CardFiles.ClientAreas);
			int locNr = 1;
			foreach (BaseRoutePlanPoint brp in points)
			{
				MapObject po = CreateMapObj(brp, Color.Red, Color.FromArgb(160, Color.LightGreen), locNr++);
				pl.Add(po);
			}

			pr.LayersLst.Add(pl);
			mPointsChanged = false;
		}

		/// <summary>
		/// Uses layer index 1 as the route layer, reusing it when exactly two layers exist and
		/// appending a new one otherwise. Layer 0 must exist, since its description is copied.
		/// </summary>
		private void SetupRouteLayer(BasePlanRoute bpr, RouteInformation info)
		{
			Layer rl = null;
			if (bpr.LayersLst.Count == 2)
			{
				rl = bpr.LayersLst[1];
				rl.Clear();
			}
			else
			{
				rl = new Layer();
				bpr.LayersLst.Add(rl);
			}
			rl.LayerName = String.Format("Trasa {0}", bpr.Name);
			rl.LayerDesc = bpr.LayersLst[0].LayerDesc;

			Route r = new Route();
			r.Color = Color.Blue;
			r.Visible = true;
			r.Name = bpr.Name;
			r.CarRefNr = bpr.Name;
			r.Desc = rl.LayerDesc;
			r.FrameVisible = true;
			r.Tag = EFrameTypeRoutePlan.None;
			r.ColorFont = Color.Black;
			r.FrameRenderer = new RoutePlanFrameRenderer(r);

			// The route line follows every point of the route information's Representation, in
			// order, as longitude and latitude.
			foreach (PositionPoint pp in info.Representation)
			{
				LonLat ll = r.AddPoint();
				ll.SetLonLat(pp.Longitude, pp.Latitude);
			}
			rl.Add(r);
		}
	}
}
