/*
 * Backs the route-planning form's actions: saving the edited point order, cancelling edits, moving
 * points, printing, previewing or exporting the route sheet, creating a quick one-vehicle route,
 * and loading delivery documents by send state. Saving runs every database step on one SqlStmt
 * inside one transaction, driven by the in-memory list mRoutePoints and the ids in mRouteDocsIds.
 * The print, preview and export paths all pair FillPrintHeader with FillPrintTable or
 * FillPrintTableSorted, which refill the shared mDataTable whose columns CreatePrintTableColumns
 * defines beforehand. Edit mode follows BItemSave.Enabled through its EnabledChanged handler, so
 * enabling or disabling Save switches the form's mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevComponents.DotNetBar;
using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;
using DevComponents.AdvTree;
using DevComponents.Editors;
using DevComponents.IntelliMap;
using DevComponents.Tree;
using DevComponents.DotNetBar.Controls;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using XPTable.Models;
using DevComponents.DotNetBar.Rendering;
using System.Media;
using Torlafen.Devices;
using Torlafen.CommonComp;
using FentaTo.Log;

namespace Torlafen.RoutePlanning
{
    public partial class FMarsRoutePlanning : Torlafen.BaseForms.CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Stores the edited route in one transaction. It first resets every document in
        /// mRouteDocsIds to Prepared with no route point. It then deletes the route's stored points
        /// and inserts each point of mRoutePoints in list order, marking that point's documents
        /// Scheduled against the new point id. Last, it clears the archive flag and writes the
        /// name. Only on success does it reload the form and disable Save.
        /// </summary>
        private void BItemSave_Click(object sender, EventArgs e)
        {
            // Runs before the selection check, so it happens even when no route is selected.
            this.NewOrder();
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null) return;

            // A route tied to a schedule can be locked, and CheckNoEditable decides this from the
            // schedule id; a route without a schedule is treated as editable.
            bool isNoEditable = false;
            if (!brp.IdRoutePlannersSchedule.IsNull)
                isNoEditable = BasePlanRoute.CheckNoEditable(brp.IdRoutePlannersSchedule.Value);

            if (isNoEditable)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"], 
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            SqlStmt st = null;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.BeginTransaction();
                // Update document status
                st.Query = " Exec modDDocsLstSend @idSendState, @sendDate, @idRPP, @orderList ";
                st.AddParameter
                    ("@idSendState", SqlDbType.Int, (SqlInt32)((int)DeliveryDocSendStates.Prepared));
                st.AddParameter("@sendDate", SqlDbType.DateTime, SqlDateTime.Null);
                // Parameter positions matter: @orderList is the third one added (index 2), which
                // SetValue(2, ...) in the chunk loop relies on.
                st.AddParameter("@orderList", SqlDbType.NChar, SqlStmt.XmlLongLen);
                st.AddParameter("@idRPP", SqlDbType.Int, SqlInt32.Null);
                st.PrepareQuery();
                string lst = ConvertList2SqlIn(mRouteDocsIds);
                // Strips the first and last character so the bare comma list can be cut into
                // chunks, each wrapped in its own parentheses.
                lst = lst.Substring(1, lst.Length - 2); //Remove brackets
                List<string> lstpart = new List<string>();

                // While more than 50 characters remain, the list is cut at the first comma at or
                // after position 40, so each chunk holds at least 40 characters. Example: a
                // 60-character list with a comma at index 43 gives a 43-character chunk, and the
                // 16 characters after the comma are left over. If no comma follows position 40,
                // the loop stops and the rest becomes a single chunk.
                while (lst.Length > 50)
                {
                    int idx = lst.IndexOf(',', 40);
                    if (idx < 0) break;
                    string lstp = lst.Substring(0, idx);
                    lstpart.Add(String.Format("({0})", lstp));
                    lst = lst.Substring(idx+1);
                }
                // Whatever text is left, however short, always becomes the last chunk, so the
                // procedure runs at least once.
                lstpart.Add(String.Format("({0})", lst));
                foreach (string lsting in lstpart)
                {
                    st.SetValue(2, lsting);
                    st.ExecuteNonQuery();
                }

                // Delete all RouteplannerPoints
                st.Query = "EXEC delRoutePlannerPoints  @idRoutePlanner ";
                // Points are deleted only after their documents have been detached in the pass
                // above; the new parameter joins those already on the statement.
                st.AddParameter("@idRoutePlanner", SqlDbType.Int, (SqlInt32)PlanRouteList.SelectedRoute);
                st.PrepareQuery();
                st.ExecuteNonQuery();

                // The per-point parameters are added once here and only given values inside the
                // loop; @idRoutePlannerPoint is an output that is read back after each insert.
                st.AddParameter("@pointOrder", SqlDbType.Int);
                st.AddParameter("@idArea", SqlDbType.Int);
                st.AddParameter("@startTime", SqlDbType.Int);
                st.AddParameter("@stopTime", SqlDbType.Int);
                st.AddParameter("@breakTime", SqlDbType.Int);
                st.AddParameter("@idVisitCondition", SqlDbType.Int);
                st.AddParameter("@segmentLen", SqlDbType.Real);
                st.AddParameter("@segmentTime", SqlDbType.Int);
                st.AddParameter("@idRoutePlannerPoint", SqlDbType.Int, ParameterDirection.Output);
                //Set actual route date to documents
                st.SetValue("@sendDate", this.PlanRouteList.SelectedRouteDateStart);

                // insert one point in DB
                foreach (BaseRoutePlanPoint rp in mRoutePoints)
                {
                    // Each iteration switches the statement between the insert procedure and the
                    // document update, so PrepareQuery runs again after each switch.
                    st.Query = 
                        " EXEC addRoutePlannerPoint "+
                        " @idRoutePlanner,@pointOrder,@idArea,@startTime,@stopTime,@breakTime," +
                        "@idVisitCondition,@segmentLen,@segmentTime,@idRoutePlannerPoint OUTPUT ";

                    st.SetValue("@idRoutePlanner", PlanRouteList.SelectedRoute);
                    st.SetValue("@pointOrder", rp.PointOrder);
                    st.SetValue("@idArea", rp.Area.IdArea);
                    st.SetValue("@startTime", rp.StartTime);
                    st.SetValue("@stopTime", rp.StopTime);
                    st.SetValue("@breakTime", rp.BreakTime);
                    st.SetValue("@idVisitCondition", rp.IdVisitCondition);
                    st.SetValue("@segmentLen", rp.SegmentLen);
                    st.SetValue("@segmentTime", rp.SegmentTime);
                    st.PrepareQuery();
                    st.ExecuteNonQuery();
                    // Writes the new database id back into the in-memory point, because the
                    // document update just below and later tree refreshes use it.
                    rp.IdRoutePlannerPoint = new SqlInt32((int)st.GetValue("@idRoutePlannerPoint"));

                    // These ids are sent in one call without the 40–50 character chunking used for
                    // the first pass.
                    List<int> idDocsFromOnePoint = GetDocListFromOnePoint(rp);
                    st.Query = " Exec modDDocsLstSend @idSendState, @sendDate, @idRPP, @orderList ";
                    st.SetValue("@idSendState", (SqlInt32)((int)DeliveryDocSendStates.Scheduled));
                    st.SetValue("@idRPP", rp.IdRoutePlannerPoint);
                    st.SetValue("@orderList", this.ConvertList2SqlIn(idDocsFromOnePoint));
                    st.PrepareQuery();
                    st.ExecuteNonQuery();


                }

                //Update Archive flag and name 
                st.Reset();
                st.Query = "EXEC modRoutePlanner @idRoutePlanner, @archive, @name ";
                st.AddParameter("@idRoutePlanner", SqlDbType.Int, (SqlInt32)PlanRouteList.SelectedRoute);
                // Archive 0 marks the saved route as active.
                st.AddParameter("@archive", SqlDbType.Bit, 0);
                st.AddParameter("@name", SqlDbType.NChar, 50, PlanRouteList.SelectedRouteName);
                st.PrepareQuery();
                st.ExecuteNonQuery();
                st.Close();
                st.Commit();
            }
            catch ( SqlException ex )
            {
                // On failure the statement is closed, the error is logged and shown, and then the
                // transaction is rolled back. A failing rollback is reported on its own. Both
                // paths return before RefreshContent, so Save stays enabled and the unsaved edits
                // remain on screen.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, "OrderList: {0}", st.GetValue("@orderList"));
                if (st != null)
                    st.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.SqlError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (st != null)
                        st.Rollback();
                }
                catch (Exception exc)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, exc);
                    TorlafenMessageBox.Show(exc.Message,
                        LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                return;
            }
            finally
            {
                // Runs on every exit path, including the early returns in the catch block.
                if (st != null)
                    st.Close();
            }
            // Reloads from the database. Disabling Save raises BItemSave_EnabledChanged, which
            // switches the edit mode.
            this.RefreshContent();
            BItemSave.Enabled = false;
        }

        /// <summary>
        /// Passes the inverse of Save's Enabled state to SetEditMode, so every change to Enabled
        /// also changes the mode.
        /// </summary>
        private void BItemSave_EnabledChanged(object sender, EventArgs e)
        {
            this.SetEditMode(!BItemSave.Enabled);
        }

        /// <summary>
        /// After confirmation, discards unsaved changes by reloading the content from the database;
        /// no rows are written.
        /// </summary>
        private void BItemCancel_Click(object sender, EventArgs e)
        {
            if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ConfirmCancelEditMode"],
                LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question)
                != DialogResult.OK)
                return;
            this.RefreshContent();

            BItemSave.Enabled = false;
        }

        /// <summary>
        /// Swaps the single selected tree point with its neighbour at PointOrder plus the step held
        /// as a boxed int in the button's Tag. Each point's PointOrder must equal its index in
        /// mRoutePoints. Example: with orders 0..4, moving the point at 2 by -1 gives it order 1
        /// and gives mRoutePoints[1] order 2. Reverse(1, 2) then swaps the two list entries so that
        /// indices and orders match again.
        /// </summary>
        private void BItemOneUp_Click(object sender, EventArgs e)
        {
            ButtonItem bi = sender as ButtonItem;
            if (bi == null)
                return;

            int step = (int)bi.Tag;

            if (this.TreeRoutePoints.SelectedNodes.Count != 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            BaseRoutePlanPoint rpp = this.TreeRoutePoints.SelectedNode.Tag as BaseRoutePlanPoint;
            if (rpp == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceAreaOnTree"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }


            int newOrder = rpp.PointOrder.Value + step;
            int oldOrder = rpp.PointOrder.Value;

            // Moves past either end of the list are ignored without a message.
            if (newOrder < 0 || newOrder >= mRoutePoints.Count)
                return;

            // When Save is already enabled, the edit mode is set directly. Otherwise, turning Save
            // on below reaches the same SetEditMode(false) through BItemSave_EnabledChanged.
            if (BItemSave.Enabled == true)
                SetEditMode(false);
            BItemSave.Enabled = true;

            rpp.PointOrder = newOrder;
            mRoutePoints[newOrder].PointOrder = oldOrder;
            mRoutePoints.Reverse(Math.Min(newOrder, oldOrder), 2);
            // Rebuilds the tree from the reordered list, passing the moved point's database id.
            RefreshTree(rpp.IdRoutePlannerPoint.Value);
        }

        /// <summary>
        /// Prints the route sheet with the default landscape header and one row per route point.
        /// </summary>
        private void BItemPrint_Click(object sender, EventArgs e)
        {
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null) return;
            MSRepViewHeader head = FillPrintHeader();
            PrintByMSRepView prtRep = new PrintByMSRepView();
            prtRep.Print(FillPrintTable(), head);
        }

        /// <summary>
        /// Shows the same per-point table and header as printing, in a modal preview window.
        /// </summary>
        private void BItemPrev_Click(object sender, EventArgs e)
        {
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null) return;
            MSRepViewHeader head = FillPrintHeader();
            RepPreviewForm frmRep = null;
            frmRep = new RepPreviewForm( FillPrintTable(), head );
            if (frmRep != null) ((Form)frmRep).ShowDialog();
        }

        /// <summary>
        /// Preview variant with a portrait header under another report symbol, listing one row per
        /// document in sorted order instead of one row per point.
        /// </summary>
        private void BItemPrev2_Click(object sender, EventArgs e)
        {
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null) return;
            MSRepViewHeader head = FillPrintHeader(false, "MarsFaktury");
            RepPreviewForm frmRep = null;
            frmRep = new RepPreviewForm( FillPrintTableSorted(), head );
            if (frmRep != null) ((Form)frmRep).ShowDialog();
        }

        /// <summary>
        /// Exports the per-point table to an .xls file. The suggested file name is the route start
        /// time formatted yyyyMMdd_HHmmss, followed by _ID and the route id.
        /// </summary>
        private void BItemXls_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "xls";
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null) return;
            sfd.FileName = String.Format("{0}_ID{1}", brp.StartTime.Value.ToString("yyyyMMdd_HHmmss"), brp.IdRoutePlanner.Value);
            sfd.Filter = "Excel file (*.xls)| *.xls";
            sfd.RestoreDirectory = true;
            sfd.Title = LC.Localizer["StdReports.SaveDialogTitle"];
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                MSRepViewHeader head = FillPrintHeader();
                ExportByMSRepView exParam = new ExportByMSRepView();
                exParam.Export(FillPrintTable(), ExportType.Excel, sfd.FileName, head);
            }
            sfd.Dispose();
            sfd = null;
        }

        /// <summary>
        /// Same as the Excel export but writes a PDF file, with the same suggested file name.
        /// </summary>
        private void BItemPdf_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "pdf";
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null) return;
            sfd.FileName = String.Format("{0}_ID{1}", brp.StartTime.Value.ToString("yyyyMMdd_HHmmss"), brp.IdRoutePlanner.Value);
            sfd.Filter = "Pdf file (*.pdf)| *.pdf";
            sfd.RestoreDirectory = true;
            sfd.Title = LC.Localizer["StdReports.SaveDialogTitle"];
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                MSRepViewHeader head = FillPrintHeader();
                ExportByMSRepView exParam = new ExportByMSRepView();
                exParam.Export(FillPrintTable(), ExportType.Pdf, sfd.FileName, head);
            }
            sfd.Dispose();
            sfd = null;
        }

        /// <summary>
        /// Default header: landscape layout with report symbol "Mars".
        /// </summary>
        public MSRepViewHeader FillPrintHeader()
        {
            return FillPrintHeader(true, "Mars");            
        }
        public MSRepViewHeader FillPrintHeader( bool orient, string symbol)
        {
			BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
			if (brp == null) return null;

			MSRepViewHeader head = new MSRepViewHeader();
			head.FillMembers();
            head.Landscape = orient;
            head.RepSymbol = symbol;
			head.RepParamsLine1 = String.Format("Trasa planowana na dzień  {0}",
				brp.StartTime.Value.ToLocalTime().ToString("yyyy.MM.dd    \'godz.\' HH:mm"));
			MeasureObjectObj mo = (AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache)
				.GetItem(brp.IdMO.Value);
			String moinfo = "";
			if (mo != null) moinfo = String.Format("{0}, {1}", mo.RefName, mo.Name);
            head.RepParamsLine2 = String.Format("Pojazd: {0}   Trasa: {1}, ID#{2} ",
				moinfo, brp.Name, brp.IdRoutePlanner.Value);

            return head;
        }

        /// <summary>
        /// Creates a column of the given name and type, adds it to the table and returns it.
        /// </summary>
        public DataColumn AddColumn(DataTable dt, string name, System.Type typ)
        {
            DataColumn dc = new DataColumn(name, typ);
            dt.Columns.Add(dc);
            return dc;
        }

        /// <summary>
        /// Defines the schema of the shared mDataTable, which both fill methods clear and refill,
        /// so this must run before any print, preview or export. Distance is the only numeric
        /// column; every other column, BoxesCnt included, holds text, and the names must match
        /// those used when rows are filled.
        /// </summary>
        private void CreatePrintTableColumns()
        {
            mDataTable = new DataTable("MarsTable");
            AddColumn(mDataTable, "Localization", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "DocsList", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "Contractor", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "ContractorName", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "BoxesCnt", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "OpenTimes", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "Distance", System.Type.GetType("System.Double"));
            AddColumn(mDataTable, "Annotation", System.Type.GetType("System.String"));

            AddColumn(mDataTable, "Patron", System.Type.GetType("System.String"));
            AddColumn(mDataTable, "PaymentType", System.Type.GetType("System.String"));

            AddColumn(mDataTable, "Wzl", System.Type.GetType("System.String"));

        }

        /// <summary>
        /// Builds one row per route point in list order. For fields that can hold several
        /// documents, each document adds one newline-terminated line, so document lines stay
        /// aligned across those columns. Rows are cleared before the null check, so with no route
        /// the table is left empty and null is returned.
        /// </summary>
        private DataTable FillPrintTable()
        {
            mDataTable.Rows.Clear();
            if (this.PlanRouteList.SelectedBasePlanRoute == null) return null;

            foreach (BaseRoutePlanPoint rp in mRoutePoints)
            {
                DataRow dr = mDataTable.NewRow();
                dr["Localization"] = String.Format("{0}; {1}", rp.Area.Name.Trim(), rp.Area.Info.Trim());
                if (!rp.SegmentLen.IsNull)
                    dr["Distance"] = rp.SegmentLen.Value/1000;
                StringBuilder docList = new StringBuilder("");
                StringBuilder contrList = new StringBuilder("");
                StringBuilder boxList = new StringBuilder("");
                StringBuilder otList = new StringBuilder("");
                StringBuilder annotations = new StringBuilder("");
                StringBuilder wzlNumber = new StringBuilder("");
                StringBuilder paymentTypes = new StringBuilder("");
                StringBuilder patron = new StringBuilder("");
                string contractorName = "";
                int cnt = 0;
                foreach (BaseDelivDoc dd in rp.DocsList)
                {
                    // Invoices show their value with a PLN suffix; other document types show the
                    // number only.
                    if (dd.IdGlobalType != (int)DocumentsTypes.Invoice)
                        docList.AppendFormat("{0}\n", dd.Number.Trim());
                    else
                        docList.AppendFormat("{0}  ({1} PLN)\n", dd.Number.Trim(), dd.Value);
                    // A contractor without a foreign-database id is listed as -1.
                    contrList.AppendFormat("{0}\n", dd.Contractor.IdClientForeignDB.IsNull ? -1 : dd.Contractor.IdClientForeignDB.Value);
                    boxList.AppendFormat("{0}\n", dd.BoxesCnt.IsNull ? " " : dd.BoxesCnt.Value.ToString());
                    wzlNumber.AppendFormat("{0}\n", dd.Wzl);
                    paymentTypes.AppendFormat("{0}\n", dd.PaymentInfo);
                    // Takes the first non-empty NameP2 among the point's documents; an empty one
                    // keeps the search going to later documents.
                    if (contractorName == "" && dd.Contractor != null && dd.Contractor.NameP2 != null)
                    {
                        contractorName = dd.Contractor.NameP2;
                    }
                    // Contractor Info is parsed as XML with root Info. Every document adds an
                    // open-time line, but the patron acronym comes only from the first document,
                    // because cnt is incremented on that first pass.
                    Xml x = new Xml(dd.Contractor.Info.Trim(), "Info");
                    if (x != null)
                    {
                        otList.AppendFormat("{0}\n", x.GetValue("Info/OpenTime", ""));
                        if (cnt++ == 0)
                        {
                            patron.Append(GetPHAcronim(x.GetValue("Info/Patron", "")));
                        }
                    }
                    // Only non-empty annotations are added, so annotation lines do not line up
                    // with document lines.
                    if (dd.Annotation.Length > 0)
                        annotations.AppendFormat("{0}\n", dd.Annotation);
                }
                dr["ContractorName"] = contractorName.ToString();
                dr["DocsList"] = docList.ToString();
                dr["Contractor"] = contrList.ToString();
                dr["BoxesCnt"] = boxList.ToString();
                dr["OpenTimes"] = otList.ToString();
                dr["Patron"] = patron.ToString();
                dr["Annotation"] = annotations.ToString();
                dr["Wzl"] = wzlNumber.ToString();
                dr["PaymentType"] = paymentTypes.ToString();
                mDataTable.Rows.Add(dr);
            }
            return mDataTable;
        }

        /// <summary>
        /// Builds a short uppercase code from a patron name. Example: "Alpha Beta" gives "B" (first
        /// letter of the second word) plus "ALP" (three letters of the first word), i.e. "BALP".
        /// One word gives its first four letters, so "Gamma" becomes "GAMM". Blank input is
        /// returned unchanged, and words after the second are ignored.
        /// </summary>
        private string GetPHAcronim(string patron)
        {
            string[] partP = patron.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
            if (partP == null || partP.Length == 0) return patron;
            if (partP.Length == 1) return TrimName(partP[0],4);
            return string.Format( "{0}{1}", TrimName(partP[1],1), TrimName(partP[0],3) );
        }

        /// <summary>
        /// Returns the first lCnt characters in upper case, or the whole name in upper case when it
        /// is not longer than lCnt.
        /// </summary>
        private string TrimName(string name, int lCnt)
        {
            if (name.Length <= lCnt) return name.ToUpper();
            return name.Substring(0, lCnt).ToUpper();
        }
        
        /// <summary>
        /// Flattens the documents of all points into one list, sorts it with SortDocs and writes
        /// one row per document. Only DocsList, Contractor, OpenTimes, Patron and Annotation get
        /// values, and PaymentType and Wzl are set empty. Here Patron is the full name rather than
        /// the acronym.
        /// </summary>
        private DataTable FillPrintTableSorted()
        {
            mDataTable.Rows.Clear();
            if (this.PlanRouteList.SelectedBasePlanRoute == null) return null;

            List<PrevSortedDocs> sortDocs = new List<PrevSortedDocs>();

            foreach (BaseRoutePlanPoint rp in mRoutePoints)
            {
                foreach (BaseDelivDoc dd in rp.DocsList)
                {
                    PrevSortedDocs sortDoc = new PrevSortedDocs();
                    sortDoc.Contractor = dd.Contractor.IdClientForeignDB.IsNull ? "-1" : dd.Contractor.IdClientForeignDB.ToString();
                    if (dd.IdGlobalType != (int)DocumentsTypes.Invoice)
                        sortDoc.DocName = dd.Number.Trim();
                    else
                        sortDoc.DocName = String.Format("{0}  ({1} PLN)", dd.Number.Trim(), dd.Value);
                    sortDoc.DocType = dd.IdGlobalType;
                    // A name containing "WM" after its first character is reclassified as
                    // DevTransfer, so such documents sort together in that type's group.
                    if (sortDoc.DocName.ToUpper().IndexOf("WM") > 0)
                        sortDoc.DocType = (int)DocumentsTypes.DevTransfer;
                    Xml x = new Xml(dd.Contractor.Info.Trim(), "Info");
                    if (x != null)
                    {
                        sortDoc.OpenTime = x.GetValue("Info/OpenTime", "");
                        sortDoc.Patron = x.GetValue("Info/Patron", "");
                    }

                    if (dd.Annotation.Length > 0)
                        sortDoc.Annotation = dd.Annotation;

                    // DocNumber is the integer before the first slash; for example, "123/A/1"
                    // gives 123. A name with no slash, or with non-numeric text before it, gets 0
                    // and sorts first within its type.
                    int slashIdx = sortDoc.DocName.IndexOf('/');
                    if (slashIdx < 0 || !int.TryParse(sortDoc.DocName.Substring(0, slashIdx), out sortDoc.DocNumber))
                        sortDoc.DocNumber = 0;
                    sortDocs.Add(sortDoc);
                }
            }

            sortDocs.Sort(SortDocs);
            foreach (PrevSortedDocs sdoc in sortDocs)
            {
                DataRow dr = mDataTable.NewRow();
                dr["DocsList"] = sdoc.DocName;
                dr["Contractor"] = sdoc.Contractor;
                dr["OpenTimes"] = sdoc.OpenTime;
                dr["Patron"] = sdoc.Patron;
                dr["Annotation"] = sdoc.Annotation;
                dr["PaymentType"] = "";
                dr["Wzl"] = "";
                mDataTable.Rows.Add(dr);
            }
            return mDataTable;
        }

        /// <summary>
        /// Orders by DocType, then by DocNumber, both ascending. The order of equal pairs is not
        /// fixed, because List.Sort is not stable.
        /// </summary>
        private static int SortDocs(PrevSortedDocs a, PrevSortedDocs b)
        {
            if (a.DocType == b.DocType) return a.DocNumber.CompareTo(b.DocNumber);
            return a.DocType.CompareTo(b.DocType);
        } 

        #region AddEdit
        /// <summary>
        /// Applies the same lock check as saving, then opens the edit dialog on the tab given by
        /// tabNr, cast to the dialog's page enum. On OK it reloads the route list, reselects this
        /// route and focuses column 1 of its row.
        /// </summary>
        private void ShowModForm(int tabNr)
        {
            BasePlanRoute brp = PlanRouteList.SelectedBasePlanRoute;
            if (brp == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            bool isNoEditable = false;
            if (!brp.IdRoutePlannersSchedule.IsNull)
                isNoEditable = BasePlanRoute.CheckNoEditable(brp.IdRoutePlannersSchedule.Value);

            if (isNoEditable)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoEditRoutePlan"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;       
            }

			FEditRoutePlan fae = new FEditRoutePlan()
			{
				IDRP = brp.IdRoutePlanner.Value,
				EditPage = (FEditRoutePlan.EPageEditRoutePlan)tabNr
			};
			if (!brp.IdRoutePlannersSchedule.IsNull)
				fae.IDRPSchedule = brp.IdRoutePlannersSchedule.Value;
            if (fae.ShowDialog() == DialogResult.OK)
            {
                RefreshPlanRouteList();
                PlanRouteList.SelectedRoute = brp.IdRoutePlanner.Value;
                PlanRouteList.FocusedCell = new XPTable.Models.CellPos(PlanRouteList.SelectedRow, 1);
            }
        }

        /// <summary>
        /// Szybki plan podróży na jeden pojazd
        /// </summary>
        private void AddFastRoutePlanner()
        {
            // Once a vehicle is chosen, creates a new route for it in the database, clears the
            // tree, reloads the list and selects the new route.
            FAddOneVehicle form = new FAddOneVehicle();
            if (form.ShowDialog() == DialogResult.OK)
            {
                int lastIdRP = SaveRPToDB(form.IdMO);
                TreeRoutePoints.Nodes.Clear();
                RefreshPlanRouteList();
                PlanRouteList.SelectedRoute = lastIdRP;
                PlanRouteList.FocusedCell = new XPTable.Models.CellPos(PlanRouteList.SelectedRow, 1);
            }
        }

        /// <summary>
        /// Inserts a new route for the vehicle and returns its id. Times are cut to the whole
        /// minute. Up to 14:59 the route starts one hour from now; from 15:00 it starts at 10:00
        /// the next day. It lasts RouteTime hours (default 15), so a start at 09:37 stops at 00:37
        /// the next day. The configured break time is multiplied by 60 before it is stored.
        /// </summary>
        private int SaveRPToDB(int idMO)
        {
            int routeTime = AGS.Config.GetValue("/Main/RoutePlan/RouteTime", 15);
            DateTime startTime, stopTime;

            DateTime tmpST = DateTime.Now;
            DateTime nowH = new DateTime(tmpST.Year, tmpST.Month, tmpST.Day, tmpST.Hour, tmpST.Minute, 0);
            DateTime afMidnight = new DateTime(nowH.Year, nowH.Month, nowH.Day, 10, 0, 0);
            if (nowH.Hour > 14)
            {
                startTime = afMidnight.AddDays(1);
                stopTime = startTime.AddHours(routeTime);
            }
            else
            {
                startTime = nowH.AddHours(1);
                stopTime = startTime.AddHours(routeTime);
            }
            BasePlanRoute brp = new BasePlanRoute {
                IdMO = idMO,
                Name = string.Format("Plan TR-{0}", startTime.ToString("ddMMyyyy")),
                StartTime = startTime,
                StopTime = stopTime,
                OrderPoints = AGS.Config.GetValue("/Main/RoutePlan/CheckOrder", false)
            };
            int breakTime = AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 15);
            brp.DefaultBreakTime = breakTime * 60;
            // Save returns the new id, which is stored on the model before its value is returned.
            brp.IdRoutePlanner = brp.Save();
            return brp.IdRoutePlanner.Value;
        }
        #endregion AddEdit

        /// <summary>
        /// Adds one combo item per send state in the dictionary, selects the first item and loads
        /// the document table for that state.
        /// </summary>
        private void FillComboDocSendState()
        {
            DDSendStatesItem first;
            foreach (DeliveryDocSendStates dss in DDSendStates.Dict.Keys)
            {
                first = new DDSendStatesItem(dss, DDSendStates.Dict[dss]);
                ComboDocSendState.Items.Add(first);
            }
            //First select item
            ComboDocSendState.SelectedIndex = 0;
            FillTableDocuments(GetDocList());
        }

        /// <summary>
        /// get delivery document list for specified send state
        /// </summary>
        public List<BaseDelivDoc> GetDocList()
        {
            DDSendStatesItem ssitem = ComboDocSendState.SelectedItem as DDSendStatesItem;
            if (ssitem == null)
                return null;
            SqlInt32 sendState = new SqlInt32((int)ssitem.State);
            List<BaseDelivDoc> docList = new List<BaseDelivDoc>();
            SqlStmt st = null;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.InitQuery();
                // Columns are read by position below, so their order matters: 15 is the
                // contractor's relation count, 17 and 18 are the area name and info, and 21 is
                // NameP2.
                st.Append(@" SELECT dd.IdDeliveryDocument, dd.IdContractor, dd.Date, dd.IdGlobalType,
        dd.Number, dd.Value, dd.BoxesCnt, dd.SendDate, dd.IdSendState, dd.IdRoutePlannerPoint,
        dd.IdDocumentForeignDB, dd.Destination, dd.IdArea, 
        c.idclientForeignDB, RTRIM(c.nameP1), (select count(*) from RelContractors where idContractor = c.idContractor) as areaCCnt,
        c.info, RTRIM(a.name), a.info, dd.Annotation, RTRIM(dd.wzl), RTRIM(c.nameP2)
        FROM DeliveryDocuments dd
        JOIN Contractors c ON c.idContractor = dd.idContractor
        LEFT OUTER JOIN Areas a ON a.idArea = dd.IdArea
        WHERE idSendState = @idSs ");
                st.Append(" and date >= @days ");
                DateTime maxDateTime = DateTime.Now;
                DateTime refreshDate = new DateTime(maxDateTime.Year, maxDateTime.Month, maxDateTime.Day);
                refreshDate.AddDays(1);
                // The lower date bound is whatever ComboPeriod.GetEndDate returns for today's date
                // at midnight.
                SqlDateTime sdt = new SqlDateTime(ComboPeriod.GetEndDate(refreshDate));
                st.AddParameter("@days", SqlDbType.DateTime, sdt);
                st.AddParameter("@idSs", SqlDbType.Int, sendState);
                st.PrepareQuery();
                st.Execute();
                while (st.Read())
                {
                    BaseDelivDoc model = new BaseDelivDoc();
                    model.IdDeliveryDocument = st.GetSqlInt32(0);
                    model.Contractor.IdContractor = st.GetSqlInt32(1);
                    model.Date = st.GetSqlDateTime(2);
                    // A null document type becomes 0, and a null value becomes a decimal 0.
                    model.IdGlobalType = st.GetSqlInt32(3).IsNull ? 0 : st.GetSqlInt32(3).Value;
                    model.Number = st.GetString(4, "");
                    model.Value = st.IsNull(5) ? new SqlDecimal(0) : (SqlDecimal)st.GetDecimal(5);
                    model.BoxesCnt = st.GetSqlInt32(6);
                    model.SendDate = st.GetSqlDateTime(7);
                    model.IdSendState = st.GetSqlInt32(8);
                    model.IdRoutePlannerPoint = st.GetSqlInt32(9);
                    model.IdDocumentForeignDB = st.GetSqlInt64(10);
                    model.Destination = st.GetString(11, "");
                    // DestinationArea is filled only when the document has an area, as name and
                    // info joined by "; ".
                    if( ! st.IsNull(12) )
                        model.DestinationArea = string.Format("{0}; {1}", st.GetString(17, "").Trim(), st.GetString(18, "").Trim());
                    model.IdArea = st.GetSqlInt32(12);
                    model.Contractor.IdClientForeignDB = st.GetSqlInt64(13);
                    model.Contractor.NameP1 = st.GetString(14);
                    model.Contractor.NameP2 = st.GetString(21, "");
                    model.Contractor.AreasCnt = st.GetSqlInt32(15);
                    model.Contractor.Info = st.GetString(16, "");
                    model.Annotation = st.GetString(19, "");
                    model.Wzl = st.GetString(20, "");
                    // Splits at the first "PL:" marker. Example: "fragile PL:cash" leaves
                    // Annotation "fragile " and PaymentInfo "cash", which the print table shows as
                    // the payment type.
                    int idx = model.Annotation.IndexOf("PL:");
                    if (idx >= 0)
                    {
                        model.PaymentInfo = model.Annotation.Substring(idx + 3);
                        model.Annotation = model.Annotation.Remove(idx);
                    }
                    docList.Add(model);
                }
                // The statement is closed here on success and again in finally on every path.
                st.Close();
            }
            catch (SqlException ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                if (st != null)
                    st.Close();
            }
            return docList;
        }

        /// <summary>
        /// Returns a new word-wrapping style with 2-pixel padding on each side and the given
        /// background colour.
        /// </summary>
        private CellStyle GetCellStyle(Color c)
        {
            return new CellStyle()
            {
                WordWrap = true,
                Padding = new CellPadding(2, 2, 2, 2),
                BackColor = c
            };
        }
    }
}
