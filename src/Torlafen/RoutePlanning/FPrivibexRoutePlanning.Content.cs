/*
 * Supports a route-planning form: it turns route points and delivery documents into styled map
 * objects, asks `mMapSource` to trace or reorder a route, and fills the route-point tree and the
 * table of delivery documents. Shared state ties the steps together. `mCurrentPoints` holds the
 * points of the loaded route. `mCurrentDocs` holds the ids of documents already on that route.
 * `mAccessGranted` and `mEditMode` decide which buttons work. `SetContent` loads the points, then
 * calls `FillTree` (which rebuilds `mCurrentDocs`), then `SetupPointLayer`. `FillDocumentsList`
 * relies on that set to hide documents already placed. Optimization pairs the first map layer with
 * `mCurrentPoints` by index, so both must keep the same order.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Editors;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.Plugins;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.LangTools;

using Torlafen.Reports;

using Torlafen.CommonComp;
using Torlafen.ResData;
using Torlafen.ConfigTools;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.BaseForms;

using Torlafen.Utils;
using Torlafen.TrackAreas;
using Torlafen.Maps;
using Torlafen.RoutePlanning.Sollelio;

namespace Torlafen.RoutePlanning
{
   /// <summary>
   /// Formularz planowania tras.
   /// 
   /// </summary>
   public partial class FPrivibexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
   {
      #region Obsługa punktów

      /// <summary>
      /// Tworzy obiekt mapowy na postawie definicji obszaru.
      ///
      /// </summary>
      /// <param name="p">Parametry obiektu mapowego.</param>
      /// <param name="pt">Kolor punktu</param>
      /// <param name="frame">Kolor ramki.</param>
      /// <param name="nr">Numer kolejny pozycji.</param>
      private MapObject CreateMapObj(BaseRoutePlanPoint p, Color pt, Color frame, int nr)
      {
         // The map object comes from the area's cached definition and is then restyled. The fill
         // is always GreenYellow whatever the arguments; only the centre point and frame take the
         // given colours. `Tag` marks the object as a route-plan frame, and `Tag2` keeps the
         // source point so code holding the map object can reach it.
         MapObject mo = p.Area.GetMapObject(CacheRefreshType.LastVersion);
         mo.Color = Color.GreenYellow;
         mo.Visible = true;
         mo.DescVisible = true;
         mo.NameVisible = true;
         mo.FrameVisible = true;
         mo.Name = p.Area.Name.Trim();
         mo.Desc = p.Area.Info.Trim();
         mo.CarDesc = "";
         // For example, nr 3 and area name " Depot " give "03: Depot"; numbers of three or more
         // digits are not cut.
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
      /// <summary>
      /// Tworzy obiekt mapowy na bazie pozycji  dokumentu dostawy.
      ///
      /// </summary>
      /// <param name="doc">Dokument dostawy</param>
      /// <param name="pt">Kolor punktu</param>
      /// <param name="frame">Kolor ramki.</param>
      /// <param name="nr">Kolejny numer wyświetlania.</param>
      /// <param name="area">Obszar, w którymdokument.</param>
      private MapObject CreateMapObj(BaseDelivDoc doc, Color pt, Color frame, int nr, BaseArea area)
      {
         // This does the same styling as the point overload, but the area is passed in separately
         // and `Tag2` holds the delivery document instead of a route point.
         MapObject mo = area.GetMapObject(CacheRefreshType.LastVersion);
         mo.Color = Color.GreenYellow;
         mo.Visible = true;
         mo.DescVisible = true;
         mo.NameVisible = true;
         mo.FrameVisible = true;
         mo.Name = area.Name.Trim();
         mo.Desc = area.Info.Trim();
         // The "Inne" label stays when the order type is null, is OtherProduct, or is not a key of
         // `FuelTypesDict.Dict`; otherwise the short label from `DictShort` is shown.
         string paliwo = "Inne";
         if (!doc.IdOrderType.IsNull)
         {
            FuelTypes ft = (FuelTypes)doc.IdOrderType.Value;
            if (ft != FuelTypes.OtherProduct && FuelTypesDict.Dict.ContainsKey(ft))
            {
               paliwo = FuelTypesDict.DictShort[ft];
            }
         }
         // For example, document number " D12 " with 4 boxes gives "•D12  <short fuel label>  4",
         // with two spaces between the parts.
         mo.CarDesc =  string.Format("•{0}  {1}  {2}", doc.Number.Trim(), paliwo, doc.BoxesCnt);
         mo.CarRefNr = string.Format("{0:D2}: {1}", nr, area.Name.Trim());
         mo.Number = nr;
         mo.CenterPtColor = pt;
         mo.CenterPtVisible = true;
         mo.CenterPtDiameter = 12;
         mo.ColorFrame = frame;
         mo.Tag = EFrameTypeRoutePlan.Name;
         mo.ColorFont = Color.Black;
         mo.Tag2 = doc;
         mo.FrameRenderer = new RoutePlanFrameRenderer(mo);
         return mo;
      }

      /// <summary>
      /// Wyznaczanie trasy na podstawie aktualnej listy.
      /// 
      /// </summary>
      /// <param name="bpr"></param>
      /// <returns></returns>
      private RouteInformation TraceRoute(BasePlanRoute bpr)
      {
         // The route follows the order of objects in the first layer, using the centre of each.
         // The layer must exist and its objects must expose a `PositionPoint` centre.
         List<PositionPoint> points = new List<PositionPoint>();
         Layer lay = bpr.LayersLst[0];
         foreach (MapObject mo in lay)
         {
            points.Add((PositionPoint)mo.GetCenterObject());
         }
         return TracePoints(points);
      }

      private RouteInformation TracePoints(List<PositionPoint> points)
      {
         // With zero or one point there is nothing to trace, so the method returns null with no
         // message. Callers must accept null both here and on failure.
         if (points.Count <= 1)
         {
            return null;
         }
         // Any result other than `CalculateOk` shows a localized error and yields null, so a
         // partial route is never returned.
         RouteInformation ri = mMapSource.CalculateRoute(points);
         if (ri.Result != CalculateRoadResult.CalculateOk)
         {
            TorlafenMessageBox.Show(LC.Localizer["RoutePlan.TraceRouteError"], LC.Localizer["Messages.Error"],
               MessageBoxButtons.OK, MessageBoxIconA.Error);
            return null;
         }
         return ri;
      }

      /// <summary>
      /// Maps a display position back to the point that belongs there after optimization. For
      /// example, an entry {Source 2, Destination 4} makes position 4 return `mCurrentPoints[2]`.
      /// Positions with no entry, as in segments that were not optimized, return the point already
      /// at that index.
      /// </summary>
      private BaseRoutePlanPoint GetPointOnPosition(int i, List<OptimizedPoint> opt)
      {
         foreach (OptimizedPoint od in opt)
         {
            if (od.DestinationEntryIndex == i)
            {
               return mCurrentPoints[od.SourceEntryIndex];
            }
         }
         return mCurrentPoints[i];
      }

      /// <summary>
      /// Obliczanie nowj trasy.
      /// 
      /// </summary>
      /// <param name="bpr"></param>
      /// <returns></returns>
      private List<OptimizedPoint> OptimizeRoute(BasePlanRoute bpr)
      {
         // The route is split into segments. A segment starts at the first point or at the last
         // anchored point, and it ends at the next anchored point or at the final point. Each
         // segment is sent to `mMapSource` on its own, so anchored points keep their place between
         // segments.
         List<OptimizedPoint> ret = new List<OptimizedPoint>();

         Layer lay = bpr.LayersLst[0];
         // indeksy początku i końca obecnego segmentu
         int idxBeg = 0;
         int idxEnd = 0;
         List<PositionPoint> points = new List<PositionPoint>();
         for (int i = 0; i < mCurrentPoints.Count; i++)
         {
            // The layer object at index i is paired with `mCurrentPoints[i]`. A layer with fewer
            // objects than points throws here, and a null `mCurrentPoints` throws in the loop
            // condition.
            MapObject mo = lay[i];
            BaseRoutePlanPoint rpp = mCurrentPoints[i];
            points.Add((PositionPoint)mo.GetCenterObject());
            if (i == 0)
            {
               // początek, pomijamy na razie
               continue;
            }
            // The anchored point both closes this segment and opens the next one.
            if (i == mCurrentPoints.Count - 1 || rpp.Anchor)   // ostatni punkt lub segment "zakotwiczony".
            {   // nowy segment
               idxEnd = i;

               
               // The span must exceed two, which means at least four points, for example indices
               // 0..3. Shorter segments add no entries and keep their order.
               if (idxEnd - idxBeg > 2)
               {  //  optymalizujemy kilka punktów
                  // `points` holds the segment's positions from `idxBeg` through `idxEnd`
                  // inclusive. The returned indexes count from the segment start, so they are
                  // shifted by `idxBeg` below.
                  RouteOptimized ro = mMapSource.OptimizeSegment(points);
                  if (ro.Result != OptimizeResult.OptimizeOk)
                  {
                     TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OptimizeRouteError"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                     // A failure in any segment ends the whole optimization with null, and entries
                     // already collected from earlier segments are dropped.
                     return null;
                  }

                  FillOptimizedPoints(ret, ro.OptimiezedPoints, idxBeg);
               }
               idxBeg = idxEnd;
               // A copy of the boundary position becomes the first point of the next segment. For
               // example, with six points and an anchor at index 3, segment 0..3 is optimized and
               // segment 3..5 (span 2) is skipped.
               PositionPoint pp = new PositionPoint(points[points.Count - 1].Longitude, points[points.Count - 1].Latitude);
               points.Clear();
               points.Add(pp);
            }
         }
         // The list holds entries only for optimized segments and may be empty.
         // `GetPointOnPosition` then falls back to the unchanged order.
         return ret;
      }

      /// <summary>
      /// Cześciowych punktów optymalizacji.
      ///
      /// </summary>
      /// <param name="result"></param>
      /// <param name="list"></param>
      /// <param name="start"></param>
      private void FillOptimizedPoints(List<OptimizedPoint> result, List<OptimizedPoint> list, int start)
      {
         // The index shift is made in place on the objects returned by the map source. For
         // example, with start 3, a segment-relative destination 1 becomes route index 4.
         foreach (OptimizedPoint od in list)
         {
            od.DestinationEntryIndex += start;
            od.SourceEntryIndex += start;
            result.Add(od);
         }
      }
      #endregion

      /// <summary>
      /// Wybór obszaru z wiersza na liście rekordów tras.
      /// 
      /// </summary>
      /// <returns></returns>
      private BaseArea GetAreaFromTree()
      {
         // Returns the area of the first selected node whose tag is a route point with an area, or
         // null when no such node is selected.
         BaseArea ba = null;
         foreach (Node node in TreeRoutePoints.SelectedNodes)
         {
            BaseRoutePlanPoint rpp = node.Tag as BaseRoutePlanPoint;
            if (rpp != null)
            {
               if (rpp.Area != null)
               {
                  ba = rpp.Area;
                  break;
               }
            }
         }
         return ba;
      }

      private BaseArea GetAreaFromDoc()
      {         
         // A document with a set `IdArea` yields a new `BaseArea` that carries only that id.
         // Otherwise the contractor's first area is used, and the contractor's areas are read
         // first if they have not been loaded. The result is null when the contractor has no areas
         // or the row tag is not a document.
         if (TableDocuments.SelectedItems.Length != 1)
         {
            // tylko, jeżeli zaznaczony jest jeden dokument
            return null;
         }
         BaseArea ba = null;
         BaseDelivDoc dd = TableDocuments.SelectedItems[0].Tag as BaseDelivDoc;


         if (dd != null)
         {
            if (dd.IdArea.IsNull)
            {
               if (!dd.Contractor.AreasLoaded)
               {
                  dd.Contractor.ReadAreas();
               }
               if (dd.Contractor.AreasCnt.Value > 0)
               {
                  ba = dd.Contractor.AreasLst[0];
               }
            }
            else
            {
               ba = new BaseArea();
               ba.IdArea = new SqlInt32(dd.IdArea.Value);
            }
         }

         return ba;
      }

      /// <summary>
      /// Przejście do obszaru w kartotece.
      /// 
      /// </summary>
      /// <param name="ba"></param>
      private void GoToClientAreasCardFile(BaseArea ba)
      {
         // The method returns silently when no area is given or when the target form is not
         // registered, and it shows an error when the user lacks access. The target id is built
         // from the `ClientAreasMap` id and the form's id. When no handler is subscribed to
         // `FormMessage`, nothing happens.
         if (ba == null)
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
            TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                             MessageBoxButtons.OK, MessageBoxIconA.Error);
            return;
         }
         if (this.FormMessage != null)
         {
            FormMessageArgs fma = new FormMessageArgs(-1, EFormMessageType.SelectRecordOnForm,
                               Info.IdForm, FormMessageArgs.GetId((ushort)Ids.ClientAreasMap, (ushort)fi.IdForm), ba);

            this.FormMessage(this, fma);

         }
      }

      #region Operacje na interfejsie użytkownika

      /// <summary>
      /// Wyczyszczenie zawartości formularza.
      /// </summary>
      private void ClearContent()
      {
         // Setting `mCurrentPoints` to null marks that no route is loaded. `FillDocumentsList`
         // then shows every free document, and the tree and document set are emptied to match. The
         // full-delete notification is raised only after the clearing.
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
         mCurrentPoints = null;
         // udostępnienie odpowiednich przycisków
         EnabledButtons(false);
         if (ContentNotify != null)
         {
            ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.DeleteContFull, ObjectCount));
         }
      }

      /// <summary>
      /// Ustawienie zawartości formularza na podstawie wskazanego rekordu
      /// </summary>
      /// <param name="pr"></param>
      private void SetContent(BasePlanRoute pr)
      {
         // Observers are told about the new record before the fields fill, and told that it is
         // fully enabled at the end. The Enabled state of the buttons therefore matches the loaded
         // points when the last notification arrives.
         ActIndex = pr.IdRoutePlanner.Value;
         if (ContentNotify != null)
         {
            ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.AddCont, ObjectCount));
         }

         TBoxName.Text = pr.Name;
         TBoxMO.Text = pr.MOName;
         TBoxFrom.Text = pr.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
         TBoxTo.Text = pr.StopTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
         // `DefaultBreakTime` is in seconds and the division by 60 is integral, so 330 seconds
         // shows as "5 min/postój".
         TBoxBreaks.Text = string.Format("{0} min/postój", pr.DefaultBreakTime / (SqlInt32)60);
         TBoxOrder.Text = pr.OrderPoints ? "Tak" :"Nie";

         // wyznaczenie liczby dokumentów dostawy, na liście trasy
         mCurrentPoints = RoutePlannerPoints.GetPointsFromDB(pr);
         // `FillTree` must run before documents are listed, because it rebuilds `mCurrentDocs`
         // from these points. `SetupPointLayer` receives the same list.
         FillTree(pr, mCurrentPoints);
         SetupPointLayer(pr, mCurrentPoints);

         // udostępnienie odpowiednich przycisków
         EnabledButtons(true);
         if (ContentNotify != null)
         {
            ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.EnableContFull, ObjectCount));
         }
      }

      /// <summary>
      /// Udostępnienie przycisków.
      /// </summary>
      /// <param name="enable"></param>
      private void EnabledButtons(bool enable)
      {
         // The three add buttons depend only on access. Every other button also needs a loaded
         // route, because `enable` is combined with `mAccessGranted`.
         BItemAdd.Enabled = mAccessGranted;
         BItemAddFast.Enabled = mAccessGranted;
         BItemAddWiz.Enabled = mAccessGranted;

         enable &= mAccessGranted;  // jeżeli nie ma dostepu zablokowanie w po obsłudze przycisków.

         BItemMod.Enabled = enable;
         BItemDel.Enabled = enable;
         BItemOneUp.Enabled = enable && TreeRoutePoints.SelectedNodes.Count == 1;
         BItemOneDown.Enabled = enable && TreeRoutePoints.SelectedNodes.Count == 1;
         BItemAnchor.Enabled = enable && TreeRoutePoints.SelectedNodes.Count > 0;
         BItemAddArea.Enabled = enable;
         BItemAddBase.Enabled = enable;
         BItemAddExists.Enabled = enable;
         BItemAddNew.Enabled = enable;

         // The counts match what the operations need. Trace needs two points, as `TracePoints`
         // does. Optimize needs more than two points, and moving up or down needs exactly one
         // selected node.
         BItemOptimalize.Enabled = enable && TreeRoutePoints.Nodes.Count > 2;
         BItemTrace.Enabled = enable && TreeRoutePoints.Nodes.Count > 1;
         BItemMap.Enabled = enable && TreeRoutePoints.Nodes.Count > 0;
         BItemPrev.Enabled = enable;
         BItemPrint.Enabled = enable;
         BItemPDF.Enabled = enable;
         BItemXLS.Enabled = enable;

         // `BtnDown` needs at least one selected document row, and `BtnUp` needs at least one
         // selected tree node.
         BtnDown.Enabled = enable && TableDocuments.SelectedItems.Length > 0;
         BtnUp.Enabled = enable && TreeRoutePoints.SelectedNodes.Count > 0;
      }

      /// <summary>
      /// Cyklu operowania, stan zapisu.
      /// 
      /// </summary>
      /// <param name="editMode"></param>
      private void SetEditState(bool editMode)
      {

         // In edit mode, adding, modifying, deleting and changing the route or date are blocked,
         // and only Save and Cancel work. The flag is stored in `mEditMode`.
         BItemAdd.Enabled = !editMode;
         BItemMod.Enabled = !editMode;
         BItemDel.Enabled = !editMode;

         PlanRouteList.Enabled = !editMode;
         DtDate.Enabled = !editMode;

         BItemCancel.Enabled = editMode;
         BItemSave.Enabled = editMode;

         mEditMode = editMode;
      }

      /// <summary>
      /// Wypełnienie wolnych dokumentów dostawy
      /// </summary>
      /// <param name="lst"></param>
      private void FillDocumentsList(List<BaseDelivDoc> lst)
      {
         // Two passes fill the table. The first takes the given documents that are not already on
         // the loaded route. The second takes documents in `mRemoved` whose send state matches the
         // state chosen in the combo box and that are not on the route or already in the list.
         // `BeginUpdate`/`EndUpdate` redraw the table once.
         TableDocuments.BeginUpdate();
         TableDocuments.TableModel.Clear();
         foreach (BaseDelivDoc bdd in lst)
         {
            if (mCurrentPoints == null  || !mCurrentDocs.ContainsKey(bdd.IdDeliveryDocument.Value))
            {
               AddDocument(bdd);
            }
         }
         DDSendStatesItem ddssi = ComboDocSendState.SelectedItem as DDSendStatesItem;
         foreach (BaseDelivDoc bdd in mRemoved)
         {
            if (bdd.IdSendState.Value == (int)ddssi.State)
            {
               if (mCurrentPoints == null || !mCurrentDocs.ContainsKey(bdd.IdDeliveryDocument.Value))
               {
                  if (!InList(bdd, lst))
                  {
                     AddDocument(bdd);
                  }
               }
            }
         }


         TableDocuments.EndUpdate();
      }

      /// <summary>
      /// Czy dany element jest już w liście
      /// </summary>
      /// <param name="doc"></param>
      /// <param name="lst"></param>
      /// <returns></returns>
      private bool InList(BaseDelivDoc doc, List<BaseDelivDoc> lst)
      {
         // This is a linear search by delivery-document id, so the second pass of
         // `FillDocumentsList` costs the product of both list sizes.
         foreach (BaseDelivDoc bdd in lst)
         {
            if(bdd.IdDeliveryDocument.Value == doc.IdDeliveryDocument.Value)
            {
               return true;
            }
         }
         return false;
      }

      private DateTime? GetDate(string t)
      {
         DateTime? dt = null;
         // Only the text before the first comma is parsed, with `Convert.ToDateTime` and the
         // current culture. For a value such as a date followed by ", after noon", only the date
         // part is read. Text that does not parse gives null, because the exception is swallowed.
         string[] tt = t.Split(',');
         if (tt.Length > 0)
         {
            string td = tt[0];
            try
            {
               dt = Convert.ToDateTime(td);
            }
            catch (Exception)
            {
            }
         }

         return dt;
      }

      private void AddDocument(BaseDelivDoc doc)
      {
         Color color = Color.White;
         string t = "";
         XMLDocSupport xdoc = new XMLDocSupport("annotation");
         if (!string.IsNullOrEmpty(doc.Annotation))
         {
            xdoc.LoadXML(doc.Annotation);
         }
         else
         {
            xdoc.InitDocument();
         }

         // Colour coding applies only to dated documents with send state 1 and a parsable receipt
         // date. Dates before yesterday's midnight turn light red, and dates up to today's
         // midnight turn light green. A receipt time later today, or any later date, stays white.
         if (!doc.Date.IsNull && !doc.IdSendState.IsNull && doc.IdSendState.Value == 1)
         {   //wyznaczenie odpowiedniego koloru
            DateTime today = DateTime.Today;
            string rd = xdoc.GetValue("/receptDate", "");
            DateTime? td = GetDate(rd);
            if (td.HasValue)
            {
               // dostosowanie koloru do daty odbioru
               if (td.Value < today.AddDays(-1))
               {
                  color = Color.FromArgb(0xff, 0xd5, 0xd5);
               }
               else if (td.Value <= today)
               {
                  color = Color.FromArgb(0xb9, 0xff, 0xb9);
               }
            }

         }
         CellStyle style = new CellStyle();
         style.WordWrap = false;
         style.Padding = new CellPadding(2, 2, 2, 2);
         style.BackColor = color;
         Row r = new Row();
         r.Editable = false;
         r.BackColor = color;

         XMLDocSupport xi = new XMLDocSupport("info");
         if (!string.IsNullOrEmpty(doc.Contractor.Info))
         {
            string info = doc.Contractor.Info;
            // Raw ampersands are escaped before loading so that contractor info with "&" can still
            // be read as XML.
            if (info.IndexOf("&") >= 0)
            {
               info = info.Replace("&", "&amp;");
            }
            xi.LoadXML(info);
         }
         else
         {
            xi.InitDocument();
         }


         // The cells are added in column order: number, phone, post code, city, district, address,
         // address note, date, receipt date and info, order note, and the raw annotation. The
         // table's columns must keep this order.
         r.Cells.Add(new XPTable.Models.Cell(doc.Number, style));
         r.Cells.Add(new XPTable.Models.Cell(doc.Contractor.Phone, style));
         r.Cells.Add(new XPTable.Models.Cell(doc.Contractor.PostCode, style));
         r.Cells.Add(new XPTable.Models.Cell(doc.Contractor.City, style));

         string d = xi.GetValue("/district", "");
         r.Cells.Add(new XPTable.Models.Cell(d, style));

         // The local number is joined with a slash. For example, street "Main", number 5 and local
         // 2 give "Main 5/2", and an empty local number gives "Main 5".
         string l1 = "";
         if (doc.Contractor.LocalNumber.Length > 0)
         {
            l1 = "/";
         }
         string ca = string.Format("{0} {1}{2}{3}", doc.Contractor.StreetAdr, doc.Contractor.StreetNumber, l1, doc.Contractor.LocalNumber);
         r.Cells.Add(new XPTable.Models.Cell(ca, style));

         t = xdoc.GetValue("/addressAnnotation", "");
         r.Cells.Add(new XPTable.Models.Cell(t, style));

         r.Cells.Add(new XPTable.Models.Cell(doc.Date.Value, style));

         t = ReceptDateAndInfo(xdoc);
         r.Cells.Add(new XPTable.Models.Cell(t, style));

         t = xdoc.GetValue("/orderAnnotation", "");
         r.Cells.Add(new XPTable.Models.Cell(t, style));

         r.Cells.Add(new XPTable.Models.Cell(doc.Annotation, style));


         // `GetAreaFromDoc` reads the document back from this tag.
         r.Tag = doc;

         TableDocuments.TableModel.Rows.Add(r);
      }

      /// <summary>
      /// Odtworzenie drzewa z punktów trasy
      /// </summary>
      /// <param name="pr"></param>
      /// <param name="points"></param>
      private void FillTree(BasePlanRoute pr, List<BaseRoutePlanPoint> points)
      {
         TreeRoutePoints.BeginUpdate();
         TreeRoutePoints.Nodes.Clear();
         // The set of documents on the route is rebuilt from scratch. Every document of each stop
         // is registered.
         mCurrentDocs.Clear();
         if (points != null)
         {
            foreach (BaseRoutePlanPoint pt in points)
            {
               // Only the first document of each stop is shown in its node, but every document id
               // is added to `mCurrentDocs`, and duplicates across stops are skipped.
               BaseDelivDoc dd = null;
               if (pt.DocsList != null && pt.DocsList.Count > 0)
               {
                  dd = pt.DocsList[0];
                  foreach (BaseDelivDoc doc in pt.DocsList)
                  {
                     if (!mCurrentDocs.ContainsKey(doc.IdDeliveryDocument.Value))
                     {
                        mCurrentDocs.Add(doc.IdDeliveryDocument.Value, true);
                     }
                  }
               }
               Node node = AddTreeItemArea(pt, dd);
               TreeRoutePoints.Nodes.Add(node);
            }
         }
         
         TreeRoutePoints.EndUpdate();
      }

      private Node AddTreeItemArea(BaseRoutePlanPoint pt, BaseDelivDoc dd)
      {
         Node node = new Node();
         // `PointOrder` counts from zero and is shown from one. For example, order 0 with name
         // "Depot" and info "Gate B" gives "1.  Depot; Gate B".
         node.Text = string.Format("{0}.  {1}; {2}", pt.PointOrder.Value + 1,
                  pt.Area.Name.Trim(), pt.Area.Info.Trim());

         // wyznaczenie indeksu obrazka
         if (pt.DocsList.Count > 0 || pt.Area.IdOrderType == 0)
         {
            // Image 0 is used, or image 3 when anchored, for stops that have documents or an area
            // order type of 0. Other stops use image 4, or image 5 when anchored.
            node.ImageIndex = pt.Anchor ? 3 : 0;
         }
         else
         {
            node.ImageIndex = pt.Anchor ? 5 : 4;
         }
         node.Tag = pt;

         string t = dd != null ? dd.Number : "";
         DevComponents.AdvTree.Cell cell = new DevComponents.AdvTree.Cell("");
         cell = new DevComponents.AdvTree.Cell(t);
         cell.StyleNormal = mRightAlign;
         // Extra cells follow the node text in a fixed order. `RefreshAreaTreeItem` rewrites them
         // by index 1 to 6: document number, boxes, arrival time, segment length, segment time,
         // break, then receipt info and address note.
         node.Cells.Add(cell);

         if (dd == null)
         {
            t = "";
         }
         else
         {
            if (dd.BoxesCnt.IsNull)
            {
               t = "";
            }
            else
            {
               t = dd.BoxesCnt.Value.ToString();
            }
         }
         cell = new DevComponents.AdvTree.Cell(t);
         cell.StyleNormal = mRightAlign;
         node.Cells.Add(cell);

         t = "";
         if (pt.SumaryTime.HasValue)
         {
            t = pt.SumaryTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss");
         }
         cell = new DevComponents.AdvTree.Cell(t);
         node.Cells.Add(cell);

         // The segment length is in metres and is shown in kilometres with one decimal. For
         // example, 12345 becomes "12.3 km", using the current culture's separator.
         cell = new DevComponents.AdvTree.Cell(pt.SegmentLen.IsNull ? "" : string.Format("{0:F1} km", pt.SegmentLen.Value / 1000f));
         node.Cells.Add(cell);

         t = "";
         if (!pt.SegmentTime.IsNull)
         {
            // Seconds become a `TimeSpan` string. For example, 3725 shows as "01:02:05".
            t = TimeSpan.FromSeconds(pt.SegmentTime.Value).ToString();
         }
         cell = new DevComponents.AdvTree.Cell(t);
         node.Cells.Add(cell);

         t = "";
         if (!pt.BreakTime.IsNull)
         {
            t = TimeSpan.FromSeconds(pt.BreakTime.Value).ToString();
         }
         else
         {
            // When the stop has no break time, the default of the route selected in
            // `PlanRouteList` is shown. `RefreshAreaTreeItem` has no such fallback and leaves the
            // cell blank.
            BasePlanRoute pr = PlanRouteList.SelectedBasePlanRoute;
            if (pr != null && !pr.DefaultBreakTime.IsNull)
            {
               t = TimeSpan.FromSeconds(pr.DefaultBreakTime.Value).ToString();
            }
         }
         cell = new DevComponents.AdvTree.Cell(t);
         node.Cells.Add(cell);


         string t1 = "";
         string t2 = "";
         if (dd != null)
         {
            // złożenie dokumentu z notatki
            XMLDocSupport ddoc = new XMLDocSupport("annotation");
            if (!string.IsNullOrEmpty(dd.Annotation))
            {
               ddoc.LoadXML(dd.Annotation);
            }
            else
            {
               ddoc.InitDocument();
            }
            t1 = ddoc.GetValue("/addressAnnotation", "");
            t2 = ReceptDateAndInfo(ddoc);
         }
         // The receipt date and info cell (`t2`) comes before the address note cell (`t1`).
         cell = new DevComponents.AdvTree.Cell(t2);
         node.Cells.Add(cell);
         cell = new DevComponents.AdvTree.Cell(t1);
         node.Cells.Add(cell);
 
         return node;
      }

      /// <summary>
      /// Odświeżenie czasów dojazdu itp.
      /// </summary>
      private void RefreshTree()
      {
         // Existing nodes are updated in place. No node is added or removed, and every node's tag
         // must be a `BaseRoutePlanPoint`, or the cast throws.
         foreach (Node node in TreeRoutePoints.Nodes)
         {
            RefreshAreaTreeItem(node);
         }
      }

      /// <summary>
      /// Returns the first document of the stop, or null when the stop has none.
      /// </summary>
      private BaseDelivDoc GetBaseDD(BaseRoutePlanPoint pt)
      {
         BaseDelivDoc dd = null;
         if (pt.DocsList != null && pt.DocsList.Count > 0)
         {
            dd = pt.DocsList[0];
         }
         return dd;
      }

      private void RefreshAreaTreeItem(Node node)
      {
         // Unlike `AddTreeItemArea`, this rewrites existing cells by index, so the node must have
         // been built by that method. Cell 2 receives the number of documents at the stop instead
         // of the box count.
         BaseRoutePlanPoint pt = (BaseRoutePlanPoint)node.Tag;
         node.Text = string.Format("{0}.  {1}; {2}", pt.PointOrder.Value + 1, 
                  pt.Area.Name.Trim(), pt.Area.Info.Trim());

         // wyznaczenie indeksu obrazka
         if (pt.DocsList.Count > 0 || pt.Area.IdOrderType == 0)
         {
            node.ImageIndex = pt.Anchor ? 3 : 0;
         }
         else
         {
            node.ImageIndex = pt.Anchor ? 5 : 4;
         }
         string t = "";
         BaseDelivDoc dd = GetBaseDD(pt);
         if (dd != null)
         {
            t = dd.Number;
         }
         node.Cells[1].Text = t;

         node.Cells[2].Text = pt.DocsList.Count.ToString();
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
            node.Cells[4].Text = string.Format("{0:F1} km", pt.SegmentLen.Value / 1000f);
         }
         else
         {
            node.Cells[4].Text = "";
         }
         if (!pt.SegmentTime.IsNull)
         {
            node.Cells[5].Text = TimeSpan.FromSeconds(pt.SegmentTime.Value).ToString();
         }
         else
         {
            node.Cells[5].Text = "";
         }
         if (!pt.BreakTime.IsNull)
         {
            node.Cells[6].Text = TimeSpan.FromSeconds(pt.BreakTime.Value).ToString();
         }
         else
         {
            node.Cells[6].Text = "";
         }
      }

      #endregion

      #region Czytanie parametrów planów tras

      public DataColumn AddColumn(DataTable dt, string name, Type typ)
      {
         DataColumn dc = new DataColumn(name, typ);
         dt.Columns.Add(dc);
         return dc;
      }

      /// <summary>
      /// Definicja kolumn wyjściowej tabeli.
      /// </summary>
      private void CreatePrintTableColumns()
      {
         // A new table replaces `mDataTable` on each call. Distance holds kilometres as a double
         // and `SegmentTime` holds an integer, and the report reads the columns by these names.
         mDataTable = new DataTable("Privibex");
         AddColumn(mDataTable, "Localization", Type.GetType("System.String")); //Adres na podstawie miejscowość, kod, ulica, numer obiektu
         AddColumn(mDataTable, "DocsList", Type.GetType("System.String"));     // liczba i numery dokumentów dostawy w kolejność alfabetycznej
         AddColumn(mDataTable, "Count", Type.GetType("System.String"));        // zebrana liczba kanistrów/butelek  
         AddColumn(mDataTable, "ArriveTime", Type.GetType("System.DateTime")); // planowany czas dojazdu
         AddColumn(mDataTable, "Distance", Type.GetType("System.Double"));     // dystans do obiektu docelowego w km (zaokrąglenie do 1 miejsca po przecinku)
         AddColumn(mDataTable, "SegmentTime", Type.GetType("System.Int32"));   // czas dojazdu do obiektu docelowego.   
         AddColumn(mDataTable, "AddressAnnotation", Type.GetType("System.String"));   // informacja o miejscu dojazdu 
         AddColumn(mDataTable, "ReceptDate", Type.GetType("System.String"));   // czas możliwego odbioru
         AddColumn(mDataTable, "OrderAnnotation", Type.GetType("System.String")); // uwagi do dostawy
      }

      /// <summary>
      /// Wypełnienie nagłówka wydruku.
      /// </summary>
      /// <param name="route"></param>
      /// <returns></returns>
      public MSRepViewHeader FillPrintHeader(BasePlanRoute route)
      {
         // `FillMembers` fills the defaults first, and the fields after it override them. The
         // first parameter line reads "RefName, Name" only when the measure-object cache holds the
         // route's object. The second line is the route's local start date.
         MSRepViewHeader  mh = new MSRepViewHeader();
         mh.FillMembers();
         mh.Landscape = false;

         mh.RepSymbol = "Privibex";
         MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
         if (moc != null)
         {
            MeasureObjectObj mob = moc.GetItem(route.IdMO.Value);
            if (mob != null)
            {
               mh.RepParamsLine1 = string.Format("{0}, {1}", mob.RefName, mob.Name);
            }
         }
         mh.RepParamsLine2 = route.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd");
         return mh;
      }

      #endregion
   }
}
