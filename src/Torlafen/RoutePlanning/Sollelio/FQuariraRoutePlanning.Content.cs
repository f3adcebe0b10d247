/*
 * Builds and refreshes the route-planning form's content: map objects for plan points and delivery
 * documents, the route point tree, the table of unplanned documents and the print table schema.
 * SetContent loads a plan's points from the database and fills the tree, which also records the
 * ids of planned documents in mCurrentDocs; ClearContent empties both and sets mCurrentPoints to
 * null. FillDocumentsList uses that state to leave out documents already on the loaded plan.
 * Tracing and optimization read the centers of the plan's first map layer, which must be in the
 * same order as mCurrentPoints; map service failures show a message box and return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.Utils;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using XPTable.Models;
using Table = XPTable.Models.Table;
using Cell = XPTable.Models.Cell;
using TreeCell = DevComponents.AdvTree.Cell;
using DevComponents.DotNetBar.Rendering;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.LangTools;
using Torlafen.BaseForms;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using System.Diagnostics;
using Torlafen.Maps;
using Encoding = System.Text.Encoding;

namespace Torlafen.RoutePlanning.Sollelio
{
    public partial class FQuariraRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
		// Create map object for a route plan point
		private MapObject CreateMapObj( BaseRoutePlanPoint p, Color pt, Color frame, int nr )
		{
			// The area supplies the map object, and it is then restyled as a numbered plan marker;
			// Tag marks it as a route plan frame and Tag2 keeps the source point so map events can
			// reach it.
			MapObject mo = p.Area.GetMapObject(FentaTo.CacheRefreshType.CacheDisialbed);
			mo.Color = Color.GreenYellow;
			mo.Visible = true;
			mo.DescVisible = true;
			mo.NameVisible = true;
			mo.FrameVisible = true;
			mo.Name = p.Area.Name.Trim();
			mo.Desc = p.Area.Info.Trim();
			mo.CarDesc = "";
			// The number is padded to two digits, so nr 3 on area "Depot" gives "03: Depot".
			mo.CarRefNr = string.Format("{0:D2}: {1}", nr, p.Area.Name.Trim());
			mo.Number = nr;
			mo.CenterPtColor = pt;
			mo.CenterPtVisible = true;
			mo.CenterPtDiameter = 12;
			mo.ColorFrame = frame;
			mo.Tag = EFrameTypeRoutePlan.Name;
	
			mo.Tag2 = p;
			mo.ColorFont = Color.Black;
			mo.FrameRenderer = new RoutePlanFrameRenderer(mo);
			return mo;
		}

		// Create map object for a route plan document
		private MapObject CreateMapObj( BaseDelivDoc doc, Color pt, Color frame, int nr, BaseArea area )
		{
			// Same styling as the point overload, but the marker is placed on the given area while
			// Tag2 holds the document, and CarDesc carries a document summary.
			MapObject mo = area.GetMapObject(FentaTo.CacheRefreshType.CacheDisialbed);
			mo.Color = Color.GreenYellow;
			mo.Visible = true;
			mo.DescVisible = true;
			mo.NameVisible = true;
			mo.FrameVisible = true;
			mo.Name = area.Name.Trim();
			mo.Desc = area.Info.Trim();

			// A missing, undefined or unlisted order type keeps the default label.
			string ftstr = "Inne";
			if (doc.IdOrderType.IsNull == false)
			{
				FuelTypes ft = (FuelTypes) doc.IdOrderType.Value;
				if (ft != FuelTypes.Undefined && FuelTypesDict.Dict.ContainsKey(ft))
					ftstr = FuelTypesDict.DictShort[ft];
			}

			// Joins the trimmed document number, the short fuel label and the box count, separated
			// by two spaces.
			mo.CarDesc = string.Format("•{0}  {1}  {2}", doc.Number.Trim(), ftstr, doc.BoxesCnt);
			mo.CarRefNr = string.Format("{0:D2}: {1}", nr, area.Name.Trim());
			mo.Number = nr;
			mo.CenterPtColor = pt;
			mo.CenterPtVisible = true;
			mo.CenterPtDiameter = 12;
			mo.ColorFrame = frame;
			mo.Tag = EFrameTypeRoutePlan.Name;

			mo.Tag2 = doc;
			mo.ColorFont = Color.Black;
			mo.FrameRenderer = new RoutePlanFrameRenderer(mo);
			return mo;
		}

		// Trace route from EntryCollection
		private RouteInformation TraceRoute( BasePlanRoute bpr )
		{
			List<PositionPoint> points = new List<PositionPoint>();
			// Points follow the order of the objects in the first layer, so that layer must
			// already reflect the plan's point order.
			foreach (MapObject mo in bpr.LayersLst[0])
			{
				points.Add(mo.GetCenterObject());
			}
			return TracePoints(points);
		}

		// Trace route through points
		private RouteInformation TracePoints( List<PositionPoint> points )
		{
			// Zero or one point gives nothing to route, so null is returned without calling the
			// map source.
			if (points.Count <= 1)
				return null;
			RouteInformation ri = mMapSource.CalculateRoute(points);
			// A failed calculation is reported to the user here, so callers only need to test for
			// null.
			if (ri.Result != CalculateRoadResult.CalculateOk)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			}
			return ri;
		}

		// Return point on position into collection
		private BaseRoutePlanPoint GetPointOnPosition (int i, List<OptimizedPoint> opt)
		{
			// Looks up which source point was moved to position i; e.g. an entry with source 4 and
			// destination 2 makes position 2 return mCurrentPoints[4].
			foreach (OptimizedPoint p in opt)
			{
				if (p.DestinationEntryIndex == i)
					return mCurrentPoints[p.SourceEntryIndex];
			}
			// A position not named by any destination was left in place by the optimizer and keeps
			// its own point.
			return mCurrentPoints[i];
		}

		// Optimize route from EntryCollection
		List<OptimizedPoint> OptimizeRoute( BasePlanRoute bpr )
		{
			List<OptimizedPoint> res = new List<OptimizedPoint>();
			// Layer objects are read by the same index as mCurrentPoints, so both lists must line
			// up one to one.
			Layer obts = bpr.LayersLst[0];

			int prevAnchPoint = 0;
			int curAnchPoint = 0;
			List<PositionPoint> lst = new List<PositionPoint>();
			for (int i = 0; i < mCurrentPoints.Count; i++)
			{
				MapObject mo = obts[i];
				BaseRoutePlanPoint brp = mCurrentPoints[i];
				lst.Add(mo.GetCenterObject());
				// The first point starts the first segment and is never a segment end itself.
				if (i != 0)
				{
					// A segment ends at each anchored point and at the last point, so anchors stay
					// fixed and only the points between them are reordered.
					if (i == mCurrentPoints.Count - 1 || brp.Anchor)
					{
						curAnchPoint = i;
						// A gap of two or less leaves at most one point between the ends, which
						// can't be reordered; e.g. anchors at 0 and 3 enclose two points and are
						// optimized, anchors at 3 and 5 are not.
						if (curAnchPoint - prevAnchPoint > 2)
						{
							RouteOptimized optr = mMapSource.OptimizeSegment(lst);
							// One failed segment discards all earlier segment results and returns
							// null after telling the user.
							if (optr.Result != OptimizeResult.OptimizeOk)
							{   
								TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OptimizeRouteError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
								return null;
							}
							// The optimizer numbers points from the start of the segment, so they
							// are shifted by the segment's first index into plan-wide positions.
							FillOptimizedPoints(res, optr.OptimiezedPoints, prevAnchPoint);
						}
						prevAnchPoint = curAnchPoint;
						// The anchor ends this segment and starts the next one, so a copy of it is
						// kept as the new first point of lst.
						PositionPoint pointAnch = new PositionPoint(lst[lst.Count - 1].Longitude, lst[lst.Count - 1].Latitude);
						lst.Clear();
						lst.Add(pointAnch);
					}   
				}
			}
			// An empty list means no segment was long enough to optimize.
			return res;
		}

		// Fill OptimizedPoints
		private void FillOptimizedPoints( List<OptimizedPoint>  result, List<OptimizedPoint> list, int start )
		{
			foreach (OptimizedPoint p in list)
			{
				// The entries are changed in place, so the optimizer's list holds shifted indices
				// too; e.g. start 3 turns destination 1 into 4.
				p.DestinationEntryIndex += start;
				p.SourceEntryIndex += start;
				result.Add(p);
			}
		}

		//Get selected area from tree
		private BaseArea GetAreaFromTree()
		{
			BaseArea area = null;
			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				// Document nodes carry a BaseDelivDoc tag and are skipped, so the first selected
				// area node decides the result.
				BaseRoutePlanPoint part = node.Tag as BaseRoutePlanPoint;
				if (part != null && part.Area != null)
				{
					area = part.Area;
					break;
				}
			}
			return area;
		}

		// Get area from selected document in table
		private BaseArea GetAreaFromDoc()
		{
			// Nothing is returned unless exactly one document row is selected.
			if (TableDocuments.SelectedItems.Length != 1)
				return null;
			BaseArea area = null;
			BaseDelivDoc doc = TableDocuments.SelectedItems[0].Tag as BaseDelivDoc;
			if (doc != null)
			{
				// Without an area id on the document, the contractor's first area is used, loading
				// the contractor's areas on first use; a contractor with no areas gives null.
				if (doc.IdArea.IsNull)
				{
					if (doc.Contractor.AreasLoaded == false)
						doc.Contractor.ReadAreas();
					if (doc.Contractor.AreasCnt.Value > 0)
						area = doc.Contractor.AreasLst[0];
				}
				else
				{
					// Only the id is filled in here, so callers get an area stub rather than a
					// loaded area.
					area = new BaseArea();
					area.IdArea = new SqlInt32(doc.IdArea.Value);
				}
			}
			return area;
		}


		/// <summary>
		/// Asks the client areas map form to show the given area, sending the request through
		/// FormMessage and stopping silently if the area is null or that form isn't registered.
		/// </summary>
		private void GoToClientAreasCardFile(BaseArea ba)
		{
			if (ba == null) return;

			// client area form must be registered
			FormInfo fi = AGS.GetFormByName ("FormClientAreasMap");
			if (fi == null) return;

			// user must have read access
			if (!AGS.Glob.User.HasAccessToForm (fi))
			{
				TorlafenMessageBox.Show (LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			// The target id packs 7000 together with the target form's id, and the area travels as
			// the message payload.
			if (null != FormMessage)
				FormMessage (this, new FormMessageArgs (-1,
					EFormMessageType.ReqQuiet, Info.IdForm,
					FormMessageArgs.GetId((ushort) 7000, (ushort) fi.IdForm),
					ba));
		}

		// Clear window content
		private void ClearContent()
		{
			// ActIndex 0 is what ContentNotify receives to mean no plan is shown.
			ActIndex = 0;
			TBoxName.Text = "";
			TBoxMO.Text = "";
			TBoxFrom.Text = "";
			TBoxTo.Text = "";
			TBoxBreaks.Text = "";
			TBoxOrder.Text = "";
			TreeRoutePoints.Nodes.Clear();
			TreeRoutePoints.SelectedNodes.Clear();
			mCurrentDocs.Clear();
			// Null here tells FillDocumentsList that no plan is loaded, so every document is
			// listed.
			mCurrentPoints = null;
	
			EnabledButtons(false);
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ClearContent, ObjectCount));
		}

		// Set window content
		private void SetContent (BasePlanRoute pr)
		{
			// refresh content in node info
			ActIndex = pr.IdRoutePlanner.Value;
			// Listeners hear of the new selection before the points load and get a refresh notice
			// once the tree and layer are rebuilt.
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.SelectContent, ObjectCount));

			TBoxName.Text = pr.Name;
			TBoxMO.Text = pr.MOName;
			TBoxFrom.Text = pr.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
			TBoxTo.Text = pr.StopTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
			// The break time is divided by 60 for display, so 900 shows as "15 min/postój".
			TBoxBreaks.Text = string.Format("{0} min/postój", pr.DefaultBreakTime / 60);
			TBoxOrder.Text = pr.OrderPoints ? "Tak" : "Nie";

			// The tree and the point layer are both built from this list, which also serves
			// optimization and position lookups later.
			mCurrentPoints = RoutePlannerPoints.GetPointsFromDB(pr);

			FillTree(pr, mCurrentPoints);
			SetupPointLayer(pr, mCurrentPoints);

			EnabledButtons(true);
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.RefreshContent, ObjectCount));
		}

		// Enabled and disabled buttons ...
		private void EnabledButtons( bool enable )
		{
			// The add buttons depend only on access rights, while every other button also needs a
			// plan to be shown.
			BItemAdd.Enabled = mAccessGranted;
			BItemAddFast.Enabled = mAccessGranted;
			BItemAddWiz.Enabled = mAccessGranted;
			enable = mAccessGranted & enable;
			BItemMod.Enabled = enable;
			BItemDel.Enabled = enable;
			BItemOneUp.Enabled = enable && TreeRoutePoints.SelectedNodes.Count == 1;
			BItemOneDown.Enabled = enable && TreeRoutePoints.SelectedNodes.Count == 1;
			BItemAnchor.Enabled = enable && TreeRoutePoints.SelectedNodes.Count > 0;
			BItemAddArea.Enabled = enable;
			BItemAddBase.Enabled = enable;
			BItemAddExists.Enabled = enable;
			BItemAddNew.Enabled = enable;
			// Optimization needs at least three points, tracing two and the map view one, matching
			// the point counts that OptimizeRoute and TracePoints can use.
			BItemOptimalize.Enabled = enable && TreeRoutePoints.Nodes.Count > 2;
			BItemTrace.Enabled = enable && TreeRoutePoints.Nodes.Count > 1;
			BItemMap.Enabled = enable && TreeRoutePoints.Nodes.Count > 0;
			BItemPrev.Enabled = enable;
			BItemPrint.Enabled = enable;
			BItemPDF.Enabled = enable;
			BItemXLS.Enabled = enable;

			// Moving documents down needs a selected table row, and moving up needs a selected
			// tree node.
			BtnDown.Enabled = enable && TableDocuments.SelectedItems.Length > 0;
			BtnUp.Enabled = enable && TreeRoutePoints.SelectedNodes.Count > 0;
		}

		// Set edit state of window
		private void SetEditState(bool editMode)
		{
			BItemAdd.Enabled = !editMode;
			BItemMod.Enabled = !editMode;
			BItemDel.Enabled = !editMode;
			// The plan list and date picker are locked while editing so the shown plan can't
			// change before Save or Cancel.
			PlanRouteList.Enabled = !editMode;
			DtDate.Enabled = !editMode;
			BItemCancel.Enabled = editMode;
			BItemSave.Enabled = editMode;

			mEditMode = editMode;
		}

		// Fill documents table
		private void FillDocumentsList( List<BaseDelivDoc> lst )
		{
			TableDocuments.BeginUpdate();
			TableDocuments.TableModel.Clear();
			foreach (BaseDelivDoc dd in lst)
			{
				// While a plan is loaded, documents already on it are left out of the table.
				if (mCurrentPoints == null || !mCurrentDocs.ContainsKey(dd.IdDeliveryDocument.Value)) // filter only not planned docs
					AddDocument(dd);
			}
			// Removed documents are listed again only if their send state matches the one chosen
			// in the combo box and the incoming list doesn't already hold them.
			DDSendStatesItem itm = ComboDocSendState.SelectedItem as DDSendStatesItem;
			foreach (BaseDelivDoc dd in mRemoved)
			{
				if (dd.IdSendState.Value == (int) itm.State)
				{
					if (mCurrentPoints == null || !mCurrentDocs.ContainsKey(dd.IdDeliveryDocument.Value)) // filter only not planned docs
					{
						if (!InList(dd, lst))
							AddDocument(dd);
					}
				}
			}
			TableDocuments.EndUpdate();
		}

		// check if document is in list
		private bool InList( BaseDelivDoc doc, List<BaseDelivDoc> lst )
		{
			// Documents are matched by id rather than by reference, with a linear scan.
			foreach (BaseDelivDoc dd in lst)
			{
				if (dd.IdDeliveryDocument.Value == doc.IdDeliveryDocument.Value)
					return true;
			}
			return false;
		}


		private void AddDocument ( BaseDelivDoc doc )
		{
			Color backColor = Color.White;
			// Only documents with a date and send state 1 are colored: a date before one day prior
			// to today's midnight in UTC shows reddish, up to that midnight green, later ones
			// white.
			if (doc.Date.IsNull != true && doc.IdSendState.IsNull == false && doc.IdSendState.Value == 1)
			{
				DateTime dt = DateTime.Today.ToUniversalTime();
				if (doc.Date.Value < dt.AddDays(-1))
					backColor = Color.FromArgb(255, 213, 213);
				else if (doc.Date.Value <= dt)
					backColor = Color.FromArgb(185, 255, 185);
				else
					backColor = Color.White;
			}
	
			CellStyle cs = new CellStyle();
			cs.WordWrap = false;
			cs.Padding = new CellPadding(2, 2, 2, 2);
			cs.BackColor = backColor;

			Row r = new Row();
			r.Editable = false;
			r.BackColor = backColor;

			// Contractor info is read as XML to find a credit limit; empty info starts a blank
			// document, so the limit falls back to 0.
			XMLDocSupport xds = new XMLDocSupport("Info");
			if (String.IsNullOrEmpty(doc.Contractor.Info) == false)
			{
				string s = doc.Contractor.Info;
				// A bare ampersand would make the contractor info invalid XML, so it is escaped
				// before loading; this would also double-escape an existing "&amp;".
				if (s.IndexOf("&") >= 0)
					s = s.Replace("&", "&amp;");
				xds.LoadXML(s);
			}
			else 
				xds.InitDocument();

			// Columns in order: contractor name, limit, number, date, fuel type, boxes, value,
			// location icon, three location columns and annotation; every branch below adds the
			// same number of cells so rows stay aligned.
			r.Cells.Add(new Cell(doc.Contractor.NameP1, cs));
			double limit = xds.GetValue("/Limit", 0.0);
			if (limit > 0)
				r.Cells.Add(new Cell(limit, cs));
			else
				r.Cells.Add(new Cell(0, cs));
			r.Cells.Add(new Cell(doc.Number, cs));
			if (doc.Date.IsNull == false)
				r.Cells.Add(new Cell(doc.Date.Value, cs));
			else
				r.Cells.Add(new Cell("", cs));
			string ftstr = LC.Localizer["Common.Others"];
			if (doc.IdOrderType.IsNull == false)
			{
				FuelTypes ft = (FuelTypes) doc.IdOrderType.Value;
				if (ft != FuelTypes.Undefined && FuelTypesDict.Dict.ContainsKey(ft))
					ftstr = FuelTypesDict.Dict[ft];
			}
			r.Cells.Add(new Cell(ftstr, cs));
			if (doc.BoxesCnt.IsNull == false)
				r.Cells.Add(new Cell(doc.BoxesCnt.Value, cs));
			else
				r.Cells.Add(new Cell(0, cs));
			// A missing value is shown as 0.
			r.Cells.Add(new Cell(doc.Value.IsNull ? 0.0 : Convert.ToDouble(doc.Value.Value), cs));
			// destination area
			if (String.IsNullOrEmpty(doc.DestinationArea) == false)
			{
				r.Cells.Add(new Cell("", mAreaImgList.Images[0]));
				// The first part of the area string isn't shown; parts 1 to 3 fill the three
				// location columns, and missing parts become empty cells.
				string[] vals = doc.DestinationArea.Split(';');
				if (vals.Length > 1)
					r.Cells.Add(new Cell(vals[1], cs));
				else
					r.Cells.Add(new Cell("", cs));
				if (vals.Length > 2)
					r.Cells.Add(new Cell(vals[2], cs));
				else
					r.Cells.Add(new Cell("", cs));
				if (vals.Length > 3)
					r.Cells.Add(new Cell(vals[3], cs));
				else
					r.Cells.Add(new Cell("", cs));
			}
				// destination
			else if (String.IsNullOrEmpty(doc.Destination) == false)
			{
				r.Cells.Add(new Cell("", mAreaImgList.Images[1]));
				char[] arr = {';'};
				// Here parts 0 to 2 of the destination fill the location columns.
				string[] vals = doc.Destination.Split(arr);
				if (vals.Length > 0)
					r.Cells.Add(new Cell(vals[0], cs));
				else
					r.Cells.Add(new Cell("", cs));
				if (vals.Length > 1)
					r.Cells.Add(new Cell(vals[1], cs));
				else
					r.Cells.Add(new Cell("", cs));
				if (vals.Length > 2)
					r.Cells.Add(new Cell(vals[2], cs));
				else
					r.Cells.Add(new Cell("", cs));
			} 
				// areas for contractor
			else
			{
				// Icon 0 marks a contractor with areas and icon 1 one without, falling back to the
				// contractor's postal address.
				int ind = !(doc.Contractor.AreasCnt > 0) ? 1 : 0;
				r.Cells.Add(new Cell("", mAreaImgList.Images[ind]));
				r.Cells.Add(new Cell(doc.Contractor.PostCode, cs));
				r.Cells.Add(new Cell(doc.Contractor.City, cs));
				r.Cells.Add(new Cell(doc.Contractor.StreetAdr, cs));
			}

			r.Cells.Add(new Cell(doc.Annotation, cs));
			// The row keeps its document so selection handlers, such as GetAreaFromDoc, can read
			// it back.
			r.Tag = doc;
			TableDocuments.TableModel.Rows.Add(r);
		}

		// Fill route points tree
		private void FillTree( BasePlanRoute pr, List<BaseRoutePlanPoint> points )
		{
			TreeRoutePoints.BeginUpdate();
			TreeRoutePoints.Nodes.Clear();
			// The planned document ids are rebuilt together with the tree, so the two always
			// describe the same plan.
			mCurrentDocs.Clear();
			// area points
			if (points != null)
			{
				foreach (BaseRoutePlanPoint point in points)
				{
					Node anode = AddTreeItemArea(point);
					foreach (BaseDelivDoc dd in point.DocsList)
					{
						anode.Nodes.Add(AddTreeItemDoc(dd));
						mCurrentDocs.Add(dd.IdDeliveryDocument.Value, true);
					}
					// Area nodes start expanded so their documents are visible.
					anode.Expand();
					TreeRoutePoints.Nodes.Add(anode);
				}
			}
			TreeRoutePoints.EndUpdate();
		}

		// Add area point to tree
		private Node AddTreeItemArea( BaseRoutePlanPoint pt )
		{
			Node nd = new Node();
			// PointOrder counts from zero, so the first point shows as "1.".
			nd.Text = string.Format ("{0}.  {1}; {2}", pt.PointOrder.Value + 1, pt.Area.Name.Trim(), pt.Area.Info.Trim());
			// Images 0 and 3 mark points with documents or without an order type, images 4 and 5
			// the rest; the higher index of each pair marks an anchored point.
			if (pt.DocsList.Count > 0 || pt.Area.IdOrderType == 0)
				nd.ImageIndex = pt.Anchor ? 3 : 0;
			else
				nd.ImageIndex = pt.Anchor ? 5 : 4;
			nd.Tag = pt;

			// columns
			TreeCell cl = new TreeCell(pt.DocsList.Count.ToString());
			cl.StyleNormal = mRightAlign;
			nd.Cells.Add(cl);
			cl = new TreeCell(pt.Area.Value.ToString("F2"));
			cl.StyleNormal = mRightAlign;
			nd.Cells.Add(cl);
			string ftstr = "Inne";
			if (pt.Area.IdOrderType != 0)
			{
				FuelTypes ft = (FuelTypes) pt.Area.IdOrderType;
				if (ft != FuelTypes.Undefined && FuelTypesDict.Dict.ContainsKey(ft))
					ftstr = FuelTypesDict.Dict[ft];
			}
	
			cl = new TreeCell(ftstr);
			nd.Cells.Add(cl);
			cl = new TreeCell(pt.Area.BoxesCount.ToString());
			cl.StyleNormal = mRightAlign;
			nd.Cells.Add(cl);
			cl = new TreeCell("");
			nd.Cells.Add(cl);
			string dtstr = "";
			if (pt.SumaryTime != null)
				dtstr = ((DateTime) pt.SumaryTime).ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
			cl = new TreeCell(dtstr);
			nd.Cells.Add(cl);
			// Segment length is divided by 1000 for kilometres, so 12345 shows as "12.3 km".
			cl = new TreeCell(pt.SegmentLen.IsNull ? "" : string.Format("{0:F1} km", pt.SegmentLen.Value / 1000f));
			nd.Cells.Add(cl);
			string sg = "";
			if (pt.SegmentTime.IsNull == false)
				sg = TimeSpan.FromSeconds(pt.SegmentTime.Value).ToString();
			cl = new TreeCell(sg);
			nd.Cells.Add(cl);
			string bt = "";
			if (pt.BreakTime.IsNull == false)
				bt = TimeSpan.FromSeconds(pt.BreakTime.Value).ToString();
			cl = new TreeCell(bt);
			nd.Cells.Add(cl);
			cl = new TreeCell("");
			nd.Cells.Add(cl);
			return nd;
		}
	
		// Add document node to tree
		private Node AddTreeItemDoc( BaseDelivDoc dd )
		{
			Node nd = new Node();
			nd.Text = dd.Number;
			// Image 2 marks document nodes, apart from the area images.
			nd.ImageIndex = 2;
			nd.Tag = dd;

			// columns
			TreeCell cl = new TreeCell("");
			nd.Cells.Add(cl);
			decimal val = dd.Value.IsNull ? 0 : dd.Value.Value;
			cl = new TreeCell(val.ToString("F2"));
			cl.StyleNormal = mRightAlign;
			nd.Cells.Add(cl);
			string ftstr = "Inne";
			if (dd.IdOrderType.IsNull == false)
			{
				FuelTypes ft = (FuelTypes) dd.IdOrderType.Value;
				if (ft != FuelTypes.Undefined && FuelTypesDict.Dict.ContainsKey(ft))
					ftstr = FuelTypesDict.Dict[ft];
			}
			cl = new TreeCell(ftstr);
			nd.Cells.Add(cl);
			cl = new TreeCell(dd.BoxesCnt.IsNull ? "" : dd.BoxesCnt.Value.ToString());
			cl.StyleNormal = mRightAlign;
			nd.Cells.Add(cl);
			string dstr = "";
			if (dd.Date.IsNull == false)
				dstr = dd.Date.Value.ToLocalTime().ToString("yyyy-MM-dd");
			cl = new TreeCell(dstr);
			nd.Cells.Add(cl);
			cl = new TreeCell("");
			nd.Cells.Add(cl);
			cl = new TreeCell("");
			nd.Cells.Add(cl);
			cl = new TreeCell("");
			nd.Cells.Add(cl);
			cl = new TreeCell("");
			nd.Cells.Add(cl);
			cl = new TreeCell(dd.Annotation);
			nd.Cells.Add(cl);
			return nd;
		}

		// Refresh nodes in tree node
		private void RefreshTree( )
		{
			// Only top-level area nodes are refreshed; document child nodes keep their text.
			foreach (Node nd in TreeRoutePoints.Nodes)
			{
				RefreshAreaTreeItem(nd);
			}
		}

		// Refresh nodes of area in tree node
		private void RefreshAreaTreeItem( Node node )
		{
			// Updates an existing node in place after a point's order, anchor or route data
			// change, using the cell indexes set up by AddTreeItemArea; cells 5 and 10 aren't
			// touched.
			BaseRoutePlanPoint pt = (BaseRoutePlanPoint) node.Tag;
			node.Text = string.Format("{0}.  {1}; {2}", pt.PointOrder.Value + 1, pt.Area.Name.Trim(), pt.Area.Info.Trim());
			if (pt.DocsList.Count > 0 || pt.Area.IdOrderType == 0)
				node.ImageIndex = pt.Anchor ? 3 : 0;
			else
				node.ImageIndex = pt.Anchor ? 5 : 4;

			node.Cells[1].Text = pt.DocsList.Count.ToString();
			node.Cells[2].Text = pt.Area.Value.ToString("F2");
			string ftstr = "Inne";
			if (pt.Area.IdOrderType != 0)
			{
				FuelTypes ft = (FuelTypes) pt.Area.IdOrderType;
				if (ft != FuelTypes.Undefined && FuelTypesDict.Dict.ContainsKey(ft))
					ftstr = FuelTypesDict.Dict[ft];
			}
			node.Cells[3].Text = ftstr;
			node.Cells[4].Text = pt.Area.BoxesCount.ToString();
			if (pt.SumaryTime != null)
				node.Cells[6].Text = ((DateTime) pt.SumaryTime).ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
			else
				node.Cells[6].Text = "";
			if (pt.SegmentLen.IsNull == false)
				node.Cells[7].Text = string.Format("{0:F1} km", pt.SegmentLen.Value / 1000f);
			else
				node.Cells[7].Text = "";
			if (pt.SegmentTime.IsNull == false)
				node.Cells[8].Text = TimeSpan.FromSeconds(pt.SegmentTime.Value).ToString();
			else
				node.Cells[8].Text = "";
			if (pt.BreakTime.IsNull == false)
				node.Cells[9].Text = TimeSpan.FromSeconds(pt.BreakTime.Value).ToString();
			else
				node.Cells[9].Text = "";
		}

		/// <summary>
		/// Create column
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <param name="name">column name</param>
		/// <param name="typ">System.Type</param>
		/// <returns>DataColumn</returns>
		public DataColumn AddColumn(DataTable dt, string name, Type typ)
		{
			// Adds a column of the given name and type to the table and returns it so callers can
			// set more properties.
			DataColumn dc = new DataColumn(name, typ);
			dt.Columns.Add(dc);
			return dc;
		}

		/// <summary>
		/// Creating data table columns for print table
		/// </summary>
		private void CreatePrintTableColumns()
		{
			// create DataTable for report raw inputs
			mDataTable = new DataTable("Sollelio");
			// The column names and types define the rows the print report reads from mDataTable,
			// so any rows added later must fit this schema.
			AddColumn(mDataTable, "Localization", Type.GetType("System.String"));
			AddColumn(mDataTable, "DocsList", Type.GetType("System.String"));
			AddColumn(mDataTable, "FuelCount", Type.GetType("System.String"));
			AddColumn(mDataTable, "FuelType", Type.GetType("System.String"));
			AddColumn(mDataTable, "ArriveTime", Type.GetType("System.DateTime"));
			AddColumn(mDataTable, "Distance", Type.GetType("System.Double"));
			AddColumn(mDataTable, "SegmentTime", Type.GetType("System.Int32"));
			AddColumn(mDataTable, "Annotation", Type.GetType("System.String"));
			AddColumn(mDataTable, "TankPoint", Type.GetType("System.Int32"));
		}
    }
}
