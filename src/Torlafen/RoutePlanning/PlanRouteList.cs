/*
 * A list control that loads route plans from the RoutePlanners and RoutePlannersSchedule tables
 * and shows one two-column row per plan: an export-state icon and a wrapped markup label.
 * RefreshList runs the query through LoadPlanRoutesFromDB, then hands the result to
 * FillXPTableRoutes. FillXPTableRoutes rebuilds the rows and stores each BasePlanRoute in its
 * row's Tag. Every Selected* property reads that Tag back from a single selected row. RefreshItem
 * redraws one existing row from its Tag after the object has changed. Column widths are
 * recalculated after each fill and on every resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using FentaTo.Log;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Sorting;
using Torlafen.ResData.Properties;

namespace Torlafen.RoutePlanning
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Przestarzały widok trasówek.
	/// Wykorzystuje komponent XPTable
	/// </summary>
	public class PlanRouteList : XPTable.Models.Table, ILocalizable
	{
		#region Deklaracje

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Receives the same Row objects that are added to TableModel, and is cleared together with
        /// it in FillXPTableRoutes and ClearList.
        /// </summary>
        private List<Row> mBuffor = new List<Row>(50);
        private TableModel TableModelObj;
        private ColumnModel ColumnModelObj;
        private XPTable.Models.ImageColumn imageColumn1;
        private XPTable.Models.TextColumn textColumn1;
        private ImageList ImageListRoutes;
		#endregion

		public PlanRouteList()
		{
			// InitializeComponent adds one placeholder row to TableModelObj; the TableModel.Clear
			// call below removes it so the list starts empty.
			this.InitializeComponent();

			textColumn1.Renderer = new GTextRenderer(GTextWrapMode.TextWrapNormal);
            this.EnableWordWrap = true;

            // The order matters: GetImage picks an icon by ExportState minus one, so state 1 maps
            // to the first image, 2 to the yellow one and 3 to the blue one.
            ImageListRoutes.Images.Add(Torlafen.ResData.Properties.Resources.MapRoute16);
            ImageListRoutes.Images.Add(Torlafen.ResData.Properties.Resources.MapRouteYellow16);
            ImageListRoutes.Images.Add(Torlafen.ResData.Properties.Resources.MapRouteBlue16);

			this.TableModel.Clear();

            Localize();
		}

		public void Localize()
		{
            // Skipped when no localizer exists, leaving NoItemsText at its existing value.
            if (LC.Localizer != null)
            {
                this.NoItemsText = LC.Localizer["Common.NoItemsText"];
            }
        }
		#region UI Props

		/// <summary>
		/// Daje aktualnie zaznaczoną, pojedyńczą listę.
		/// Wartość -1 oznacza nieprawidłową wartość
		/// </summary>
		[Description(""),Browsable(false)]
		public int SelectedRow
		{
			get
			{
                // In design mode there is no selection to read, so -1 is returned.
                if (DesignMode)
                    return -1;

				// Both no selection and a multi-row selection give -1; only a single selected row
				// yields its index in TableModel.
				if(this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
					return -1;

				XPTable.Models.Row r = this.SelectedItems[0];
				if(r == null)
					return -1;

                int iIx = r.Index;

				return iIx;
			}
		}

        public BasePlanRoute SelectedBasePlanRoute
        {
            get
            {
                if (DesignMode)
                    return null;

                if (this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
                    return null;

                XPTable.Models.Row r = this.SelectedItems[0];
                if (r == null)
                    return null;

                // Rows get their data only through Tag, set in FillXPTableRoutes, so a row without
                // a BasePlanRoute gives null.
                BasePlanRoute br = r.Tag as BasePlanRoute;
                if (br == null)
                    return null;

                return br;
            }
        }

		/// <summary>
		/// Daje aktualnie zaznaczony trasówkę
		/// Wartoćć -1 oznacza niepoprawnąn wrtość, wiele lub opcję "wszystkie"
		/// </summary>
		[Description(""),Browsable(false)]
		public int SelectedRoute
		{
			get
			{
                if (this.DesignMode)
                    return -1;

				if(this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
					return -1;

				XPTable.Models.Row r = this.SelectedItems[0];
				if(r == null)
					return -1;

                BasePlanRoute br = r.Tag as BasePlanRoute;
                if (br == null)
                    return -1;

                // A null planner id falls through to -1, the same value used for no or multiple
                // selection.
                if (!br.IdRoutePlanner.IsNull)
                    return br.IdRoutePlanner.Value;

				return -1;
			}
            set
            {
                if (this.DesignMode)
                    return;

                // Selects column 1 of every row whose planner id equals the given value; when no
                // row matches, nothing is selected.
                if (TableModel.Rows.Count > 0)
                {
                    foreach (XPTable.Models.Row r in TableModel.Rows)
                    {
                        BasePlanRoute br = r.Tag as BasePlanRoute;
                        if (br != null)
                        {
                            if (br.IdRoutePlanner.Value == value)
                            {
                                TableModel.Selections.SelectCell(r.Index, 1);
                            }
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Daje aktualnie zaznaczony trasówkę jako nazwę
		/// </summary>
		[Description(""),Browsable(false)]
		public string SelectedRouteName
		{
			get
			{
                if (this.DesignMode)
                    return "";

				if(this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
					return "";

				XPTable.Models.Row r = this.SelectedItems[0];
				if(r == null)
					return "";

                BasePlanRoute br = r.Tag as BasePlanRoute;
                if (br != null)
                    return br.Name;

                return "";
			}
		}
		/// <summary>
		/// daje datę początku zaznaczonej trasiówki. W przypadku nie spełnienia zadnego
		/// kryterium daje null
		/// </summary>
		[Description("Data początku zaznaczonej trasówki"),Browsable(false)]
		public SqlDateTime SelectedRouteDateStart
		{
			get
			{
                if (this.DesignMode)
                    return SqlDateTime.Null;

				if(this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
                    return SqlDateTime.Null;

				XPTable.Models.Row r = this.SelectedItems[0];
				if(r == null)
                    return SqlDateTime.Null;

                BasePlanRoute br = r.Tag as BasePlanRoute; 
                if (br != null)
                    return br.StartTime;

                return SqlDateTime.Null;
			}
		}

		#endregion

		#region Metody publiczne

		/// <summary>
		/// Tylko odświeza listę - nie na wejsciu nie dostaje żadnych informacji (typu daty)
		/// </summary>
		public void RefreshList()
		{
			// Both dates are earlier than the 1910 cutoff in LoadPlanRoutesFromDB and idMO is -1,
			// so no filter is applied and every scheduled plan is loaded.
			RefreshList(new DateTime(1900,1,1),new DateTime(1900,1,1),-1);
		}

		public void RefreshList(DateTime start)
		{
			RefreshList(start,new DateTime(1900,1,1),-1);
		}

        /// <summary>
        /// Builds the query step by step, adding each filter only when its argument is set. It
        /// returns the list of plans, which is empty when no row matches, or null after a
        /// SqlException has been logged and shown to the user.
        /// </summary>
        public List<BasePlanRoute> LoadPlanRoutesFromDB(DateTime start, DateTime stop, int idMO)
        {
            List<BasePlanRoute> lRoutes = new List<BasePlanRoute>();

            // Any date not later than this cutoff counts as "no limit". For example, the
            // 1900-01-01 value passed by RefreshList() leaves out both date filters.
            DateTime dtEmptyDate = new DateTime(1910, 1, 1);
            SqlStmt sql = null;
            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();

                sql.Append(" SELECT rp.idRoutePlanner, rp.name, rel.startTime, rel.stopTime, rel.idMO,  rel.orderPts, rel.defaultBreakTime, rel.idRoutePlannersSchedule, rp.exportState ");
                sql.Append(" FROM RoutePlanners rp, RoutePlannersSchedule rel where rp.idRoutePlanner = rel.idRoutePlanner ");

                //jeżeli parametr ograniczenia wybierania tras po idMO - jest przydatny - używaj go
                if (idMO >= 0)
                {
                    // Used only for idMO of 0 or more; -1 means plans for every vehicle.
                    sql.Append(" AND rel.idMO = @idMO ");
                    sql.AddParameter("@idMO", SqlDbType.Int, (SqlInt32)idMO);
                }

                //wszystkie tabasy - ktore maja date poczatku wieksza - wieksza raczje oznacza > (time) - wiec od poczatku
                if (start > dtEmptyDate)
                {
                    // Both bounds test startTime, so the result is the half-open range [start,
                    // stop) of schedule start times.
                    sql.Append(" AND  rel.startTime >= @start ");
                    sql.AddParameter("@start", SqlDbType.DateTime, (SqlDateTime)start);
                }

                if (stop > dtEmptyDate)
                {
                    sql.Append(" AND rel.startTime < @stop ");
                    sql.AddParameter("@stop", SqlDbType.DateTime, (SqlDateTime)stop);
                }

                sql.PrepareQuery();
                sql.Execute();

                while (sql.Read())
                {
                    BasePlanRoute br = new BasePlanRoute();

                    br.IdRoutePlanner = (SqlInt32)sql.GetInt32(0);
                    // A null name is replaced by a localized placeholder; other names are trimmed
                    // of surrounding whitespace.
                    if (sql.IsNull(1))
                        br.Name = LC.Localizer["RoutePlan.NoName"];
                    else
                        br.Name = sql.GetString(1).Trim();
                    br.StartTime = (SqlDateTime)sql.GetDateTime(2);
                    br.StopTime = (SqlDateTime)sql.GetDateTime(3);
                    br.IdMO = (SqlInt32)sql.GetInt32(4);

                    br.OrderPoints = sql.GetBoolean(5);
                    br.DefaultBreakTime = (SqlInt32)sql.GetInt32(6, 0);
                    br.IdRoutePlannersSchedule = (SqlInt32)sql.GetInt32(7);
                    br.ExportState = sql.GetSqlByte(8);

                    lRoutes.Add(br);
                }
                // The result list is filled and returned whether the reader yields rows or not.
                sql.Close();
            }
            catch (SqlException se)
            {
                if (sql != null)
                    sql.Close();

                Logs.Log(Logs.LogLevel.Error, se);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + se.Message,
                    LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                // A null return makes FillXPTableRoutes clear the table and stop, so a failed read
                // leaves an empty list.
                return null;
            }
            finally
            {
                if (sql != null)
                    sql.Close();
            }

            return lRoutes;
        }

        /// <summary>
        /// Wypełnia dane w tabeli trasówka
        /// </summary>
        private void FillXPTableRoutes(List<BasePlanRoute> rList)
        {
            // One word-wrapping style object is shared by the text cell of every row built in this
            // pass.
            XPTable.Models.CellStyle ms = new XPTable.Models.CellStyle();
            ms.WordWrap = true;

            TableModel.Clear();
            mBuffor.Clear();

            // The table has already been cleared here, so a null list leaves it empty.
            if (rList == null)
                return;

            BeginUpdate();

            foreach (BasePlanRoute basePlan in rList)
            {
                string sMO = "";

                MeasureObjectsCache MOCache =
                    AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

                // An id of 0 or below shows the localized "no car" text. A positive id missing
                // from the cache leaves the vehicle text empty.
                if (basePlan.IdMO.Value > 0)
                {
                    MeasureObjectObj MOO = MOCache.GetItem(basePlan.IdMO.Value);
                    if (MOO != null)
                    {
                        sMO = string.Format("{0}; {1}", MOO.Name, MOO.RefName);
                    }
                }
                else
                {
                    sMO = LC.Localizer["RoutePlan.NoCar"];
                }

                XPTable.Models.Row r = new XPTable.Models.Row();
                // The image cell takes its icon from ExportState minus one. The text cell shows
                // the vehicle in bold, then a gray line built as id padded to five digits, start
                // date, colon, name; for example, id 42 gives "#00042". StartTime is passed
                // through ToLocalTime before formatting, which treats its unspecified kind as UTC.
                r.Cells.AddRange(new XPTable.Models.Cell[] {
                    new XPTable.Models.Cell("", GetImage(basePlan.ExportState.Value -1)),
                    new XPTable.Models.Cell(
                            string.Format(
                                "<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>",
                                GMarkupLabel.Normalize(basePlan.Name),
                                string.Format("{0}; {1}",
                                    string.Format("#{0:00000}", basePlan.IdRoutePlanner.Value),
                                    basePlan.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd")),
                                GMarkupLabel.Normalize(sMO)), ms)
                });
                // Every Selected* property and RefreshItem read the plan back from this Tag.
                r.Tag = basePlan;
                r.Editable = false;

                TableModel.Rows.Add(r);
                mBuffor.Add(r);
            }
            EndUpdate();

            // Run after EndUpdate because the scrollbar check depends on the final row count.
            RecalcColumnSize();
        }

		/// <summary>
		/// Odświeżanie listy tabasów. Funkcja wykona zapytanie do bazy danych i prawidłowo załaduje
		/// dane - wiele przydatnych funcki w innych miejscach opiera się na tej właśnie
		/// </summary>
		public void RefreshList(DateTime start, DateTime stop, int idMO)
		{
            // A failed load passes null, which FillXPTableRoutes turns into an empty list.
            List<BasePlanRoute> lmBasePlanRoutes = 
                LoadPlanRoutesFromDB(start, stop, idMO);
            FillXPTableRoutes(lmBasePlanRoutes);
		}

        /// <summary>
        /// Rebuilds the icon and label of one existing row from the BasePlanRoute in its Tag, using
        /// the same rules and markup as FillXPTableRoutes; the two must change together. Rows
        /// without such a Tag are ignored.
        /// </summary>
        public void RefreshItem(XPTable.Models.Row row)
        {
            if (row == null)
                return;

            BasePlanRoute basePlan = row.Tag as BasePlanRoute;
            if (basePlan == null)
                return;

            string sMO = "";

            MeasureObjectsCache MOCache =
                AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;

            if (basePlan.IdMO.Value > 0)
            {
                MeasureObjectObj MOO = MOCache.GetItem(basePlan.IdMO.Value);
                if (MOO != null)
                {
                    sMO = string.Format("{0}; {1}", MOO.Name, MOO.RefName);
                }
            }
            else
            {
                sMO = LC.Localizer["RoutePlan.NoCar"];
            }

            // Cell 0 is the image column and cell 1 the text column, matching the order set in
            // FillXPTableRoutes.
            row.Cells[0].Image = GetImage(basePlan.ExportState.Value - 1);
            row.Cells[1].Text = string.Format(
                                "<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>",
                                GMarkupLabel.Normalize(basePlan.Name),
                                string.Format("{0}; {1}",
                                    string.Format("#{0:00000}", basePlan.IdRoutePlanner.Value),
                                    basePlan.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd")),
                                GMarkupLabel.Normalize(sMO));
        }

        /// <summary>
        /// Returns the icon at index p, or the first icon for any out-of-range index. For example,
        /// an ExportState of 0 gives -1 and falls back to the first image.
        /// </summary>
        private Image GetImage(int p)
        {
            if (p < ImageListRoutes.Images.Count && p >= 0)
                return ImageListRoutes.Images[p];
            else
                return ImageListRoutes.Images[0];
        }

        public void ClearList()
        {
            // BeginUpdate/EndUpdate wrap the clear so the control redraws once.
            BeginUpdate();
            TableModel.Clear();
            mBuffor.Clear();
            EndUpdate();
        }

		#endregion

        #region metody prywatne
        /// <summary>
        /// Gives the text column the client width minus the image column and a 4-pixel margin, with
        /// at least 170. For example, a width of 244 with a 20-pixel image column gives 220, and a
        /// width of 150 still gives 170.
        /// </summary>
        private void RecalcColumnSize()
        {
            //teraz ustawiam szerokosc tabeli
            if (textColumn1 != null)
            {
                //ustawiam minimalny obszar dla nazwy tak - by nie obrywac
                textColumn1.Width = Math.Max(ClientSize.Width - imageColumn1.Width - 4, 170);

                // Integer division gives how many full rows fit; for example, a height of 369 with
                // 32-pixel rows fits 11. When more rows exist, a vertical scrollbar takes room, so
                // its width is subtracted.
                if (ClientSize.Height / TableModelObj.RowHeight < TableModelObj.Rows.Count)
                {
                    textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
                }
            }
        }
        #endregion

        #region obsluga zdarzen

        /// <summary>
        /// Attached to Resize in InitializeComponent, so the column width follows the control size.
        /// </summary>
        private void TableObjects_Resize(object sender, EventArgs e)
        {
            RecalcColumnSize();
        }
        #endregion

        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The container owns ImageListRoutes, which was created with it, so disposing the
				// container disposes the image list as well.
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.imageColumn1 = new XPTable.Models.ImageColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.TableModelObj = new XPTable.Models.TableModel();            
            this.ImageListRoutes = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();            
            this.SuspendLayout();
            //
            // ColumnModelObj
            //
            this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
            this.imageColumn1,
                this.textColumn1});
            //
            // imageColumn1
            //
            this.imageColumn1.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.imageColumn1.DrawText = false;
            this.imageColumn1.Width = 20;
            //
            // textColumn1
            //
            this.textColumn1.Width = 175;
            //
            // TableModelObj
            //
            this.TableModelObj.RowHeight = 32;
            row1.ChildIndex = 0;
            row1.Sortable = true;
            this.TableModelObj.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // ImageListRoutes
            // 
            this.ImageListRoutes.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageListRoutes.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageListRoutes.TransparentColor = System.Drawing.Color.Transparent;
            //
            // PlanRouteList
            //
            this.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ColumnModel = this.ColumnModelObj;
            this.EnableWordWrap = true;
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Size = new System.Drawing.Size(244, 369);
            this.TableModel = this.TableModelObj;
            this.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.Resize += new System.EventHandler(TableObjects_Resize);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion
	}
}
