/*
 * Handles the route-planning form's context-menu actions and the helpers they share. These actions
 * set a destination area on delivery documents, send documents or route points to a map form as
 * layers, change stop times and document states, and add documents as new route points. The
 * helpers work on the form's shared state: mCurrentPoints is the ordered list of points for the
 * selected route, mCurrentDocs holds the ids of documents already placed, and mNoIdRPP is counted
 * down to give new points ids. SetSegmentsData fills arrival times from a route itinerary, and
 * RefreshSegmentData later shifts them after break changes. SetupPointLayer must run before
 * SetupRouteLayer, because the route layer reads the points layer at index 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Maps;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Utils;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using XPTable.Editors;

namespace Torlafen.RoutePlanning
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FPrivibexRoutePlanning
    {
        //Events
        
        private void OnMISetAreaClick(object sender, EventArgs e)
        {
            if(TableDocuments.SelectedItems.Length == 0){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // lst collects the selected documents, and lst2 collects their distinct contractor
            // ids, used only to warn when the selection spans several contractors.
            var lst = new List<BaseDelivDoc>();
            var lst2 = new List<int>();
            foreach(XPTable.Models.Row r in TableDocuments.SelectedItems){
                var dd = r.Tag as BaseDelivDoc;
                // A row without a document tag ends the whole action before anything is changed.
                if(dd == null){
                    return;
                }
                lst.Add(dd);
                if(!lst2.Contains(dd.Contractor.IdContractor.Value)){
                    lst2.Add(dd.Contractor.IdContractor.Value);
                }
            }
            if(lst2.Count > 1){
                if(TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ToManyContr"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes){
                    return;
                }
            }
            if(lst.Count == 0){
                return;
            }
            List<int> contrList;
            // The contractor area list loaded here is passed both to the choice dialog and to the
            // database update, so both work on the same set.
            contrList = BaseDelivDoc.ContrAreasFromDB(lst);
            FChoiceArea fca;
            fca = new FChoiceArea(contrList);
            if(fca.ShowDialog() == DialogResult.OK){
                // The rows are changed only after the database update reports success, so the grid
                // never shows an area that was not stored.
                if(!BaseDelivDoc.UpdadeDestAreas(lst, contrList, fca.Area.IdArea.Value)){
                    return;
                }
                foreach(XPTable.Models.Row r in TableDocuments.SelectedItems){
                    var dd = r.Tag as BaseDelivDoc;
                    if(dd != null){
                        dd.IdArea = new SqlInt32(fca.Area.IdArea.Value);
                        dd.DestinationArea = string.Format("{0}; {1}", fca.Area.Name.Trim(), fca.Area.Info);
                        r.Cells[7].Image = mAreaImgList.Images[0];
                        // The area's Info is split on ';' into cells 8 to 10, with empty parts
                        // dropped; for example, "A;;B" gives cell 8 "A", cell 9 "B" and cell 10
                        // empty.
                        string[] strTab = fca.Area.Info.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strTab.Length > 0)
                            r.Cells[8].Text = strTab[0];
                        else
                            r.Cells[8].Text = "";
                        if (strTab.Length > 1)
                            r.Cells[9].Text = strTab[1];
                        else
                            r.Cells[9].Text = "";
                        if (strTab.Length > 2)
                            r.Cells[10].Text=strTab[2];
                        else
                            r.Cells[10].Text = "";
                    }
                }
            }
            fca = null;
            GC.Collect();
        }

        private void OnMILocalizeDocOnMapClick(object sender, EventArgs e)
        {
            if(TableDocuments.SelectedItems.Length == 0){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // The client-area cache is refreshed before map objects are built from area ids.
            AGS.CacheMgr.RefreshCache(CardFiles.ClientAreas);
            var layer = new Layer();
            layer.LayerName = LC.Localizer["RoutePlan.OrdersInfo"];
            layer.LayerDesc = LC.Localizer["RoutePlan.NewDocuments"];
            int pointOrder = 1;
            foreach(XPTable.Models.Row r in TableDocuments.SelectedItems){
                var dd = r.Tag as BaseDelivDoc;
                if(dd == null){
                    return;
                }
                BaseArea ba = null;
                // A document with no area of its own falls back to its contractor's first area,
                // loading the contractor's areas on first use; a document with neither is skipped.
                if(dd.IdArea.IsNull){
                    if(!dd.Contractor.AreasLoaded){
                        dd.Contractor.ReadAreas();
                    }
                    if(dd.Contractor.AreasCnt.Value > 0){
                        ba = dd.Contractor.AreasLst[0];
                    }
                }else{
                    ba = new BaseArea();
                    ba.IdArea = new SqlInt32(dd.IdArea.Value);
                }
                if(ba != null){
                    MapObject mi = this.CreateMapObj(dd, Color.Green, Color.FromArgb(160, Color.LightGreen), pointOrder, ba);
                    // Documents that resolve to an existing map object on this layer are merged
                    // into it: one line per document is added to its description, and pointOrder
                    // is not advanced.
                    MapObject mo = layer.FindMapObject2(mi);
                    if(mo != null){
                        // The fuel type's short name replaces this default label only when the
                        // document has a type other than None and that type is in the dictionary.
                        string type = "Inne";
                        if(!dd.IdOrderType.IsNull){
                            var ft = (FuelTypes)dd.IdOrderType.Value;
                            if (ft != FuelTypes.None){
                                if (FuelTypesDict.Dict.ContainsKey(ft)){
                                    type = FuelTypesDict.DictShort[ft];
                                }
                            }
                        }
                        mo.CarDesc += string.Format("\n•{0}  {1}  {2} l", dd.Number.Trim(), type, dd.BoxesCnt);
                    }else{
                        layer.Add(mi);
                        pointOrder++;
                    }
                }
            }
            // An empty layer means no selected document had an area, so nothing is sent.
            if(layer.Count == 0){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.SelDocsWithoutAreas"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }

            var llst = new LayersList();
            llst.Add(layer);
            if(FormMessage != null){
                // The map is only messaged when a listener is attached and the user has access to
                // the map planner form.
                if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap")){
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                FormMessage.Invoke(this, new FormMessageArgs(0, EFormMessageType.SendToMap, Info.IdForm, FormMessageArgs.GetId(8500, 8502), llst));
            }
        }
        
        private void OnMIGoToDocAreaClick(object sender, EventArgs e)
        {
            GoToClientAreasCardFile(GetAreaFromDoc());
        }
        
        private void OnMILocalizeAreaOnMapClick(object sender, EventArgs e)
        {
            if(TreeRoutePoints.SelectedNodes.Count <= 0){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            AGS.CacheMgr.RefreshCache(CardFiles.ClientAreas);
            // Points are sent only in the context of the selected route, whose measure object and
            // start time form the layer description when the cache has that object.
            var bpr = this.PlanRouteList.SelectedBasePlanRoute;
            if(bpr == null){
                return;
            }
            var layer = new Layer();
            layer.LayerName = string.Format("Punkty {0}", bpr.Name);
            var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache != null){
                MeasureObjectObj moo = cache.GetItem(bpr.IdMO.Value);
                if (moo != null){
                    var s = string.Format("{0}; {1}", moo.RefName, moo.Name);
                    layer.LayerDesc = string.Format("{0}, {1}", s, bpr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
                }
            }

            int pointOrder = 1;
            foreach(Node n in TreeRoutePoints.SelectedNodes){
                var bpp = n.Tag as BaseRoutePlanPoint;
                if(bpp != null){
                    // Every selected node that holds a route point becomes a numbered marker, in
                    // selection order starting at 1.
                    MapObject mi = this.CreateMapObj(bpp, Color.Red, Color.FromArgb(160, Color.LightGreen), pointOrder++);
                    layer.Add(mi);
                }
            }

            var llst = new LayersList();
            llst.Add(layer);
            if(FormMessage != null){
                if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap")){
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                FormMessage.Invoke(this, new FormMessageArgs(0, EFormMessageType.SendToMap, Info.IdForm, FormMessageArgs.GetId(8500, 8502), llst));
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
            if(TreeRoutePoints.SelectedNodes.Count <= 0){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeStops"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            var bpr = this.PlanRouteList.SelectedBasePlanRoute;
            if(bpr == null){
                return;
            }
            // The dialog opens with the break of the first selected point that has one, or else
            // with the route's default break, which is kept in seconds.
            int stopTime = bpr.DefaultBreakTime.IsNull ? 0 : bpr.DefaultBreakTime.Value;
            foreach(Node n in TreeRoutePoints.SelectedNodes){
                var bpp = n.Tag as BaseRoutePlanPoint;
                if(bpp != null && !bpp.BreakTime.IsNull){
                    stopTime = bpp.BreakTime.Value;
                    break;
                }
            }

            var fcst = new FChangeStopTime();
            fcst.InitContent(stopTime);
            if(fcst.ShowDialog(this) == DialogResult.OK){
                // Every selected point that is a route point gets the new break time.
                foreach(Node n in TreeRoutePoints.SelectedNodes){
                    var bpp = n.Tag as BaseRoutePlanPoint;
                    if(bpp != null){
                        // The old break, or the route default when the point had none, is kept in
                        // PrevBreakTime so that RefreshSegmentData can shift later arrivals by the
                        // difference.
                        bpp.PrevBreakTime = bpp.BreakTime.IsNull ? new SqlInt32(bpr.DefaultBreakTime.IsNull ? 0 : bpr.DefaultBreakTime.Value) : bpp.BreakTime;
                        bpp.BreakTime = new SqlInt32(fcst.StopTime);
                    }
                }
                // Arrival times are shifted before the tree is redrawn, so the tree shows the new
                // times.
                RefreshSegmentData(bpr);
                RefreshTree();
            }
        }

        private void OnMIToRealizationClick(object sender, EventArgs e)
        {
            // In edit mode the menu item acts the same as the down button.
            if(mEditMode){
                OnBtnDownClick(sender, e);
                return;
            }

            if(TreeRoutePoints.SelectedNodes.Count != 1){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeState"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            if(this.PlanRouteList.SelectedBasePlanRoute == null){
                return;
            }

            // The action needs exactly one selected node, and that node must carry a delivery
            // document rather than a route point.
            var bdd = TreeRoutePoints.SelectedNodes[0].Tag as BaseDelivDoc;
            if(bdd == null){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeState"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // When the selected route's points can be edited, the down button's path is used
            // instead, and the check is silent so no error box appears.
            if(CanEditPoints(true)){
                OnBtnDownClick(sender, e);
                return;
            }
            if(bdd.IdSendState == (int)DeliveryDocSendStates.Realization){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DDocIsAlreadyNew"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            var fe = new FDDocAnnotation();
            fe.InitContent(bdd.Annotation);
            if(fe.ShowDialog(this) == DialogResult.OK){
                // The annotation is set on the document before the state change, so the state
                // change works with the new text.
                bdd.Annotation = fe.Annotation;

                if(bdd.ChangeDocState(DeliveryDocSendStates.Realization, SqlDateTime.Null, true)){
                    TreeRoutePoints.SelectedNodes[0].Cells[10].Text = bdd.Annotation;
                    var dds = ComboDocSendState.SelectedItem as DDSendStatesItem;
                    // The document is passed to AddDocument only when its new state matches the
                    // state filter chosen in the combo.
                    if(bdd.IdSendState == (int)dds.State){
                        AddDocument(bdd);
                    }
                }
            }
        }

        private void MIAddCommentClick(object sender, EventArgs e)
        {
            if(TreeRoutePoints.SelectedNodes.Count != 1){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeAnnotation"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            if(this.PlanRouteList.SelectedBasePlanRoute == null){
                return;
            }
            
            var bdd = TreeRoutePoints.SelectedNodes[0].Tag as BaseDelivDoc;
            if(bdd == null){
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaToChangeAnnotation"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            var fe = new FDDocAnnotation();
            fe.InitContent(bdd.Annotation);
            if(fe.ShowDialog(this) == DialogResult.OK){
                // The grid cell is updated only when ChangeDocAnnotation reports success.
                if(bdd.ChangeDocAnnotation(fe.Annotation)){
                    TreeRoutePoints.SelectedNodes[0].Cells[10].Text = bdd.Annotation;
                }
            }
        }
        
        //Functions
                
        private void RefreshPlanRouteList()
        {
            if(ContentNotify != null){
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentLoadBegin, ObjectCount));
            }
            // The window runs from the picked date to 86399 seconds later, i.e. through 23:59:59
            // of that day, converted to UTC.
            this.PlanRouteList.RefreshList(DtDate.Value.ToUniversalTime(), DtDate.Value.AddSeconds(86399).ToUniversalTime(), -1);
            // ObjectCount is set between the begin and end notifications, so the end notification
            // carries the new row count.
            ObjectCount = this.PlanRouteList.RowCount;
            if(ContentNotify != null){
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentLoadEnd, ObjectCount));
            }
        }

        private void RefreshOrder()
        {
            var ssi = ComboDocSendState.SelectedItem as DDSendStatesItem;
            var endDt = ComboPeriod.GetEndDate(DateTime.Today);
            List<BaseDelivDoc> dds = null;
            
            // The third argument is true only when the chosen state is Realization.
            if (ssi.State == DeliveryDocSendStates.Realization)
            {
                dds = BaseDelivDoc.LoadDocuments(ssi, endDt, true);
            }
            else
            {
                dds = BaseDelivDoc.LoadDocuments(ssi, endDt, false);
            }
            // A null load result leaves the documents list as it was.
            if(dds == null){
                return;
            }
            FillDocumentsList(dds);
        }
        
        private BasePlanRoute CreateNewRoute(int idMO, DateTime day)
        {
            // A day later than now starts at 05:00; otherwise the route starts an hour after the
            // current time on that day, e.g. at 14:37 today it starts at 15:37, and the result is
            // converted to UTC.
            var dt = day;
            if (day > DateTime.Now)
                dt = dt.AddHours(5).ToUniversalTime();
            else
            {
                dt = dt.AddHours(DateTime.Now.Hour + 1);
                dt = dt.AddMinutes(DateTime.Now.Minute);
                dt = dt.ToUniversalTime();
            }

            // The route length in hours and the default break in minutes come from configuration,
            // each with a default of 15. The break is stored in seconds, so 15 gives 900.
            int newRouteTime = AGS.Config.GetValue(@"/Main/RoutePlan/RouteTime", 15);
            DateTime dtEnd = dt.AddHours(newRouteTime);
            var bpr = new BasePlanRoute
            {
                IdMO = new SqlInt32(idMO),
                Name = string.Format("Plan TR-{0}", dt.ToString("ddMMyyyy")),
                StartTime = new SqlDateTime(dt),
                StopTime = new SqlDateTime(dtEnd),
                OrderPoints = AGS.Config.GetValue(@"/Main/RoutePlan/CheckOrder", false)
            };
            int newStopTime = AGS.Config.GetValue(@"/Main/RoutePlan/BreakTime", 15);
            bpr.DefaultBreakTime = new SqlInt32(newStopTime * 60);
            // The route is saved before it is returned, so callers receive a stored route.
            bpr.Save();
            return bpr;
        }

        private bool CanEditPoints()
        {
            return CanEditPoints(false);
        }

        /// <summary>
        /// A route is editable only if it has a schedule id and CheckNoEditable returns false for
        /// that id. When silent is true, the messages are skipped and only the result is returned.
        /// </summary>
        private bool CanEditPoints(bool silent)
        {
            var bpr = this.PlanRouteList.SelectedBasePlanRoute;
            if(bpr == null){
                if(!silent){
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            bool ok = false;
            if(!bpr.IdRoutePlannersSchedule.IsNull){
                ok = !BasePlanRoute.CheckNoEditable(bpr.IdRoutePlannersSchedule.Value);
            }
            if(!ok){
                if(!silent){
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            return true;
        }

        private void AddNewDoc(BaseDelivDoc dd)
        {
            if(mCurrentPoints == null){
                return;
            }
            // An area id of 0 means that neither the document nor its contractor has an area, so
            // no point is added.
            int idArea = 0;
            if(!dd.IdArea.IsNull){
                idArea = dd.IdArea.Value;
            }else{
                if(dd.Contractor.AreasCnt > 0 && !dd.Contractor.AreasLoaded){
                    dd.Contractor.ReadAreas();
                }
                if(dd.Contractor.AreasLst.Count > 0){
                    idArea = dd.Contractor.AreasLst[0].IdArea.Value;
                }
            }
            if(idArea == 0){
                return;
            }

            BaseRoutePlanPoint bpp = new BaseRoutePlanPoint();
            // Unsaved points get negative ids by counting mNoIdRPP down, so they stay distinct
            // from each other within this form.
            bpp.IdRoutePlannerPoint = new SqlInt32(--mNoIdRPP);
            // If the area cannot be read, the point is dropped before it is added to the tree or
            // to mCurrentPoints.
            if (!bpp.Area.Read(idArea))
            {
                return;
            }
            bpp.Anchor = false;
            bpp.DocsList.Add(dd);
            bpp.Expanded = true;
            // PointOrder is the list count taken before the point is appended, so it is the
            // point's zero-based position at the end of the route.
            bpp.PointOrder = new SqlInt32(mCurrentPoints.Count);
            bpp.IdRoutePlanner = new SqlInt32(this.ActIndex);
            if(!dd.Value.IsNull)
            {
                // The document's value and box count are added to the point's area totals.
                bpp.Area.Value += Convert.ToDouble(dd.Value.Value);
            }
            if(!dd.BoxesCnt.IsNull)
            {
                bpp.Area.BoxesCount += dd.BoxesCnt.Value;
            }
            if (!dd.IdOrderType.IsNull)
            {
                bpp.Area.IdOrderType = dd.IdOrderType.Value;
            }
            Node nd = this.AddTreeItemArea(bpp, dd);
            TreeRoutePoints.Nodes.Add(nd);
            mCurrentPoints.Add(bpp);
            // The document id is recorded with false, and a document already in mCurrentDocs is
            // not added twice.
            if (!mCurrentDocs.ContainsKey(dd.IdDeliveryDocument.Value))
            {
                mCurrentDocs.Add(dd.IdDeliveryDocument.Value, false);
            }
        }

        /// <summary>
        /// Walks the itinerary and assigns each matching entry to the next entry of mCurrentPoints,
        /// so the list must have no more matching entries than there are points. It returns the
        /// time after the last point's break.
        /// </summary>
        private DateTime SetSegmentsData(BasePlanRoute route, List<RouteItinerary> list)
        {
            DateTime retDt;
            retDt = route.StartTime.Value;
            int dBreak = route.DefaultBreakTime.IsNull ? 0 : route.DefaultBreakTime.Value;
            int iPc = 0;
            int rTime = 0, pTime = 0, commonBreakTime = 0;
            int sTime = 0;
            for(int i = 0; i < list.Count; i++){
                RouteItinerary itin = list[i];
                // By operator precedence, an entry counts if it is the departure waypoint at index
                // 0 or any arrival waypoint.
                if(i == 0 && itin.Type == ItineraryType.DepartWaypoint || itin.Type == ItineraryType.ArriveWaypoint){
                    // EntryTime is in days, and multiplying by 86400 gives seconds from the route
                    // start.
                    rTime = (int) (itin.EntryTime * 24 * 60 * 60); // następny punkt
                    var bpp = mCurrentPoints[iPc];
                    bpp.SegmentLen = new SqlSingle((float)itin.EntryDistance);
                    // Segment time is the driving time since the previous point. For example, with
                    // a start of 08:00 and a 900 s break at each point, a departure at 0 gives
                    // 08:00, and an arrival at 0.05 days (4320 s) gives 08:15 + 72 min = 09:27.
                    bpp.SegmentTime = rTime - pTime;
                    bpp.SumaryTime = retDt.AddSeconds(bpp.SegmentTime.Value);
                    retDt = bpp.SumaryTime.Value;
                    sTime = 0;
                    if(!bpp.BreakTime.IsNull){
                        sTime = bpp.BreakTime.Value;
                        retDt = retDt.AddSeconds(sTime);
                    }else{
                        sTime = dBreak;
                        retDt = retDt.AddSeconds(sTime);
                    }
                    // StartTime is the arrival offset in seconds including all earlier breaks,
                    // e.g. 4320 + 900 = 5220 s, which matches the 09:27 arrival.
                    bpp.StartTime = rTime + commonBreakTime;
                    commonBreakTime += sTime;
                    System.Console.WriteLine("routeTime:{0}  prevPointTime:{1} break:{2}", rTime, pTime, sTime);
                    pTime = rTime;
                    iPc++;
                }
            }
            return retDt;
        }

        private void RefreshSegmentData(BasePlanRoute bpr)
        {
            int newWorkTime = 0;

            // newWorkTime adds up the break changes of the points passed so far, so a point's own
            // change moves only the points after it. For example, if B's break goes from 900 to
            // 1200, then C and every later point move 300 s.
            foreach(var bpp in mCurrentPoints){
                if(bpp.SumaryTime.HasValue){
                    bpp.SumaryTime = bpp.SumaryTime.Value.AddSeconds(newWorkTime);
                }
                // A point with no previous value saved has not changed its break since the
                // arrivals were counted, so it shifts nothing.
                if(!bpp.BreakTime.IsNull && !bpp.PrevBreakTime.IsNull){
                    newWorkTime += bpp.BreakTime.Value - bpp.PrevBreakTime.Value;
                    // PrevBreakTime is cleared so that a second call does not apply the same shift
                    // again.
                    bpp.PrevBreakTime = SqlInt32.Null;
                }
            }
        }

        private void ClearRouteTrace(BasePlanRoute bpr)
        {
            foreach (var bpp in mCurrentPoints)
            {
                // Only computed timing fields and the route's layers are reset, while point order
                // and breaks are kept.
                bpp.SegmentLen = new SqlSingle();
                bpp.SegmentTime = new SqlInt32();
                bpp.StartTime = new SqlInt32();
                bpp.SumaryTime = null;
            }
            bpr.LayersClear();
        }
        
        private BaseRoutePlanPoint CreatePoint(BaseArea ba)
        {
            var bpp = new BaseRoutePlanPoint();
            bpp.IdRoutePlannerPoint = new SqlInt32(--mNoIdRPP);
            bpp.IdRoutePlanner = new SqlInt32(this.ActIndex);
            // The point is numbered for appending at the end of mCurrentPoints.
            bpp.PointOrder = new SqlInt32(mCurrentPoints.Count);
            bpp.Area.IdArea = ba.IdArea;
            bpp.Area.Name = ba.Name;
            bpp.Area.Info = ba.Info;
            bpp.Area.AreaType = ba.AreaType;
            bpp.StartTime = SqlInt32.Null;
            bpp.StopTime = SqlInt32.Null;
            bpp.BreakTime = SqlInt32.Null;
            bpp.IdVisitCondition = new SqlInt32(1);
            bpp.SegmentLen = SqlSingle.Null;
            bpp.SegmentTime = SqlInt32.Null;
            bpp.StartTime = SqlInt32.Null;
            bpp.SumaryTime = null;
            return bpp;
        }

        private void SetupPointLayer(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
        {
            // Existing layers are removed first, so the points layer becomes index 0, which
            // SetupRouteLayer relies on.
            pr.LayersClear();
            if(points==null)
            {
                return;
            }
            Layer pLayer = new Layer();
            pLayer.LayerName = string.Format("Punkty {0}", pr.Name);
            var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache != null)
            {
                MeasureObjectObj moo = cache.GetItem(pr.IdMO.Value);
                if (moo != null)
                {
                    var s = string.Format("{0}; {1}", moo.RefName, moo.Name);
                    pLayer.LayerDesc = string.Format("{0}, {1}", s, pr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
                }
            }

            // The client-area cache is refreshed before markers are built from the points' areas.
            AGS.CacheMgr.RefreshCache(CardFiles.ClientAreas);

            int pointOrder = 1;
            foreach(var bpp in points)
            {
                MapObject mi = this.CreateMapObj(bpp, Color.Red, Color.FromArgb(160, Color.LightGreen), pointOrder++);
                pLayer.Add(mi);
            }
            pr.LayersLst.Add(pLayer);
            // Rebuilding the points layer marks the points as unchanged.
            mPointsChanged = false;
        }

        private void SetupRouteLayer(BasePlanRoute bpr, RouteInformation info)
        {
            Layer line = null;
            // When two layers exist, the one at index 1 is taken to be the route and is cleared
            // for reuse; otherwise a new one is appended after the points layer.
            if (bpr.LayersLst.Count == 2) //trasa
            {
                line = bpr.LayersLst[1];
                line.Clear();
            }
            else
            {
                line = new Layer();
                bpr.LayersLst.Add(line);
            }
            line.LayerName = string.Format("Trasa {0}", bpr.Name);
            // The route layer reuses the points layer's description, so SetupPointLayer must run
            // first.
            line.LayerDesc = bpr.LayersLst[0].LayerDesc;

            Route rt = new Route();
            rt.Color = Color.Blue;
            rt.Visible = true;
            rt.Name = bpr.Name;
            rt.CarRefNr = bpr.Name;
            rt.Desc = line.LayerDesc;
            rt.FrameVisible = true;
            rt.Tag = EFrameTypeRoutePlan.None;
            rt.ColorFont = Color.Black;
            rt.FrameRenderer = new RoutePlanFrameRenderer(rt);
            // The route line is drawn through every representation point in order, using each
            // point's longitude and latitude.
            foreach (var route in info.Representation)
            {
                rt.AddPoint().SetLonLat(route.Longitude, route.Latitude);
            }
            line.Add(rt);
        }

    }
}
