/*
 * Drives the content pane of the route planning form. It shows a selected plan route's header
 * fields, lists the route's points in a tree and its contractors in a table, and enables commands
 * by access and selection. It also optimizes the route segment by segment between anchor points
 * and builds the header and data table used for printing. SetContent stores the points returned by
 * GetPointsFromDB in mCurrentPoints, which FillTree, OptimizeRoute and FillPrintTable all read,
 * and ClearContent sets it back to null. ChangeColors creates the right-aligned style that tree
 * cells use, and CreatePrintTableColumns must build mDataTable before FillPrintTable fills it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using FentaTo;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Utils;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;

using FentaTo.Log;

namespace Torlafen.RoutePlanning.Lorranex
{
    public partial class FLorranexRoutePlanning : Torlafen.BaseForms.CFBaseForm, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormPlugin, Torlafen.Plugins.IFormInitialize
    {
        /// <summary>
        /// Splits the route into segments that end at each anchored point and at the last point,
        /// and sends each segment with more than three points to mMapSource.OptimizeSegment. The
        /// results are merged into one list of route-wide indexes. Object i of the first layer must
        /// be the map object of mCurrentPoints[i], because its center is used as that point's
        /// position. If any segment fails to optimize, an error box is shown and null is returned
        /// instead of a partial list.
        /// </summary>
        List<OptimizedPoint> OptimizeRoute(BasePlanRoute bpr)
        {
            List<OptimizedPoint> result = new List<OptimizedPoint>();

            Layer lay = bpr.LayersLst[0];

            int start = 0;
            int end = 0;

            // Holds the positions of the segment being collected, always starting with the
            // previous segment's end point.
            List<PositionPoint> points = new List<PositionPoint>();
            for (int i = 0; i < mCurrentPoints.Count; i++)
            {
                MapObject mObject = lay[i];
                BaseRoutePlanPoint ppt = mCurrentPoints[i];
                points.Add(mObject.GetCenterObject());
                // The first point only opens the first segment; it can never close one.
                if (i == 0)
                {
                    continue;
                }

                if (i == mCurrentPoints.Count - 1 || ppt.Anchor)
                {
                    end = i;
                    // Example: with six points and an anchor at index 3, the first segment runs
                    // from 0 to 3, so 3 - 0 > 2 and four points are optimized. The next segment
                    // runs from 3 to 5, and 5 - 3 = 2 leaves it in its stored order. Segments of
                    // three or fewer points are never sent for optimization.
                    if ((end - start) > 2)
                    {
                        RouteOptimized route = mMapSource.OptimizeSegment(points);
                        if (route.Result != OptimizeResult.OptimizeOk)
                        {
                            TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OptimizeRouteError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                            return null;
                        }
                        // Segment results use indexes local to the segment, so start is passed in
                        // to shift them to positions in the whole route.
                        FillOptimizedPoints(result, route.OptimiezedPoints, start);
                    }
                    // The closing point is shared: it ends this segment and starts the next one.
                    start = end;

                    // A fresh point is built from the last collected coordinates so it can stay in
                    // the list after Clear as the first point of the next segment.
                    PositionPoint mPoint = new PositionPoint(points[points.Count - 1].Longitude, points[points.Count - 1].Latitude);

                    points.Clear();
                    points.Add(mPoint);
                }
            }
            return result;
        }
        /// <summary>
        /// Shifts each optimized point's source and destination indexes by start and appends it to
        /// result. Example: with start 3, a segment-local index 1 becomes 4. The items are changed
        /// in place, so the list passed in is left holding the shifted values too.
        /// </summary>
        private void FillOptimizedPoints(List<OptimizedPoint> result, List<OptimizedPoint> list, int start)
        {
            foreach (OptimizedPoint item in list)
            {
                item.DestinationEntryIndex += start;
                item.SourceEntryIndex += start;
                result.Add(item);
            }
        }
        /// <summary>
        /// Returns the area of the first selected tree node that carries a route point with an
        /// area, in SelectedNodes order. Returns null when nothing selected has one.
        /// </summary>
        private BaseArea GetAreaFromTree()
        {
            BaseArea ba = null;
            foreach (Node node in TreeRoutePoints.SelectedNodes)
            {
                BaseRoutePlanPoint pt = node.Tag as BaseRoutePlanPoint;
                if (pt != null && pt.Area != null)
                {
                    ba = pt.Area;
                    break;
                }
            }
            return ba;
        }
        /// <summary>
        /// Finds an area for the single selected document row, or returns null when zero or several
        /// rows are selected or the row tag is not a BaseDelivDoc.
        /// </summary>
        private BaseArea GetAreaFromDoc()
        {
            if (TableDocuments.SelectedItems.Length != 1)
            {
                return null;
            }
            BaseArea ba = null;
            BaseDelivDoc bdd = TableDocuments.SelectedItems[0].Tag as BaseDelivDoc;
            if (bdd != null)
            {
                // A document without its own area id falls back to the contractor's first area.
                // The contractor's areas are read lazily, only the first time they are needed.
                if (bdd.IdArea.IsNull)
                {
                    if (!bdd.Contractor.AreasLoaded)
                    {
                        bdd.Contractor.ReadAreas();
                    }
                    if (bdd.Contractor.AreasCnt.Value > 0)
                    {
                        ba = bdd.Contractor.AreasLst[0];
                    }
                }
                else
                {
                    // Only IdArea is set here, so any receiver that needs other area fields has to
                    // look them up by that id.
                    ba = new BaseArea(); 
                    ba.IdArea = new System.Data.SqlTypes.SqlInt32(bdd.IdArea.Value);
                }
            }
            return ba;
        }

        /// <summary>
        /// Asks the host to open the client areas card file on the given area by raising
        /// FormMessage. Nothing happens for a null area or when no form has that name. A user
        /// without access to that form gets an error box instead.
        /// </summary>
        private void GoToClientAreasCardFile(BaseArea ba)
        {
            if (ba == null )
            {
                return;
            }

            FormInfo fi = AGS.GetFormByName("FormClientAreasMap");
            if (fi == null)
            {
                return;
            }
            if (!AGS.Glob.User.HasAccessToForm(fi))
            {
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            if (FormMessage != null)
            {
                // The target id is packed from the fixed value 7000 and the target form's id, and
                // the area travels as the message payload.
                FormMessage(this, new FormMessageArgs(-1, EFormMessageType.ShowCardFileKey, Info.IdForm, 
                    FormMessageArgs.GetId((ushort)7000, (ushort)fi.IdForm), ba));
            }
        }

        /// <summary>
        /// Resets the pane to its empty state and tells listeners through ContentNotify with
        /// ActIndex 0.
        /// </summary>
        private void ClearContent()
        {
            ActIndex = 0;
            TBoxName.Text = "";
            TBoxMO.Text = "";
            TBoxFrom.Text = "";
            TBoxTo.Text = "";
            TBoxBreaks.Text = "";
            TBoxOrder.Text = "";
            TreeRoutePoints.Nodes.Clear();
            TreeRoutePoints.SelectedNodes.Clear();
            mCurrentContractors.Clear();
            mCurrentPoints = null;
            // Runs after the tree is cleared, so every button that depends on node or selection
            // counts ends up disabled as well.
            EnabledButtons(false);
            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ClearContent, ObjectCount));
            }
        }
        /// <summary>
        /// Shows the given route. Listeners hear Selected before any data loads and DataChanged
        /// only after the tree, the map layer and the buttons reflect the new points.
        /// </summary>
        private void SetContent(BasePlanRoute pr)
        {
            ActIndex = pr.IdRoutePlanner.Value;
            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Selected, ObjectCount));
            }
            TBoxName.Text = pr.Name;
            TBoxMO.Text = pr.MOName;
            TBoxFrom.Text = pr.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
            TBoxTo.Text = pr.StopTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
            // DefaultBreakTime is held in seconds (elsewhere it is passed to
            // TimeSpan.FromSeconds), so dividing by 60 shows minutes; for example, 900 is shown as
            // 15.
            TBoxBreaks.Text = string.Format("{0} min/postój", pr.DefaultBreakTime / 60);
            TBoxOrder.Text = pr.OrderPoints ? "Tak" : "Nie";

            // The same list feeds both the tree and the map layer, so tree order and layer object
            // order stay aligned, which OptimizeRoute depends on.
            mCurrentPoints = GetPointsFromDB(pr);

            FillTree(pr, mCurrentPoints);
            SetupPointLayer(pr, mCurrentPoints);
            EnabledButtons(true);
            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.DataChanged, ObjectCount));
            }
        }

        /// <summary>
        /// Applies the access rule first: the add buttons follow mAccessGranted alone, and every
        /// other command also needs enable to be true. Several commands add their own count rules.
        /// Optimize needs more than two route nodes, trace needs more than one and map needs at
        /// least one. Moving a point up or down needs exactly one selected node. Moving items
        /// between the document table and the tree needs a selection on the source side.
        /// </summary>
        private void EnabledButtons(bool enable)
        {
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
            BItemOptimalize.Enabled = enable && TreeRoutePoints.Nodes.Count > 2;
            BItemTrace.Enabled = enable && TreeRoutePoints.Nodes.Count > 1;
            BItemMap.Enabled = enable && TreeRoutePoints.Nodes.Count > 0;
            BItemPrev.Enabled = enable;
            BItemPrint.Enabled = enable;
            BItemPDF.Enabled = enable;
            BItemXLS.Enabled = enable;
            BtnDown.Enabled = enable && TableDocuments.SelectedItems.Length != 0;
            BtnUp.Enabled = enable && TreeRoutePoints.SelectedNodes.Count > 0;
        }

        /// <summary>
        /// Locks route and date selection, search and the add, modify and delete commands while
        /// editing, and enables only save and cancel. It also records the mode in mEditMode.
        /// </summary>
        private void SetEditState(bool editMode)
        {
            BItemAdd.Enabled = !editMode;
            BItemMod.Enabled = !editMode;
            BItemDel.Enabled = !editMode;
            BItemAutoPlan.Enabled = !editMode;
            PlanRouteList.Enabled = !editMode;
            DtDate.Enabled = !editMode;
            ObjectList.Enabled = !editMode;
            BFind.Enabled = !editMode;
            CBTreeUnits.Enabled = !editMode;
            TBFind.Enabled = !editMode;

            BItemCancel.Enabled = editMode;
            BItemSave.Enabled = editMode;
            mEditMode = editMode;
        }
        /// <summary>
        /// Rebuilds the contractor table inside BeginUpdate and EndUpdate so it redraws once. With
        /// no route loaded every contractor is listed; with a route loaded, contractors whose id is
        /// in mCurrentContractors are skipped.
        /// </summary>
        private void FillContractorsList(List<LorranexContractor> lst)
        {
            TableDocuments.BeginUpdate();
            TableDocuments.TableModel.Clear();
            foreach (LorranexContractor pc in lst)
            {
                if (mCurrentPoints == null || !mCurrentContractors.ContainsKey(pc.IdContractor.Value))
                {
                    AddContractor(pc);
                }
            }
            TableDocuments.EndUpdate();
        }

        /// <summary>
        /// Matches by IdDeliveryDocument value rather than by reference, with a linear scan, so two
        /// separately loaded copies of the same document count as one.
        /// </summary>
        bool InList(BaseDelivDoc doc, List<BaseDelivDoc> lst)
        {
            foreach (BaseDelivDoc item in lst)
            {
                if (item.IdDeliveryDocument.Value == doc.IdDeliveryDocument.Value)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends one read-only, light-green row for a LorranexContractor and silently ignores any
        /// other contractor type. The row keeps the contractor in its Tag so selection handlers can
        /// get it back.
        /// </summary>
        private void AddContractor(BaseContractor contractor)
        {
            LorranexContractor p = contractor as LorranexContractor;
            if (p == null)
            {
                return;
            }
            Color color = Color.White;
            
            color = Color.FromArgb(185, 255, 185);
            XPTable.Models.CellStyle cs = new XPTable.Models.CellStyle();
            cs.WordWrap = false;
            cs.Padding = new XPTable.Models.CellPadding(2, 2, 2, 2);
            cs.BackColor = color;
            
            XPTable.Models.Row row = new XPTable.Models.Row();
            row.Editable = false;
            row.BackColor = color;

            row.Cells.Add(new XPTable.Models.Cell(p.IdClientForeignDB.ToString(), cs));
            row.Cells.Add(new XPTable.Models.Cell(p.NameP1, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.PostCode, cs));
            
            // The area column image uses index 0 by default, index 1 when the first area's color
            // equals AGS.Const.ErrAreaColor, and index 2 when the contractor has no areas at all.
            // This cell takes an image and no text style.
            Bitmap img = mAreaImgList.Images[0] as Bitmap;
            if (p.AreasLst != null && p.AreasLst.Count > 0)
            {
                if (!p.AreasLst[0].AreaColor.IsNull && p.AreasLst[0].AreaColor == Torlafen.Kernel.AGS.Const.ErrAreaColor)
                    img = mAreaImgList.Images[1] as Bitmap;
            }
            else
            {
                img = mAreaImgList.Images[2] as Bitmap;
            }
            row.Cells.Add(new XPTable.Models.Cell("", img));
            
            row.Cells.Add(new XPTable.Models.Cell(p.City, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.StreetAdr, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.StreetNumber, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.LocalNumber, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.Regon, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.Box20, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.Box24, cs));
            row.Cells.Add(new XPTable.Models.Cell(p.NameP2, cs));
            
            row.Tag = p;
            TableDocuments.TableModel.Rows.Add(row);
        }

        /// <summary>
        /// Rebuilds the tree from the given points inside a single update and clears
        /// mCurrentContractors. A null list leaves the tree empty. Points without an area or area
        /// name get no node, so the node count can be lower than the point count.
        /// </summary>
        private void FillTree(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
        {
            TreeRoutePoints.BeginUpdate();
            TreeRoutePoints.Nodes.Clear();
            mCurrentContractors.Clear();
            if (points != null)
            {
                foreach (BaseRoutePlanPoint pt in points)
                {
                    Node n = AddTreeItemArea(pt);
                    if (n != null)
                    {
                        n.Expand();
                        TreeRoutePoints.Nodes.Add(n);
                    }
                }
            }

            TreeRoutePoints.EndUpdate();
        }
        /// <summary>
        /// Builds the tree node for one route point, or returns null when the point has no area or
        /// area name. The node text shows PointOrder plus one, so a point stored with order 0
        /// appears as "1.". Seven cells follow in a fixed order: Box20, Box24, arrival time,
        /// segment length, segment time, break time and person. RefreshAreaTreeItem relies on that
        /// order.
        /// </summary>
        private Node AddTreeItemArea(BaseRoutePlanPoint pt)
        {
            if (pt.Area == null || pt.Area.Name == null)
            {
                return null;
            }
            Node nd = new Node();
            nd.Text = string.Format("{0}.  {1}; {2}", pt.PointOrder.Value + 1, pt.Area.Name.Trim(), pt.Area.Info.Trim());
            // Image 0, or 3 when anchored, marks points that have documents or an area whose
            // IdOrderType is 0. The remaining points use 4, or 5 when anchored.
            if (pt.DocsList.Count > 0 || pt.Area.IdOrderType == 0)
            {
                nd.ImageIndex = pt.Anchor ? 3 : 0;
            }
            else
            {
                nd.ImageIndex = pt.Anchor ? 5 : 4;
            }
            nd.Tag = pt;

            int box20 = 0;
            int box24 = 0;
            string person = "";
            if (pt.Contractor != null)
            {
                SetOp(pt.Contractor.Info, out box20, out box24);
                person = pt.Contractor.NameP2;
            }
            Cell c = new Cell(box20.ToString());
            // mRightAlign is created in ChangeColors, so that method has to run before any nodes
            // are built.
            c.StyleNormal = mRightAlign;
            nd.Cells.Add(c);

            c = new Cell(box24.ToString());
            c.StyleNormal = mRightAlign;
            nd.Cells.Add(c);

            string arriveTime = "";
            if (pt.SumaryTime.HasValue)
            {
                arriveTime = pt.SumaryTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
            }
            c = new Cell(arriveTime);

            nd.Cells.Add(c);

            // SegmentLen is treated as meters. For example, 12345 becomes "12.3 km".
            c = new Cell(pt.SegmentLen.IsNull ? "" : string.Format("{0:F1} km", pt.SegmentLen.Value / 1000.0f));
            nd.Cells.Add(c);

            string segmenttime = "";
            if (!pt.SegmentTime.IsNull)
            {
                // SegmentTime holds seconds. For example, 5400 is shown as "01:30:00".
                segmenttime = TimeSpan.FromSeconds((double)pt.SegmentTime.Value).ToString();
            }
            c = new Cell(segmenttime);
            nd.Cells.Add(c);

            string breaktime = "";
            if (!pt.BreakTime.IsNull)
            {
                breaktime = TimeSpan.FromSeconds((double)pt.BreakTime.Value).ToString();
            }
            else if (!pt.SegmentTime.IsNull)
            {
                BasePlanRoute pr = this.PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
                if (pr != null && !pr.DefaultBreakTime.IsNull)
                {
                    breaktime = TimeSpan.FromSeconds((double)pr.DefaultBreakTime.Value).ToString();
                }
            }
            c = new Cell(breaktime);
            nd.Cells.Add(c);

            c = new Cell(person);
            nd.Cells.Add(c);
            return nd;
        }
        /// <summary>
        /// Reads the Op20 and Op24 values from a contractor's Info XML, passing 0 as the fallback
        /// for each. Empty info and XML that fails to parse leave both outputs at 0, and a parse
        /// failure is also logged instead of being thrown.
        /// </summary>
        public void SetOp(string info, out int box20, out int box24)
        {
            box20 = 0;
            box24 = 0;
            if (string.IsNullOrEmpty(info))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(info);
            }
            catch (Exception e)
            {
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                return;
            }

            FentaTo.XmlHelper hlp = new FentaTo.XmlHelper(doc);

            box20 = hlp.GetInt("Info/Op20", 0);
            box24 = hlp.GetInt("Info/Op24", 0);

        }

        /// <summary>
        /// Updates every top-level node in place from its tagged point without rebuilding the tree.
        /// Each node must therefore carry a BaseRoutePlanPoint with an area, which FillTree
        /// guarantees.
        /// </summary>
        private void RefreshTree()
        {
            foreach (Node item in TreeRoutePoints.Nodes)
            {
                RefreshAreaTreeItem(item);
            }
        }

        /// <summary>
        /// Rewrites the text and cells 1 to 7 of an existing node in the order AddTreeItemArea
        /// appends them. Every cell is reset to empty when its value is missing, so stale text from
        /// the previous state cannot remain.
        /// </summary>
        private void RefreshAreaTreeItem(Node node)
        {
            BaseRoutePlanPoint pt = (BaseRoutePlanPoint)node.Tag;

            node.Text = string.Format("{0}.  {1}; {2}", pt.PointOrder.Value + 1, pt.Area.Name.Trim(), pt.Area.Info.Trim());
            // Here the image depends only on the area's IdOrderType and on the anchor flag.
            if (pt.Area.IdOrderType == 0)
            {
                node.ImageIndex = pt.Anchor ? 3 : 0;
            }
            else
            {
                node.ImageIndex = pt.Anchor ? 5 : 4;
            }
            int box20 = 0;
            int box24 = 0;
            string person = "";
            if (pt.Contractor != null)
            {
                SetOp(pt.Contractor.Info, out box20, out box24);
                person = pt.Contractor.NameP2;
            }

            node.Cells[1].Text = box20.ToString();
            node.Cells[2].Text = box24.ToString();

            if (pt.SumaryTime.HasValue)
            {
                node.Cells[3].Text = pt.SumaryTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
            }
            else
            {
                node.Cells[3].Text = "";
            }
            if (!pt.SegmentLen.IsNull)
            {
                node.Cells[4].Text = string.Format("{0:F1} km", pt.SegmentLen.Value / 1000.0f);
            }
            else
            {
                node.Cells[4].Text = "";
            }
            if (!pt.SegmentTime.IsNull)
            {
                node.Cells[5].Text = TimeSpan.FromSeconds((double)pt.SegmentTime.Value).ToString();
            }
            else
            {
                node.Cells[5].Text = "";
            }
            if (!pt.BreakTime.IsNull)
            {
                node.Cells[6].Text = TimeSpan.FromSeconds((double)pt.BreakTime.Value).ToString();
            }
            else
            {
                node.Cells[6].Text = "";
                if (!pt.SegmentTime.IsNull)
                {
                    BasePlanRoute pr = this.PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
                    if (pr != null && !pr.DefaultBreakTime.IsNull)
                    {
                        node.Cells[6].Text = TimeSpan.FromSeconds((double)pr.DefaultBreakTime.Value).ToString();
                    }
                }
            }
            node.Cells[7].Text = person;
        }

        /// <summary>
        /// Adds a column of the given name and type to dt and returns it so the caller can set
        /// further properties.
        /// </summary>
        public DataColumn AddColumn(DataTable dt, string name, Type typ)
        {
            DataColumn dc = new DataColumn(name, typ);
            dt.Columns.Add(dc);
            return dc;
        }

        /// <summary>
        /// Creates a fresh mDataTable with the columns the print report reads. It has to run before
        /// FillPrintTable, which only clears and refills the rows.
        /// </summary>
        void CreatePrintTableColumns()
        {
            mDataTable = new DataTable("Lorranex");
            AddColumn(mDataTable, "Localization", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "DocsList", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "FuelCount", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "FuelType", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "ArriveTime", System.Type.GetType("System.DateTime"));
            AddColumn(mDataTable, "Distance", System.Type.GetType("System.Double"));
            AddColumn(mDataTable, "SegmentTime", System.Type.GetType("System.Int32"));
            AddColumn(mDataTable, "Annotation", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "TankPoint", System.Type.GetType("System.Int32"));
        }
        /// <summary>
        /// Builds a portrait header for the report. The first parameter line comes from the measure
        /// object cache and stays unset when the cache or the item is missing. The second line is
        /// the route's start date in local time.
        /// </summary>
        public MSRepViewHeader FillPrintHeader(BasePlanRoute route)
        {
            MSRepViewHeader header = new MSRepViewHeader();
            header.FillMembers();

            header.Landscape = false;
            header.RepSymbol = "Lorranex";

            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            if (moCache != null)
            {
                MeasureObjectObj moObj = moCache.GetItem(route.IdMO.Value);
                if (moObj != null)
                {
                    header.RepParamsLine1 = string.Format("{0}, {1}", moObj.RefName, moObj.Name);
                }
            }
            header.RepParamsLine2 = route.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd");
            return header;
        }
        /// <summary>
        /// Fills one print row per current point. Columns that have no value stay DBNull, for
        /// example ArriveTime when SumaryTime is absent.
        /// </summary>
        DataTable FillPrintTable(BasePlanRoute route)
        {
            mDataTable.Rows.Clear();
            foreach (BaseRoutePlanPoint pt in mCurrentPoints)
            {
                DataRow row = mDataTable.NewRow();
                StringBuilder deliveryDocuments = new StringBuilder("");
                StringBuilder fuelCount = new StringBuilder("");
                StringBuilder fuelType = new StringBuilder("");
                StringBuilder annotation = new StringBuilder("");

                // Empty parts are dropped, and only the first three info parts are used. Example:
                // name N and info "A;B;C;D" give "N\nA; B\nC".
                string[] info = pt.Area.Info.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                string places = string.Format("{0}\n", pt.Area.Name);
                if (info.Length > 0)
                {
                    places += info[0];
                }
                if (info.Length > 1)
                {
                    places += "; " + info[1];
                }
                if (info.Length > 2)
                {
                    places += "\n" + info[2];
                }
                if (pt.DocsList.Count > 0)
                {
                    foreach (BaseDelivDoc item in pt.DocsList)
                    {
                        // "Inne" is the fallback label. A document with a null order type,
                        // NOTDEFINED, or a type missing from FuelTypesDict.Dict keeps that label;
                        // otherwise it gets the short name from DictShort.
                        string sft = "Inne";

                        if (!item.IdOrderType.IsNull)
                        {
                            BradeZaWebApi.Application.Shared.Vehicles.FuelTypes ft = (BradeZaWebApi.Application.Shared.Vehicles.FuelTypes)item.IdOrderType.Value;
                            if (ft != BradeZaWebApi.Application.Shared.Vehicles.FuelTypes.NOTDEFINED && FuelTypesDict.Dict.ContainsKey(ft))
                            {
                                sft = FuelTypesDict.DictShort[ft];
                            }
                        }

                        deliveryDocuments.AppendFormat("{0}\n", item.Number);
                        fuelCount.AppendFormat("{0}\n", item.BoxesCnt.IsNull ? 0 : item.BoxesCnt.Value);
                        fuelType.AppendFormat("{0}\n", sft);
                        XMLDocSupport di = new XMLDocSupport("Info");
                        if (!string.IsNullOrEmpty(item.Contractor.Info))
                        {
                            string s = item.Contractor.Info;
                            // Bare ampersands are escaped before loading, since an unescaped &
                            // would make the XML invalid.
                            if (s.IndexOf("&") >= 0)
                            {
                                s = s.Replace("&", "&amp;");
                            }
                            di.LoadXML(s);
                        }
                        else
                        {
                            di.InitDocument();
                        }
                        // Phone and NIP are appended only if their text is not already in the
                        // location, so several documents of one contractor add them once.
                        if (!string.IsNullOrEmpty(item.Contractor.Phone) && places.IndexOf(item.Contractor.Phone) == -1)
                        {
                            places += "\n" + item.Contractor.Phone;
                        }
                        if (!string.IsNullOrEmpty(item.Contractor.Nip) && places.IndexOf(item.Contractor.Nip) == -1)
                        {
                            places += "\n" + item.Contractor.Nip;
                        }
                        string name = di.GetValue("/Patron", "");
                        // The same substring check keeps a repeated Patron name from being listed
                        // twice in the annotation.
                        if (!string.IsNullOrEmpty(name) && annotation.ToString().IndexOf(name) == -1)
                        {
                            string s = name;
                            annotation.AppendFormat("{0}\n", s);
                        }
                        if (!string.IsNullOrEmpty(item.Annotation))
                        {
                            string s = item.Annotation;
                            // Each semicolon-separated annotation part is appended only if it does
                            // not already appear anywhere in the accumulated annotation text.
                            // Every document that has an annotation still ends its line with a
                            // newline.
                            string[] annot = s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string ss in annot)
                            {
                                if (annotation.ToString().IndexOf(ss) == -1)
                                {
                                    annotation.AppendFormat("{0};", ss);
                                }
                            }
                            annotation.Append("\n");
                        }
                    }
                }
                else if (pt.Area.IdOrderType != 0)
                {
                    string sft = "Inne";
                    {
                        BradeZaWebApi.Application.Shared.Vehicles.FuelTypes ft = (BradeZaWebApi.Application.Shared.Vehicles.FuelTypes)pt.Area.IdOrderType;
                        if (ft != 0 && FuelTypesDict.Dict.ContainsKey(ft))
                        {
                            sft = FuelTypesDict.DictShort[(BradeZaWebApi.Application.Shared.Vehicles.FuelTypes)pt.Area.IdOrderType];
                        }
                    }
                    fuelCount.AppendFormat("{0}\n", pt.Area.BoxesCount);
                    fuelType.AppendFormat("{0}\n", sft);
                    places = "Punkt poboru\n" + places;
                }
                row["Localization"] = places;
                row["DocsList"] = deliveryDocuments.ToString();
                row["FuelCount"] = fuelCount.ToString();
                row["FuelType"] = fuelType.ToString();
                row["Annotation"] = annotation.ToString();
                // TankPoint is 1 only when the location starts with the marker text, which only
                // the branch above adds at position 0.
                row["TankPoint"] = places.IndexOf("Punkt poboru") == 0 ? 1 : 0;
                if (pt.SumaryTime.HasValue)
                {
                    row["ArriveTime"] = pt.SumaryTime.Value.ToLocalTime();
                }
                if (!pt.SegmentLen.IsNull)
                {
                    row["Distance"] = pt.SegmentLen.Value / 1000.0f;
                }
                if (!pt.SegmentTime.IsNull)
                {
                    row["SegmentTime"] = pt.SegmentTime.Value;
                }
                mDataTable.Rows.Add(row);
            }
            return mDataTable;
        }

        /// <summary>
        /// Applies the shared background colors to the route list and header text boxes. It also
        /// creates the right-aligned style used by tree cells.
        /// </summary>
        private void ChangeColors()
        {
            this.PlanRouteList.BackColor = AGS.Const.ListBgColor;
            TBoxName.BackColor = AGS.Const.TextBoxBgColor;
            TBoxMO.BackColor = AGS.Const.TextBoxBgColor;
            TBoxFrom.BackColor = AGS.Const.TextBoxBgColor;
            TBoxTo.BackColor = AGS.Const.TextBoxBgColor;
            TBoxBreaks.BackColor = AGS.Const.TextBoxBgColor;
            TBoxOrder.BackColor = AGS.Const.TextBoxBgColor;
            mRightAlign = new ElementStyle();
            mRightAlign.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Far;
        }
    }
}
