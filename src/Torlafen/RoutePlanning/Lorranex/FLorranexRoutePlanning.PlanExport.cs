/*
 * Supports the vehicle route-planning form: it loads the toolbar and tree images, fills the place,
 * team and day combos and the document table columns, keeps the vehicle list in step with the unit
 * tree or a text filter, reads plan points from the database and exports a unit's daily plans to
 * an XML file. For export, BtnExportPlan_Click asks for a file and hands off to ExportPlan, which
 * builds the tree in CreateXml and writes it with SaveXmlToFile. CreateXml goes through each
 * non-archived vehicle of the chosen unit, then each plan route of that vehicle for the day, then
 * each point returned by GetPointsFromDB, and takes coordinates from the area cache. The place
 * combo fills the team and day combos from the per-place dictionaries that FillCombo receives from
 * GetPTDLists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.TrackAreas;
using Torlafen.BaseForms;

using DevComponents.DotNetBar;

using XPTable.Events;
using XPTable.Models;
using DevComponents.AdvTree;
using XPTable.Editors;
using XPTable.Sorting;
using System.Drawing;


namespace Torlafen.RoutePlanning.Lorranex
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Zarządzanie planowanymi trasami przejazdu pojazdów dla Lorranexa 
	/// </summary>
	public partial class FLorranexRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
        //==========================================================================================
        #region Private Methods

        private void LoadImages()
        {
            // Gives each toolbar item, button and menu entry a 16-pixel icon; several entries
            // share one resource, e.g. the three add items all use Add16.
            BItemAutoPlan.Image = global::Torlafen.ResData.Properties.Resources.AutoPlan16;
            BItemAdd.Image = global::Torlafen.ResData.Properties.Resources.Add16;
            BItemAddFast.Image = global::Torlafen.ResData.Properties.Resources.Add16;
            BItemAddWiz.Image = global::Torlafen.ResData.Properties.Resources.Add16;
            BItemMod.Image = global::Torlafen.ResData.Properties.Resources.Edit16;
            BItemDel.Image = global::Torlafen.ResData.Properties.Resources.Delete16;
            BItemHelp.Image = global::Torlafen.ResData.Properties.Resources.Info16;
            BItemGoTo.Image = global::Torlafen.ResData.Properties.Resources.Go16;
            BItemGoToAreas.Image = global::Torlafen.ResData.Properties.Resources.AreaExist16;
            BItemGoToCar.Image = global::Torlafen.ResData.Properties.Resources.Car;
            BItemCfg.Image = global::Torlafen.ResData.Properties.Resources.Config16;
            BItemOneUp.Image = global::Torlafen.ResData.Properties.Resources.UpChange16;
            BItemOneDown.Image = global::Torlafen.ResData.Properties.Resources.DownChange16;
            BItemAnchor.Image = global::Torlafen.ResData.Properties.Resources.Anchor16;
            BItemOptimalize.Image = global::Torlafen.ResData.Properties.Resources.OptimizeRoad16;
            BItemTrace.Image = global::Torlafen.ResData.Properties.Resources.OptimizeRoadByOrder16;
            BItemMap.Image = global::Torlafen.ResData.Properties.Resources.GoToMap16;
            BItemPrev.Image = global::Torlafen.ResData.Properties.Resources.Preview16;
            BItemPrint.Image = global::Torlafen.ResData.Properties.Resources.Printer16;
            BItemXLS.Image = global::Torlafen.ResData.Properties.Resources.ExcelExport16;
            BItemPDF.Image = global::Torlafen.ResData.Properties.Resources.Exportpdf16;
            BItemCancel.Image = global::Torlafen.ResData.Properties.Resources.Delete16;
            BItemSave.Image = global::Torlafen.ResData.Properties.Resources.SaveTemplate16;
            BtnUp.Image = global::Torlafen.ResData.Properties.Resources.UpOne16;
            BtnDown.Image = global::Torlafen.ResData.Properties.Resources.DownOne16;
            BtnRefresh.Image = global::Torlafen.ResData.Properties.Resources.Refresh16;
            MILocalizeDocOnMap.Image = global::Torlafen.ResData.Properties.Resources.GoToMap16;
            MIChangeState.Image = global::Torlafen.ResData.Properties.Resources.DevExch16;
            MIDocDetails.Image = global::Torlafen.ResData.Properties.Resources.Empty16;
            MISetArea.Image = global::Torlafen.ResData.Properties.Resources.AreaExist16;
            MIGoToDocArea.Image = global::Torlafen.ResData.Properties.Resources.Go16;
            MILocalizeAreaOnMap.Image = global::Torlafen.ResData.Properties.Resources.GoToMap16;
            MIGoToAreaFromTree.Image = global::Torlafen.ResData.Properties.Resources.Go16;
            MIAnchor.Image = global::Torlafen.ResData.Properties.Resources.Anchor16;
            BItemAddBase.Image = global::Torlafen.ResData.Properties.Resources.Home16;
            BItemAddArea.Image = global::Torlafen.ResData.Properties.Resources.AreaExist16;
            BItemAddExists.Image = global::Torlafen.ResData.Properties.Resources.AreaExist16;
            BItemAddNew.Image = global::Torlafen.ResData.Properties.Resources.AreaExist16;
            MIStopTime.Image = global::Torlafen.ResData.Properties.Resources.Time16;
            // The order of the Add calls fixes the image indexes: 0 is AreaExist16, 1
            // AreaNotExist16, 2 Empty16, 3 AreaAnchor16, 4 FuelBlue16, 5 FuelAnchor16. Any code
            // that picks tree images by index depends on this order.
            mAreaImgList = new System.Windows.Forms.ImageList();
            mAreaImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            mAreaImgList.ImageSize = new System.Drawing.Size(16, 16);
            mAreaImgList.TransparentColor = System.Drawing.Color.Transparent;
            mAreaImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.AreaExist16);
            mAreaImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.AreaNotExist16);
            mAreaImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.Empty16);
            mAreaImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.AreaAnchor16);
            mAreaImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.FuelBlue16);
            mAreaImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.FuelAnchor16);
            BFind.Image = global::Torlafen.ResData.Properties.Resources.Zoom16;
            BtnExportPlan.Image = global::Torlafen.ResData.Properties.Resources.SaveTemplate16;
            // Once the list is attached, tree nodes can refer to these images by index.
            this.TreeRoutePoints.ImageList = mAreaImgList;
        }

        private void FillCombo()
        {
            // These starting lists are replaced by the out arguments of GetPTDLists.
            List<string> lPlaces = new List<string>();
            List<string> lTeams = new List<string>();
            List<string> lDays = new List<string>();


            // One call fills the three lists and the two per-place dictionaries. The combos only
            // get items when the call returns true; otherwise they keep what they had.
            if (LorranexContractor.GetPTDLists(out lPlaces, out lTeams, out lDays,out mPlaceTemsDict, out mPlaceDaysDict ))
            {
                ComboPlace.Items.AddRange(lPlaces.ToArray());
                ComboTeam.Items.AddRange(lTeams.ToArray());
                ComboDay.Items.AddRange(lDays.ToArray());
            }
            // Index 1 is chosen rather than 0, and only when at least two items exist; with one or
            // no items this code selects nothing.
            if (ComboPlace.Items.Count > 1)
                ComboPlace.SelectedIndex = 1;

            if (ComboTeam.Items.Count > 1)
                ComboTeam.SelectedIndex = 1;

            if (ComboDay.Items.Count > 1)
                ComboDay.SelectedIndex = 1;

        }

        private void AddColumns()
        {
            // Without a localizer no columns are added at all.
            if (LC.Localizer == null) return;

            // Columns are added in a fixed order because AddColumn uses the current column count
            // as the key for saved width and visibility. Inserting a column here would shift the
            // saved settings of every column after it. Only the first column gets a format string.
            AddColumn(new TextColumn("IdH", 40), ColumnAlignment.Left, "F0");
            AddColumn(new TextColumn("Nazwa", 60), ColumnAlignment.Left);
            AddColumn(new TextColumn("Kod", 40), ColumnAlignment.Left);
            AddColumn(new ImageColumn(" ", 30), ColumnAlignment.Left);

            AddColumn(new TextColumn("Miasto", 80), ColumnAlignment.Left);
            AddColumn(new TextColumn("Ulica", 70), ColumnAlignment.Left);
            AddColumn(new TextColumn("Nr", 30), ColumnAlignment.Left);
            AddColumn(new TextColumn("lok.", 30), ColumnAlignment.Left);
            AddColumn(new TextColumn("Zespół / dzień", 80), ColumnAlignment.Left);           
            AddColumn(new TextColumn("Op.20", 40), ColumnAlignment.Left);
            AddColumn(new TextColumn("Op.24", 40), ColumnAlignment.Left);
            AddColumn(new TextColumn("Uwagi", 100), ColumnAlignment.Left);       
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="al"></param>
        private void AddColumn(Column col, ColumnAlignment al)
        {
            // Every column is sortable. Saved settings, when they exist, override the default
            // width and visibility.
            col.Alignment = al;
            col.Sortable = true;
            // The key is the form id plus the column's position, which equals the number of
            // columns already added; e.g. the image column, added fourth, uses position 3.
            ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(Info.IdForm, DocColumns.Columns.Count);
            if (cs != null)
            {
                col.Width = cs.Width;
                col.Visible = cs.Visible;
            }
            DocColumns.Columns.Add(col);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="al"></param>
        private void AddColumn(Column col, ColumnAlignment al, String format)
        {
            // Sets the format first, then reuses the two-argument overload for alignment, sorting
            // and saved settings.
            col.Format = format;
            AddColumn(col, al);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BFind_Click(object sender, EventArgs e)
        {
            // Only a ButtonX sender is handled. Its Checked state chooses between text search mode
            // and unit tree mode.
            ButtonX btn = sender as ButtonX;
            if (btn == null)
                return;

            if (btn.Checked)
            {
                // Search mode clears the text box and swaps the unit tree for it before the
                // vehicle list is refreshed.
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                PlannedCarsRefresh();
            }
            else
            {
                // Going back to tree mode remembers the selected vehicle, points the tree at that
                // vehicle's owner unit, refreshes, and then selects the vehicle again; -1 means no
                // vehicle was selected.
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                int SelectedPlate = ObjectList.SelectedMOData == null ? -1 : ObjectList.SelectedVehicle;
                if (ObjectList.SelectedMOData != null)
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;

                int IDOrg = CBTreeUnits.SelectedUnitId;
                PlannedCarsRefresh();
                if (SelectedPlate > -1)
                    ObjectList.SelectedVehicle = SelectedPlate;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The typed text is lower-cased before it is passed on; any other matching rules are
            // inside ObjectList.Filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            // Any change of unit refreshes the vehicle list.
            PlannedCarsRefresh();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjectList_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // A new vehicle selection first reloads its plan routes, then tries to preset place,
            // team and day from the vehicle name.
            RefreshPlanRouteList();

            ContractorsRefresh();
        }

        /// <summary>
        /// Uzupełnia wybier parametrów magazynu, zespołu dostaw i dnia na podstawie numeru rejestracyjnego i daty
        /// </summary>
        private void ContractorsRefresh()
        {
            // Acts only when the selected vehicle id is above zero and its name has at least 7
            // characters; otherwise the combos keep their current values.
            if(ObjectList.SelectedVehicle > 0)
            {
                string name = ObjectList.SelectedMOName;
                int strLen = name.Length;
                if(strLen > 6)
                {
                    // The last 7 characters are upper-cased and split on '-', expecting three
                    // characters, a dash, then three characters. E.g. a name ending in "abc-xyz"
                    // gives the parts "ABC" and "XYZ": the first is matched against places and the
                    // second against teams.
                    name=name.Substring(strLen - 7, 7).ToUpper();
                    string[] parts = name.Split(new char[] { '-' });
                    bool bOk = false;
                    // Place is set before team because a place change can refill the team list
                    // through ComboPlace_SelectedIndexChanged, so the team check runs against the
                    // new place's teams. bOk becomes true if either part matched, so a known team
                    // with an unknown place still reaches the day step.
                    if (parts.Length > 1 && parts[0].Length == 3 && parts[1].Length == 3)
                    {
                        if(ComboPlace.Items.Contains(parts[0]))
                        {
                            ComboPlace.SelectedItem = parts[0];
                            bOk = true;
                        }

                        if (ComboTeam.Items.Contains(parts[1]))
                        {
                            ComboTeam.SelectedItem = parts[1];
                            bOk = true;
                        }

                        if (bOk)
                        {
                            // The day symbol comes from the date picker through GetDaySymbol and
                            // is selected only if the day list contains it. RefreshOrder runs
                            // whenever place or team matched, even if the day did not.
                            string daySign = GetDaySymbol(DtDate.Value);
                            if(ComboDay.Items.Contains(daySign))
                            {
                                ComboDay.SelectedItem = daySign;                                
                            }
                            RefreshOrder();
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CHBErrLocalize_CheckedChanged(object sender, EventArgs e)
        {
            // Only checking the box loads data; unchecking does nothing here. A null list from
            // LoadList stops the handler. Otherwise the contractor count is reported through
            // ContentNotify before the list is filled.
            if (CHBErrLocalize.Checked)
            {
                List<LorranexContractor> list = LorranexContractor.LoadList();
                if (list == null) return;
                ObjectCount = list.Count;
                if (ContentNotify != null) ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ObjectCount, ObjectCount));
                FillContractorsList(list);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="idMO"></param>
        private void AddCarPlannedIco(int idMO)
        {
            // A vehicle is added to RedCarsList only once; a repeated id is ignored and causes no
            // refresh. After adding, the list is rebuilt for the tree's unit, or -1 when the tree
            // is hidden in search mode, and the vehicle is selected again.
            if (!ObjectList.RedCarsList.Contains(idMO))
            {
                ObjectList.RedCarsList.Add(idMO);
                int idOwner = CBTreeUnits.Visible ? CBTreeUnits.SelectedUnitId : -1;
                ObjectList.RefreshList(idOwner, MOTypes.Vehicle);
                ObjectList.SelectedVehicle = idMO;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BItemAutoPlan_Click(object sender, EventArgs e)
        {
            // Cars and routes are refreshed only if the wizard closes with OK.
            FWizAutoPlan frm = new FWizAutoPlan();
            if (frm.ShowDialog() == DialogResult.OK)
                RefreshCarsAndRoutes();
        }

        private void RefreshCarsAndRoutes()
        {
            // ActIndex holds the selected vehicle across PlannedCarsRefresh, so the vehicle can be
            // selected again before its route list reloads.
            ClearContent();
            ActIndex = ObjectList.SelectedVehicle;
            PlannedCarsRefresh();
            ObjectList.SelectedVehicle = ActIndex;
            RefreshPlanRouteList();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public static string GetDaySymbol(DateTime day)
        {
            // Maps the weekday to the symbol used in the day combo, e.g. a Wednesday date returns
            // "3SR". The leading digit runs from Monday as 1 to Sunday as 7, unlike DayOfWeek,
            // where Sunday is 0. Every DayOfWeek value has a case, so the empty default is not
            // returned for a valid date.
            DayOfWeek dw = day.DayOfWeek;
            string ret = "";
            switch (dw)
            {
                case DayOfWeek.Monday:
                    ret = "1PN"; break;
                case DayOfWeek.Tuesday:
                    ret = "2WT"; break;
                case DayOfWeek.Wednesday:
                    ret = "3SR"; break;
                case DayOfWeek.Thursday:
                    ret = "4CZ"; break;
                case DayOfWeek.Friday:
                    ret = "5PT"; break;
                case DayOfWeek.Saturday:
                    ret = "6SO"; break;
                case DayOfWeek.Sunday:
                    ret = "7NI"; break;
            }

            return ret;

        }

        /// <summary>
        /// Pobiera punkty planu i odpowiadające im dokumenty z bazy bazodanowej
        /// </summary>
        /// <param name="pr"></param>
        /// <returns></returns>
        public static List<BaseRoutePlanPoint> GetPointsFromDB(BasePlanRoute pr)
        {
            List<BaseRoutePlanPoint> pointList = new List<BaseRoutePlanPoint>();

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // The joins give one row for each combination of point, linked document and
                // contractor of the point's area, so one point can span several rows. Ordering by
                // pointOrder and then point id keeps each point's rows together. Because the joins
                // are LEFT joins, points without an area, document or contractor still produce a
                // row with nulls.
                stmt.Append(@"        
        SELECT  rpp.idRoutePlannerPoint, rpp.idRoutePlanner, rpp.pointOrder, rpp.idArea,
                rpp.startTime, rpp.stopTime, rpp.breakTime, rpp.idVisitCondition, rpp.SegmentLen, rpp.SegmentTime, rpp.info,
                RTRIM(a.name), a.info, a.idAreaType,
                dd.idDeliveryDocument, RTRIM(dd.number), dd.value, dd.date, dd.Annotation, dd.boxesCnt, dd.idOrderType, dd.idGlobalType, dd.idArea, 
                RTRIM(ad.name), ad.info,
                RTRIM(c.nameP1), c.idContractor, c.info, c.idClientForeignDB, c.phone, RTRIM(c.nameP2)
        FROM RoutePlannerPoints rpp
                LEFT OUTER JOIN Areas a ON a.idArea = rpp.idArea
                LEFT OUTER JOIN RelRPPointsDocuments rel ON (rel.idRoutePlannerPoint = rpp.idRoutePlannerPoint)
                LEFT OUTER JOIN DeliveryDocuments dd ON dd.idDeliveryDocument = rel.idDeliveryDocument
                				
				LEFT OUTER JOIN RelContractors rco ON (rco.idArea = rpp.idArea)
				LEFT OUTER JOIN Contractors c ON (c.idContractor = rco.idContractor AND rco.idArea = rpp.idArea)
                
                LEFT OUTER JOIN Areas ad ON ad.idArea = dd.idArea
                WHERE rpp.idRoutePlanner = @idRP 
                order by pointOrder, rpp.idRoutePlannerPoint  ");
                // @idRP binds the plan's id, so only that plan's points are read.
                stmt.AddParameter("@idRP", SqlDbType.Int, pr.IdRoutePlanner);

                stmt.PrepareQuery();
                stmt.Execute();
                // idOldRPPoint marks the first row of each point. i renumbers points 0, 1, 2 in
                // read order and overrides stored orders with gaps, e.g. stored 0, 2, 5 become 0,
                // 1, 2. actSumaryTime starts at the plan start and adds up segment times.
                int idOldRPPoint = -1;
                int idRPPoint = -1;
                BaseRoutePlanPoint rpp = null;
                int i = 0;
                DateTime? actSumaryTime = pr.StartTime.Value;
                bool isPlanStart = true;


                while (stmt.Read())
                {
                    idRPPoint = stmt.GetSqlInt32(0).Value;
                    if (idOldRPPoint != idRPPoint)
                    {

                        idOldRPPoint = idRPPoint;
                        rpp = new BaseRoutePlanPoint();
                        rpp.Contractor = new LorranexContractor();

                        rpp.IdRoutePlannerPoint = stmt.GetSqlInt32(0);
                        rpp.IdRoutePlanner = stmt.GetSqlInt32(1);
                        rpp.PointOrder = stmt.GetSqlInt32(2);
                        if (rpp.PointOrder.Value != i) rpp.PointOrder = i;
                        i++;
                        rpp.Area.IdArea = stmt.GetSqlInt32(3);
                        rpp.StartTime = stmt.GetSqlInt32(4);
                        rpp.StopTime = stmt.GetSqlInt32(5);
                        rpp.BreakTime = stmt.GetSqlInt32(6);
                        
                        rpp.IdVisitCondition = stmt.GetSqlInt32(7);
                        rpp.SegmentLen = stmt.IsNull(8) ? SqlSingle.Null : stmt.GetSqlSingle(8);
                        rpp.SegmentTime = stmt.GetSqlInt32(9);
                        // This builds the cumulative arrival time. The first point with a segment
                        // time adds just its segment; every later one adds its segment plus the
                        // plan's default break. E.g. start 08:00, segments 600 s and 900 s, break
                        // 300 s: the first point gets 08:10 and the second 08:10 + 1200 s = 08:30.
                        // A point with a null segment time gets no time and does not advance the
                        // total.
                        if (!rpp.SegmentTime.IsNull)
                        {
                            int seconds = rpp.SegmentTime.Value;
                            if (!isPlanStart)
                                seconds += pr.DefaultBreakTime.Value;

                            actSumaryTime = actSumaryTime.Value.AddSeconds(seconds);
                            rpp.SumaryTime = actSumaryTime;
                            isPlanStart = false;
                        }
                        else
                            rpp.SumaryTime = null;

                        rpp.Area.Name = stmt.GetString(11, "");
                        rpp.Area.Info = stmt.GetString(12, "");
                        // The area type is read as a 16-bit value and cast to AreaTypes.
                        rpp.Area.AreaType = (AreaTypes)stmt.GetSqlInt16(13).Value;

                        // Contractor fields are first filled from the point's first row.
                        rpp.Contractor.NameP1 = stmt.GetString(25, ""); 
                        rpp.Contractor.NameP2 = stmt.GetString(30, ""); 
                        rpp.Contractor.IdContractor  = stmt.GetSqlInt32(26);
                        rpp.Contractor.Info  = stmt.GetString(27, "");
                        rpp.Contractor.IdClientForeignDB = stmt.GetSqlInt64(28);
                        rpp.Contractor.Phone = stmt.GetString(29, "");

                        pointList.Add(rpp);
                    }
                    else
                    {
                        // Each further row of the same point overwrites the contractor fields, so
                        // the point ends up with the contractor from its last row.
                        rpp.Contractor.NameP1 = stmt.GetString(25, ""); 
                        rpp.Contractor.NameP2 = stmt.GetString(30, ""); 
                        rpp.Contractor.IdContractor  = stmt.GetSqlInt32(26);
                        rpp.Contractor.Info  = stmt.GetString(27, "");
                        rpp.Contractor.IdClientForeignDB = stmt.GetSqlInt64(28);
                        rpp.Contractor.Phone = stmt.GetString(29, "");
                    }
                }
                // Close and Commit finish the read; the finally block closes the statement again
                // on every path.
                stmt.Close();
                stmt.Commit();
            }
            catch (SqlException e)
            {
                // On a database error the exception is logged and shown, and null is returned
                // instead of a partial list.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                    LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            return pointList;
        }

        //----------------------------------------------------
        /// <summary>
        /// Obsługa klawisza Ctrl + A
        /// </summary>
        private void TableDocuments_KeyDown(object sender, KeyEventArgs e)
        {
            // Selects the first column of every row, from row 0 to the last; with an empty table
            // the end row is -1.
            if (e.Control && e.KeyCode == Keys.A)
            {
                TableDocuments.TableModel.Selections.SelectCells(0, 0, TableDocuments.TableModel.Rows.Count - 1, 0);
            }
        }

        //----------------------------------------------------
        /// <summary>
        /// Obsługa klawisza Ctrl + N
        /// </summary>
        private void ObjectList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.N)
            {
                // Runs the same handler as the quick add button, with null sender and arguments.
                OnBtnAddFastClick(null, null);
            }
        }
        #endregion Private Methods

        private void ComboPlace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the place clears team and day and refills them from the per-place
            // dictionaries; a null or empty place leaves both empty. The selected place is used
            // directly as a key in both dictionaries. As in FillCombo, the second item is selected
            // when at least two exist.
            object selPlace = ComboPlace.SelectedItem;
            ComboTeam.Items.Clear();
            ComboDay.Items.Clear();
            if (!String.IsNullOrEmpty(selPlace as String))
            {
                ComboTeam.Items.AddRange(mPlaceTemsDict[selPlace.ToString()].ToArray());
                ComboDay.Items.AddRange(mPlaceDaysDict[selPlace.ToString()].ToArray());
            }

            if (ComboTeam.Items.Count > 1)
                ComboTeam.SelectedIndex = 1;

            if (ComboDay.Items.Count > 1)
                ComboDay.SelectedIndex = 1;
        }

        private void BtnExportPlan_Click(object sender, EventArgs e)
        {

            // Export needs the unit tree visible with a unit selected; in search mode, or with no
            // unit (-1), the click does nothing. The dialog title shows the unit and the day as
            // dd-MM-yyyy, and cancelling the dialog ends the export.
            int idOrg = CBTreeUnits.Visible ? CBTreeUnits.SelectedUnitId : -1;
            if (idOrg < 0) return;
            string UnitName = CBTreeUnits.SelectedUnitName;
            DateTime planDay = DtDate.Value.Date;
            SaveFileExportPlan.Title = string.Format("Eksport planowanych tras dla {0} na dzień {1} ",
                CBTreeUnits.SelectedUnitName, planDay.ToString("dd-MM-yyyy"));
            if (SaveFileExportPlan.ShowDialog(this) != DialogResult.OK) return;
            string FileName = SaveFileExportPlan.FileName;
            
            ExportPlan(FileName, idOrg, UnitName, planDay);

        }

        /// <summary>
        /// A failed build (null XML) and a failed save both end in the same failure message; only a
        /// written file shows the success message.
        /// </summary>
        private void ExportPlan(string path, int idOrg, string unitName, DateTime day)
        {
            //funkcja tworzenia pliku
            XElement planXML = CreateXml(idOrg, unitName, day);
            if (planXML == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EksportFail"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);
                return;
            }

            //zapis do pliku;
            if (SaveXmlToFile(planXML, path))
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EksportSuccess"], LC.Localizer["Messages.Info"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Information);
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EksportFail"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);
            }
            
        }

        private XElement CreateXml(int idOrg, string unitName, DateTime day)
        {
            // Without an area cache no XML is built, and ExportPlan reports that as a failure.
            AreaCache areaCache = GetAreaCache();
            if (areaCache == null) return null;

            // The root element carries the unit name, the plan day and the creation time, both
            // formatted day first.
            XElement rootPlan = new XElement("Plan",
                new XAttribute("Owner", unitName),
                new XAttribute("Day", day.ToString("dd-MM-yyyy")),
                new XAttribute("CreateTime", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")));

            // Adds one Car element for each non-archived vehicle of the unit, holding its name and
            // index.
            List<MeasureObjectObj> carList = GetUOwnerCars(idOrg);
            foreach(MeasureObjectObj mo in carList)
            {
                XElement nCar = new XElement("Car",
                    new XAttribute("Name", mo.Name),
                    new XAttribute("IdCar", mo.Index));

                // Plan routes are loaded for this vehicle over the span from the day's midnight to
                // the next day's midnight.
                foreach(BasePlanRoute pr in PlanRouteList.LoadPlanRoutesFromDB(day, day.AddDays(1), mo.Index))
                {
                    XElement nPlanRoute = new XElement("PlanRoute", new XAttribute("Name", pr.Name));
                    foreach(BaseRoutePlanPoint p in GetPointsFromDB(pr))
                    {
                        // Each Point element holds the renumbered order from GetPointsFromDB, the
                        // contractor's foreign client id, the contractor name and the area name.
                        XElement nPoint = new XElement("Point",
                            new XAttribute("Order", p.PointOrder),
                            new XAttribute("HermesID", p.Contractor.IdClientForeignDB),
                            new XAttribute("Name", p.Contractor.NameP1),
                            new XAttribute("AreaName", p.Area.Name));
                        // Coordinates come from the first point of the cached area; an area with
                        // no points gives a Point element without Latitude and Longitude.
                        AreaObj area = areaCache.GetItem(p.Area.IdArea.Value);
                        if (area.Points.Count > 0)
                        {
                            XElement nLat = new XElement("Latitude", area.Points[0].Latitude);
                            XElement nLon = new XElement("Longitude", area.Points[0].Longitude);
                            nPoint.Add(nLat);
                            nPoint.Add(nLon);
                        }

                        nPlanRoute.Add(nPoint);
                    }
                    nCar.Add(nPlanRoute);
                }

                rootPlan.Add(nCar);
            }

            return rootPlan;
        }

        private bool SaveXmlToFile(XElement xml, string path)
        {
            // Wraps the element in a document with a UTF-8 declaration. Any exception while saving
            // is logged and reported as false rather than thrown.
            XDocument xDoc = new XDocument(new XDeclaration("1.0", "utf-8", ""), xml);
            try
            {
                xDoc.Save(path);
            }
            catch(Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }

            return true;
        }

        private List<MeasureObjectObj> GetUOwnerCars(int idOwner)
        {
            List<MeasureObjectObj> list = new List<MeasureObjectObj>();
            // Scans the whole measure object cache and keeps the items of the given owner that are
            // not archived, in cache order.
            MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            foreach(MeasureObjectObj mo in mCache.Items)
            {
                if(mo.IdOwner == idOwner && !mo.IsArchived)
                {
                    list.Add(mo);
                }
            }

            return list;
        }

        private AreaCache GetAreaCache()
        {
            // The default refresh is tried first, and an empty cache is reloaded once with Always.
            // A null from the first call returns null; the second call's result is returned as it
            // is.
            AreaCache rCache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Default) as AreaCache;
            if (rCache == null) return null;
            if(rCache.Items.Count == 0)
            {
                rCache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Always) as AreaCache;
            }

            return rCache;
        }
        //============================================================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal; the base form is disposed in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
