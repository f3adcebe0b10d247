namespace Torlafen.Organizer
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Data;
  using System.Text;
  using System.Windows.Forms;
  
  using Torlafen.LangTools;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using Torlafen.DBTools;
  
  /// <summary>
  /// Class for work day calendar list
  /// </summary>
  public class WorkDayList : XPTable.Models.Table, ILocalizable {
    /// <summary>
    /// Index 0 holds the free-day image and index 1 the work-day image; FillTable picks the image
    /// by these indexes.
    /// </summary>
    private System.Windows.Forms.ImageList DaysImages;
    private System.ComponentModel.IContainer components;
    
    //Slownik wszystkich dni w ci¹gu roku z poprzedniego i bie¿¹cego roku.
    private Dictionary<DateTime, DayCalendarItem> mDayDict = new Dictionary<DateTime, DayCalendarItem>();
    /// <summary>
    /// Holidays of the previous year; SetContent merges them into mDayDict.
    /// </summary>
    private Dictionary<DateTime, DayCalendarItem> mPrevYear = new Dictionary<DateTime, DayCalendarItem>();
    
    public WorkDayList() {
      InitializeComponent();
      
      ColumnModel = new XPTable.Models.ColumnModel();
      TableModel  = new XPTable.Models.TableModel();
      // Rows are 20 pixels high to fit the 16x16 day images.
      TableModel.RowHeight = 20;
		
      Localize();
      AddColumns();
    }
    
    public WorkDayList(IContainer container) {
      // for WinForms Designer support
      container.Add(this);
      InitializeComponent();
      
      ColumnModel = new XPTable.Models.ColumnModel();
      TableModel  = new XPTable.Models.TableModel();
      TableModel.RowHeight = 20;
		
      Localize();
      AddColumns();
    }
    
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    //************************************************************************
    #region Initialize components
    
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.DaysImages = new System.Windows.Forms.ImageList(this.components);
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // DaysImages
      // 
      this.DaysImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.DaysImages.ImageSize = new System.Drawing.Size(16, 16);
      this.DaysImages.TransparentColor = System.Drawing.Color.Transparent;
      
      this.FullRowSelect = true;

      this.GridLines = XPTable.Models.GridLines.Both;
      this.NoItemsText = "";
      
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    } //InitializeComponent
    
    #endregion


    public void Localize() {
      if (LC.Localizer == null) {
        return;
      }
    } //Localize

    //************************************************************************
    #region Property
    
    public DayCalendarItem SelectedDay {
      get {
        if (this.DesignMode) { return null; }
        
        // Null unless exactly one row is selected.
        if (this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1) {
          return null;
        }
        
        XPTable.Models.Row row = this.SelectedItems[0];
        if (row == null) {
          return null;
        }
        
        return (DayCalendarItem)row.Tag;
      }
    } //SelectedDay

    /// <summary> Returns a list of selected rows from the Work Day Calendar table. </summary>
    /// <returns> List of selected rows from the Work Day Calendar table. </returns>
    public List<DayCalendarItem> SelectedDays
    {
        get
        {
            if (this.DesignMode) //Dla trybu projektowana w czasie programowania.
                return null;

            // Returns null, not an empty list, when nothing is selected.
            if (this.SelectedItems.Length == 0) //Jeœli brak wybranych komórek
                return null; //to zwróæ null

            List<DayCalendarItem> SelectedList = new List<DayCalendarItem>();

            foreach (XPTable.Models.Row row in this.SelectedItems)
            {
                DayCalendarItem DItm = (DayCalendarItem)row.Tag;
                // Days with a negative IdDayCalendar are skipped, so only days that have a
                // database id are returned.
                if (DItm != null)
                    if (DItm.IdDayCalendar >= 0)
                        SelectedList.Add(DItm);
            }

            return SelectedList;
        }
    }//SelectedDays

    #endregion

    //************************************************************************
    #region Table state

    private void AddColumns() {
      // Images are added before the localizer check, so the index-to-image mapping holds even when
      // no columns are created.
      DaysImages.Images.Add(Properties.Resources.Freeday);      //0 -> Index dla ImageColumn = 0 -> !WorkDay
      DaysImages.Images.Add(Properties.Resources.Workday16);    //1 -> Index dla ImageColumn = 1 -> WorkDay
      
      if (LC.Localizer == null) {
        return;
      }
      
      // ImageColumn
      XPTable.Models.Column column;

      column = new XPTable.Models.ImageColumn();
      column.Alignment = XPTable.Models.ColumnAlignment.Center;
      ((XPTable.Models.ImageColumn)column).DrawText = false;
      column.Width = 20;
      ColumnModel.Columns.Add(column);
      
      column = new XPTable.Models.UTCColumn(LC.Localizer["Organizer.ColWDCDate"],   80);
      column.Format = "yyyy-MM-dd";
      ColumnModel.Columns.Add(column);
      
      column = new XPTable.Models.TextColumn(LC.Localizer["Organizer.ColWDCName"],   220);
      ColumnModel.Columns.Add(column);

      column = new XPTable.Models.TextColumn(LC.Localizer["Organizer.ColWDCIsWorking"], 80);
      ColumnModel.Columns.Add(column);
    } //AddColumns
    
    /// <summary> Wype³nia s³ownik mDayDict wszystkimi dniami roku bie¿¹cego i poprzedniego. </summary>
    /// <param name="lst">Lista encji DCalItem na podstawie których szukane bêd¹ dni w bazie danych</param>
    public void SetContent(List<DCalItem> lst) {
        //Dodanie dni z poprzedniego roku i z bie¿¹cego.
        mDayDict.Clear();
        // Order matters: holidays are loaded first so that days read from the database in GetDays
        // overwrite them.
        DayCalendar DayCal = new DayCalendar();
        DateTime CurrYear = DateTime.Now;
        // This assignment replaces the dictionary that was just cleared.
        mDayDict = DayCal.GetYearHolidays(CurrYear);
        mPrevYear = DayCal.GetYearHolidays(CurrYear.AddYears(-1));

        // Dictionary.Add throws if a previous-year date is already a key in the current-year set.
        foreach (DateTime key in mPrevYear.Keys)
            mDayDict.Add(key, mPrevYear[key]);

        //Dodanie dni z bazy danych wg listy lst.
        foreach (DCalItem item in lst)
            GetDays(item);

        // The table is rebuilt once, after every entity in lst has been merged; an empty list
        // shows holidays only.
        FillTable();
    } //SetContent

    /// <summary>Uzupe³nia tablice sesj¹, wype³nij¹c j¹ wszystkimi wczesniej pobranymi danymi ze s³ownika mDayDict </summary>
    public void FillTable() {
        this.BeginUpdate();
        
        TableModel.Clear();
        // Dictionary order is not date order, so the list is sorted by Day before rows are added.
        List<DayCalendarItem> mDayList = new List<DayCalendarItem>(mDayDict.Values);
        //Sortuj¹c listê wrowadzam czytelny porz¹dek dni (bo nie zawsze w s³owniku tak jest).
        mDayList.Sort((DayCalendarItem a, DayCalendarItem b) => { return a.Day.CompareTo(b.Day); });
        
        foreach (var day in mDayList) {
            // The status text comes from WorkDay alone and does not depend on the stored name.
            string Name = day.WorkDay ? LC.Localizer["Organizer.WDCWorkDay"] : LC.Localizer["Organizer.WDCFreeDay"];

            XPTable.Models.Row row = new XPTable.Models.Row();
            row.Cells.AddRange(new XPTable.Models.Cell[] 
            {
                new XPTable.Models.Cell("", DaysImages.Images[day.WorkDay ? 1 : 0]),
                new XPTable.Models.Cell(day.Day),
                new XPTable.Models.Cell(day.Name),
                new XPTable.Models.Cell(Name)
            });
            
            row.Tag = day;                   // store whole entity item
            row.Editable = false;
            //Ustawienia kolorów w zale¿noœci od wartoœci
            if (!day.WorkDay) {
                // DEAFULT: Czerwone czcionki dla dni wolnych.
                row.ForeColor = Color.Red;                                          
            }                                                                   

            // A negative IdDayCalendar marks a day with no database id and gets a pink background.
            if (day.IdDayCalendar < 0) {                                       
                row.BackColor = Color.FromArgb(255, 225, 230);                  
            }
            
            // Applied last, so a work day is always green on light green, whatever the earlier
            // checks set.
            if (day.WorkDay) {
                row.ForeColor = Color.Green;
                row.BackColor = Color.LightGreen;
            }
            TableModel.Rows.Add(row);
        }

        this.EndUpdate();
    }//FillTable

    /// <summary>Empties the table and the day dictionary (nothing selected).</summary>
    public void Clear() {
        mDayDict.Clear();
        TableModel.Clear();
    }

    /// <summary>Pobiera dni z bazy danych jako s³ownik wszystkich dni roku (sortowane po dacie).</summary>
    /// <param name="item">Encja na postawie której pobierane s¹ dni z bazy danych.</param>
    public void GetDays(DCalItem item) {
        //key = dzieñ/month/year, val = item dla SelectedDays
        SqlStmt stmt = null;

        try {
            // Each call runs its own query and merges its rows into mDayDict; results of several
            // entities build up.
            stmt = new SqlStmt(AGS.SqlConn);
            stmt.InitQuery();
            stmt.Append("SELECT a.idDayCalendar, a.day, RTRIM(a.name), a.isWorkDay ");
            stmt.Append("FROM DayCalendar a ");
            // Only one WHERE clause is added. For any other item type the query has no filter and
            // reads every row of DayCalendar.
            if (item.Type == CardFiles.MeasureObject) {     // Jeœli dzieñ roboczy obiektu pomiarowego
                stmt.AppendFormat("WHERE a.idMeasureObject = {0} ", item.Id);
            }
            if (item.Type == CardFiles.ODept) {
                stmt.AppendFormat("WHERE a.idOwner = {0} ", item.Id);
            }

            stmt.PrepareQuery();
            stmt.Execute();

            while (stmt.Read()) {
                //Pobieram jeden dzieñ. 
                DayCalendarItem DItem = new DayCalendarItem();
                DItem.IdDayCalendar = stmt.GetInt32(0);
                DItem.Day = stmt.GetDateTime(1);
                DItem.Name = stmt.GetString(2);
                DItem.WorkDay = stmt.GetBoolean(3);
                
                // A date already in the dictionary is updated in place, so the stored entity
                // object is kept and only its fields change. A date that is not there yet is
                // added.
                if (mDayDict.ContainsKey(DItem.Day)) {
                    //Jeœli znajdzie dane w s³owniku to nadpisuje je wartoœciami z bazy danych
                    mDayDict[DItem.Day].IdDayCalendar = DItem.IdDayCalendar;
                    mDayDict[DItem.Day].Name = DItem.Name;
                    mDayDict[DItem.Day].WorkDay = DItem.WorkDay;
                }
                else {
                    mDayDict.Add(DItem.Day, DItem);
                }
            }
            stmt.Close();

        }
        catch (System.Data.SqlClient.SqlException e) {
            if (stmt != null)
                stmt.Close();
            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);

            TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                                LC.Localizer["Messages.SqlError"],
                                MessageBoxButtons.OK,
                                MessageBoxIconA.Error);
        }
        finally {
            if (stmt != null)
                stmt.Close();
        }
    } //GetDays
    
    #endregion
    } //WorkDayList
} //Torlafen.Organizer
