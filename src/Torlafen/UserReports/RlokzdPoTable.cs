/*
 * Shows one vehicle's events in a report table, with a header for the vehicle name and date range,
 * and turns selected rows into data for two map views. The code needs this order of calls:
 * InitContent builds the columns, map menu items and row index names; ReportData is set; then
 * SetContent with a RlokzdPoParamsObj fills the header and rows. mParams is shared by SetContent,
 * SetReportTitle and GetParameters, and the FormReportsMap request needs it already set.
 * GetParameters answers the two map symbols with a LonLat or a RslpoPoMapData. RowComparerRpaTable
 * is a separate IComparer for DataGridView rows tagged with RpaItemRow: it orders rows of the same
 * type by the sorted column and leaves other rows in grid order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Kernel;

using Torlafen.Maps;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Plugins;

using XPTable.Models;
using XPTable.Renderers;


namespace Torlafen.UserReports
{
    public partial class RlokzdPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Set by SetContent or Params, and read by SetReportTitle and by the FormReportsMap branch
        /// of GetParameters, which reads MOID and VehicleName from it directly, so it must be set
        /// before that request.
        /// </summary>
        private RlokzdPoParamsObj mParams;

        /// <summary>
        /// Both constructors run InitializeComponent first because RlokzdPoHead is null until it is
        /// created there, and Header would otherwise be assigned null.
        /// </summary>
        public RlokzdPoTable ()
        {
            InitializeComponent();
            
            Header = RlokzdPoHead;

            Localize();
        }
        
        /// <summary>
        /// Passes the parent report and ContentType.TableContent to the base constructor; the body
        /// repeats the parameterless constructor's steps.
        /// </summary>
        public RlokzdPoTable(Torlafen.Reports.FBaseDockReport parent) : base(parent, ContentType.TableContent)
        {
            InitializeComponent();
            
            Header = RlokzdPoHead;

            Localize();
        }
 
        RlokzdPoDataSet mReportData;        
        /// <summary>
        /// Source of the rows added by SetContent, which reads ResultTable from it, so it must be
        /// assigned before SetContent is called.
        /// </summary>
        public RlokzdPoDataSet ReportData
        {
            set
            {
                mReportData = value;
            }
            get
            {
                return mReportData;
            }
        }

        public RlokzdPoParamsObj Params
        {
            set
            {
                mParams = value;
            }
            get
            {
                return mParams;
            }
        }

        /// <summary>
        /// Each AddColumn binds a localized header and a pixel width to a field name, and the
        /// number column uses the "G" format. Returns true after clearing rows, so the table stays
        /// empty until SetContent.
        /// </summary>
        public override bool InitContent()
        {
           BrwsTable = TableView;
           
           TableView.ColumnModel.HeaderHeight = 32;

           Header = RlokzdPoHead;
           
           AddColumn(new TextColumn(Torlafen.LangTools.LC.Localizer["UserReports.ColEventName"], 120), "EventName");
           AddColumn(new NumberColumn(Torlafen.LangTools.LC.Localizer["UserReports.ColIdEvent"],80), "IdEvent", "G");
           AddColumn(new UTCColumn(Torlafen.LangTools.LC.Localizer["UserReports.ColEventStartTime"],80), "EventStartTime").Alignment = ColumnAlignment.Left;
           
           Column txtColumn = AddColumn(new TextColumn(Torlafen.LangTools.LC.Localizer["UserReports.ColEventStartPoz"],300), "EventStartPozHtml");
           txtColumn.Alignment = ColumnAlignment.Left;
           // The start position column uses GTextRenderer with the OnlyWord wrap mode instead of
           // the default renderer; the designer's row height of 50 leaves room for more than one
           // line of text.
           txtColumn.Renderer = new Kernel.GTextRenderer (true, Kernel.GTextWrapMode.OnlyWord);
                        
           AddColumn(new TextColumn(Torlafen.LangTools.LC.Localizer["UserReports.ColEventCoords"],90), "EventCoords").Alignment = ColumnAlignment.Left;
                      
           // The two map menu items are added only when the maps module is loaded; their names are
           // the symbols that GetParameters handles.
           if (AGS.IsMapsModuleLoaded)
           	AddItemMenu("FormReportsMap", true);
           
           if (AGS.IsMapsModuleLoaded)
            AddItemMenu("FormClientAreasMap", true);
           
           TableView.ContextMenuStrip = ContextPopMenu;

           // GetParameters reads row tags by position: 0 id, 1 longitude, 2 latitude, 3 start, 4
           // stop, 5 name. That matches this order, so inserting or reordering names here shifts
           // every one of those reads.
           TableView.IndexNames.Add("idEvent");
           TableView.IndexNames.Add("LongitudeStart");
           TableView.IndexNames.Add("LatitudeStart");
           TableView.IndexNames.Add("EventStartTime");
           TableView.IndexNames.Add("EventStopTime");
           TableView.IndexNames.Add("EventName");

           // The title is set before any parameters exist unless Params was assigned, so at this
           // point it is the localized label followed by a single space.
           ReportElements.SetTableStyle(BrwsTable);

           SetReportTitle();

           // ClearContent also resets the header. InitBrwsTableColumnsHints runs last, after every
           // column has been added.
           ClearContent();         
           InitBrwsTableColumnsHints();
           return true;
        }

        public override void Localize ()
        {
        	TorlafenLocalizer lng = LC.Localizer;
        }

        /// <summary>
        /// Row removal is wrapped in BeginUpdate/EndUpdate, so the table repaints once after all
        /// rows are cleared.
        /// </summary>
        public override void ClearContent()
        {
           RlokzdPoHead.ClearContent ();

           TableView.BeginUpdate();
           TableView.ClearRows();
           TableView.EndUpdate();
        }
        
        /// <summary>
        /// The direct cast throws InvalidCastException for any other parameter type; a null param
        /// fails when DateStart is read.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {     
          mParams = (RlokzdPoParamsObj)param;
          
          // ToLocalTime treats a DateTime whose Kind is Utc or Unspecified as UTC and leaves one
          // of Kind Local unchanged, so the stored dates are expected in UTC.
          RlokzdPoHead.DateFrom = mParams.DateStart.ToLocalTime();
          RlokzdPoHead.DateTo = mParams.DateStop.ToLocalTime();
          
          RlokzdPoHead.MainName = mParams.VehicleName;

          TableView.BeginUpdate();
          TableView.AddRows (mReportData.ResultTable);
          TableView.EndUpdate();

          // The title is rebuilt now that mParams holds the vehicle name.
          SetReportTitle();
        }
        
        /// <summary>
        /// Index-based requests get no report-specific handling here.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
        	return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// Handles the two map menu symbols from the selected rows. Every other symbol, and a
        /// FormClientAreasMap request whose selection is not usable, goes to the base
        /// implementation.
        /// </summary>
        public override object GetParameters(string symbol, XPTable.Models.Row[] rows)
        {
        	if (symbol == "FormClientAreasMap")
        	{
        		// The && checks run left to right, so the tag is indexed only after the selection
        		// is known to hold exactly one row with a non-null tag; an empty selection stops
        		// at rows.Length == 1.
        		if (rows.Length == 1 && rows[0].Tag != null && ((IList)rows[0].Tag)[1] != System.DBNull.Value && ((IList)rows[0].Tag)[2] != System.DBNull.Value)
        		{
        			Object rowData = rows[0].Tag;
        			
        			// The tag list is read by position, and positions 1 and 2 hold longitude and
        			// latitude in the order of the IndexNames added in InitContent. A row where
        			// either value is DBNull is not accepted, as in the FormReportsMap branch.
        			double longi = (double)((IList)rowData)[1];
        			double lati = (double)((IList)rowData)[2];
        			
        		    return new LonLat (longi, lati);
        		}
        		
                // When the selection is not exactly one tagged row with both coordinates, a warning is shown and
                // execution falls through to the base GetParameters call at the end.
                TorlafenMessageBox.Show(LC.Localizer["UserReports.SelectOneRow"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        	}

        	if (symbol == "FormReportsMap")
        	{
        		// Each tagged row with both coordinates becomes one OneLayoverParams. Rows with a
        		// null tag or a DBNull coordinate are skipped, so the list can be empty and is
        		// still returned in the map data.
        		List<OneLayoverParams> layoverList = new List<OneLayoverParams>();
        		
        		foreach (Row r in rows)
        			if (r.Tag != null)
        		{
        			OneLayoverParams params1 = new OneLayoverParams();
        			
        			IList items = (IList) r.Tag;

                    if (items[1] != System.DBNull.Value && items[2] != System.DBNull.Value)
                    {
                        // These casts unbox, so the tag values must be exactly Int32, Double,
                        // DateTime and string; a boxed value of another numeric type throws
                        // InvalidCastException.
                        params1.Id = (Int32)items[0];
                        params1.LonLat.Longitude = (Double)items[1];
                        params1.LonLat.Latitude = (Double)items[2];
                        params1.Start = (DateTime)items[3];
                        params1.Stop = (DateTime)items[4];
                        params1.Info = (string)items[5];
        			
                        layoverList.Add(params1);
                    }
        		}
        	
        		RslpoPoMapData data = new RslpoPoMapData ();
        		
        		data.MOID = mParams.MOID;
        		data.VehicleName = mParams.VehicleName;
        		
	   			// The vehicle's reference name comes from the measure-objects cache. If that cache
	   			// is missing or is another type, the as cast gives null and the whole request
	   			// returns null instead of partial map data.
	   			MeasureObjectsCache mocache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
	   			if (mocache == null) return null;
	   			
	   			MeasureObjectObj mo = mocache.GetItem (data.MOID);
	   			
	   			data.VehicleRefNr = mo.RefName;
	   			data.LayoverData = layoverList;
 	   
 	   			return data;
        	}
        	
        	return base.GetParameters(symbol, rows);
        }
        
		/// <summary>
		/// Example: with the label "Report" and vehicle "ABC" the title is "Report ABC"; with no
		/// parameters it is "Report " with a trailing space.
		/// </summary>
		private void SetReportTitle()
		{
			ReportTitle = string.Format("{0} {1}", LC.Localizer["UserReports.RLOKZD_PO_Label"], mParams != null ? mParams.VehicleName : "");
		}

        /// <summary>
        /// Ctrl+A selects all rows through BrwsTable, which InitContent points at TableView; other
        /// keys are left to the table.
        /// </summary>
        private void TableView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == System.Windows.Forms.Keys.A)
            {
                BrwsTable.SelectAllRows();
            }
        }
        
    }
    /// <summary>
    /// Orders DataGridView rows for one column and one direction. Its fields are static, so each
    /// new comparer replaces the column and direction used by every existing instance.
    /// </summary>
    public class RowComparerRpaTable : System.Collections.IComparer
    {
        static int sortOrderModifier = 1;
        static int mColumnIndex = 0;
        static DataGridViewColumn mCol = null;

        public RowComparerRpaTable(SortOrder sortOrder, DataGridViewColumn col)
        {
            mColumnIndex = col.Index;
            mCol = col;

            // SortOrder.None matches neither branch and leaves the modifier at its last value,
            // which is 1 until a descending sort has been set up.
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        public int Compare(Object x, Object y)
        {
            // Direct casts: any argument that is not a DataGridViewRow throws
            // InvalidCastException.
            DataGridViewRow DataGridRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridRow2 = (DataGridViewRow)y;

            // Stays 0 for pairs that a column case does not handle, for example two RowTypeDay
            // rows under ColOrgUnit, which then count as equal.
            int CompareResult = 0;

            // Rows with a null or non-RpaItemRow tag, summary, header and summary-hash rows, rows
            // of different types and day rows of different vehicles are not ranked against each
            // other: they keep their places in the grid.
            int byPlace = DataGridRow1.Index.CompareTo(DataGridRow2.Index);
            // These early returns skip sortOrderModifier, so such pairs are ordered by ascending
            // grid index in both directions.
            if (DataGridRow1.Tag == null) return byPlace;
            if (DataGridRow2.Tag == null) return byPlace;

            RpaItemRow rpaItem1 = DataGridRow1.Tag as RpaItemRow;
            RpaItemRow rpaItem2 = DataGridRow2.Tag as RpaItemRow;

            if (rpaItem1 == null) return byPlace;
            if (rpaItem2 == null) return byPlace;

            // dane podsumowania nie sortuj
            if (rpaItem1.RowType == ERowType.Summary) return byPlace;
            if (rpaItem2.RowType == ERowType.Summary) return byPlace;

            if (rpaItem1.RowType == ERowType.Header) return byPlace;
            if (rpaItem2.RowType == ERowType.Header) return byPlace;

            //hash
            if (rpaItem1.RowType == ERowType.SummaryHash) return byPlace;
            if (rpaItem2.RowType == ERowType.SummaryHash) return byPlace;

            // Only rows of the same type are ordered against each other. Two VehicleAvg or day
            // rows must also have the same IdMo, otherwise they keep their places.
            if (rpaItem1.RowType != rpaItem2.RowType) return byPlace;

            if (rpaItem1.RowType == ERowType.VehicleAvg || rpaItem1.RowType == ERowType.RowTypeDay)
            {
                if (rpaItem1.IdMo != rpaItem2.IdMo) return byPlace;
            }

            // The case is chosen by the column's Name. mColumnIndex is used only to read cell
            // values for text rows and in the default case.
            string strCol = mCol.Name;
            switch (strCol)
            {
                case "ColOrgUnit":

                    // Text rows compare their cell text with String.CompareTo, which is
                    // culture-sensitive. VehicleAvg rows compare FirstRun, and a missing date
                    // becomes DateTime.MinValue, so it sorts first in ascending order. Other row
                    // types leave the result at 0.
                    if (rpaItem1.RowType == ERowType.Text
                        && rpaItem2.RowType == ERowType.Text)
                    {
                        String strValue = DataGridRow1.Cells[mColumnIndex].Value.ToString();
                        String strValueAnotherRow = DataGridRow2.Cells[mColumnIndex].Value.ToString();

                        CompareResult = strValue.CompareTo(strValueAnotherRow);
                    }

                    if (rpaItem1.RowType == ERowType.VehicleAvg
                        && rpaItem2.RowType == ERowType.VehicleAvg)
                    {
                        DateTime date1 = rpaItem1.FirstRun == null ? DateTime.MinValue : rpaItem1.FirstRun.Value;
                        DateTime date2 = rpaItem2.FirstRun == null ? DateTime.MinValue : rpaItem2.FirstRun.Value;

                        CompareResult = date1.CompareTo(date2);
                    }

                    break;

                // Same rules as ColOrgUnit: cell text for Text rows and FirstRun for VehicleAvg
                // rows.
                case "ColCar":

                    if (rpaItem1.RowType == ERowType.Text
                        && rpaItem2.RowType == ERowType.Text)
                    {
                        String strValue = DataGridRow1.Cells[mColumnIndex].Value.ToString();
                        String strValueAnotherRow = DataGridRow2.Cells[mColumnIndex].Value.ToString();

                        CompareResult = strValue.CompareTo(strValueAnotherRow);
                    }

                    if (rpaItem1.RowType == ERowType.VehicleAvg
                        && rpaItem2.RowType == ERowType.VehicleAvg)
                    {
                        DateTime date1 = rpaItem1.FirstRun == null ? DateTime.MinValue : rpaItem1.FirstRun.Value;
                        DateTime date2 = rpaItem2.FirstRun == null ? DateTime.MinValue : rpaItem2.FirstRun.Value;

                        CompareResult = date1.CompareTo(date2);
                    }
                    break;

                // Like the two columns above, except that VehicleAvg rows compare LastStop instead
                // of FirstRun.
                case "ColFuelMeasureType":

                    if (rpaItem1.RowType == ERowType.Text
                    && rpaItem2.RowType == ERowType.Text)
                    {
                        String strValue = DataGridRow1.Cells[mColumnIndex].Value.ToString();
                        String strValueAnotherRow = DataGridRow2.Cells[mColumnIndex].Value.ToString();

                        CompareResult = strValue.CompareTo(strValueAnotherRow);
                    }

                    if (rpaItem1.RowType == ERowType.VehicleAvg
                        && rpaItem2.RowType == ERowType.VehicleAvg)
                    {
                        DateTime date1 = rpaItem1.LastStop == null ? DateTime.MinValue : rpaItem1.LastStop.Value;
                        DateTime date2 = rpaItem2.LastStop == null ? DateTime.MinValue : rpaItem2.LastStop.Value;

                        CompareResult = date1.CompareTo(date2);
                    }
                    break;

                // A missing odometer value becomes Double.MinValue, so it sorts before every real
                // reading in ascending order and after them in descending order, whatever the row
                // type.
                case "ColOdometerStart":
                    Double num1_1 = rpaItem1.OdometerStart == null ? Double.MinValue : rpaItem1.OdometerStart.Value;
                    Double num1_2 = rpaItem2.OdometerStart == null ? Double.MinValue : rpaItem2.OdometerStart.Value;
                    CompareResult = num1_1.CompareTo(num1_2);
                    break;
                case "ColOdometerStop":
                    Double num2_1 = rpaItem1.OdometerStop == null ? Double.MinValue : rpaItem1.OdometerStop.Value;
                    Double num2_2 = rpaItem2.OdometerStop == null ? Double.MinValue : rpaItem2.OdometerStop.Value;
                    CompareResult = num2_1.CompareTo(num2_2);
                    break;

                // Text rows compare WorkTimeSum; every other row type, already known to match,
                // compares WorkTime. A null becomes Int32.MinValue, e.g. null against 30 gives -1
                // before the direction is applied.
                case "ColWorkTime":

                    if (rpaItem1.RowType == ERowType.Text
                        && rpaItem2.RowType == ERowType.Text)
                    {
                        Int32 num3 = rpaItem1.WorkTimeSum == null ? Int32.MinValue : rpaItem1.WorkTimeSum.Value;
                        Int32 num4 = rpaItem2.WorkTimeSum == null ? Int32.MinValue : rpaItem2.WorkTimeSum.Value;
                        CompareResult = num3.CompareTo(num4);
                    }
                    else
                    {
                        Int32 num3 = rpaItem1.WorkTime == null ? Int32.MinValue : rpaItem1.WorkTime.Value;
                        Int32 num4 = rpaItem2.WorkTime == null ? Int32.MinValue : rpaItem2.WorkTime.Value;
                        CompareResult = num3.CompareTo(num4);
                    }
                    break;
                case "ColWorkTimeEngine":
                    Int32 num5_1 = rpaItem1.WorkTimeEngine == null ? Int32.MinValue : rpaItem1.WorkTimeEngine.Value;
                    Int32 num5_2 = rpaItem2.WorkTimeEngine == null ? Int32.MinValue : rpaItem2.WorkTimeEngine.Value;
                    CompareResult = num5_1.CompareTo(num5_2);
                    break;
                
                // Same split as ColWorkTime: Text rows compare StopTimeSum and other types compare
                // StopTime, with null as Int32.MinValue.
                case "ColStopTime":

                    if (rpaItem1.RowType == ERowType.Text
                        && rpaItem2.RowType == ERowType.Text)
                    {
                        Int32 num6 = rpaItem1.StopTimeSum == null ? Int32.MinValue : rpaItem1.StopTimeSum.Value;
                        Int32 num7 = rpaItem2.StopTimeSum == null ? Int32.MinValue : rpaItem2.StopTimeSum.Value;
                        CompareResult = num6.CompareTo(num7);
                    }
                    else
                    {
                        Int32 num6 = rpaItem1.StopTime == null ? Int32.MinValue : rpaItem1.StopTime.Value;
                        Int32 num7 = rpaItem2.StopTime == null ? Int32.MinValue : rpaItem2.StopTime.Value;
                        CompareResult = num6.CompareTo(num7);
                    }
                    break;
                
                // Each fuel column compares a nullable double, with null treated as
                // Double.MinValue.
                case "ColFuelUsageNorm":
                    Double num8_1 = rpaItem1.FuelUsageNorm == null ? Double.MinValue : rpaItem1.FuelUsageNorm.Value;
                    Double num8_2 = rpaItem2.FuelUsageNorm == null ? Double.MinValue : rpaItem2.FuelUsageNorm.Value;
                    CompareResult = num8_1.CompareTo(num8_2);
                    break;
                case "ColFuelUsageByNorm":
                    Double num9_1 = rpaItem1.FuelUsageByNorm == null ? Double.MinValue : rpaItem1.FuelUsageByNorm.Value;
                    Double num9_2 = rpaItem2.FuelUsageByNorm == null ? Double.MinValue : rpaItem2.FuelUsageByNorm.Value;
                    CompareResult = num9_1.CompareTo(num9_2);
                    break;
                case "ColFuelUsage":
                    Double num10 = rpaItem1.FuelUsage == null ? Double.MinValue : rpaItem1.FuelUsage.Value;
                    Double num11 = rpaItem2.FuelUsage == null ? Double.MinValue : rpaItem2.FuelUsage.Value;
                    CompareResult = num10.CompareTo(num11);
                    break;
                case "ColFuelUsageAvg":
                    Double num12 = rpaItem1.FuelUsageAvg == null ? Double.MinValue : rpaItem1.FuelUsageAvg.Value;
                    Double num13 = rpaItem2.FuelUsageAvg == null ? Double.MinValue : rpaItem2.FuelUsageAvg.Value;
                    CompareResult = num12.CompareTo(num13);
                    break;


                // Any other column unboxes each cell value as Double. A value boxed as another
                // type, such as Int32 or string, throws InvalidCastException; it is caught, the
                // result stays 0, and the two rows count as equal.
                default:
                    try
                    {
                        Double num14 = DataGridRow1.Cells[mColumnIndex].Value == null ? Double.MinValue : (Double)DataGridRow1.Cells[mColumnIndex].Value;
                        Double num15 = DataGridRow2.Cells[mColumnIndex].Value == null ? Double.MinValue : (Double)DataGridRow2.Cells[mColumnIndex].Value;
                        CompareResult = num14.CompareTo(num15);
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }

            // The direction is applied to every value comparison.
            return CompareResult * sortOrderModifier;
        }
    }
}
