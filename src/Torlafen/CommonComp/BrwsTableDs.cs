/*
 * Shows DataTable rows in an XPTable-based Windows Forms table by turning each DataRow into a Row
 * of cells, using a map from column index to ColumnInfo (source field, rounding precision, summary
 * settings). Columns must be registered through AddColumn before data arrives. AddRows hands the
 * DataTable to a BackgroundWorker that builds rows in chunks of 1000 and passes each chunk back
 * through progress reports, where the chunk is appended to the TableModel. While rows are built,
 * summary columns add to running sums kept in their ColumnInfo. When loading completes, an
 * optional summary row is computed from those sums, a named algorithm or a postfix expression, and
 * the current sort is applied again. Each row's Tag holds its key value or list of key values,
 * which GetCellData reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using XPTable.Events;
using XPTable.Models;
using FentaTo;
using FentaTo.Log;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
    public class BrwsTableDs : Table
    {
        #region Members

        /// <summary>
        /// Per-column settings and running total for one table column; instances live in mColumns,
        /// keyed by the column's position in ColumnModel.
        /// </summary>
        public class ColumnInfo
        {
            bool mSummary;
            /// <summary>
            /// Running total of this column's values, each rounded to mPrec before it is added;
            /// ResetSummary and ClearRows set it back to zero.
            /// </summary>
            double mSum;
            /// <summary>
            /// Number of decimal places used when rounding values into the sum, taken from the
            /// column format by GetPrec.
            /// </summary>
            int mPrec;
            /// <summary>
            /// Name of the DataRow field whose value fills this column's cells.
            /// </summary>
            string mParameter;
            Column mColumn;
            /// <summary>
            /// Null means the summary shows the plain sum; otherwise CalculateSum treats it as
            /// "average", "max" or a space-separated postfix expression.
            /// </summary>
            string mAlgorithm;
            /// <summary>
            /// When non-empty, the summary cell shows the last non-null value of this field instead
            /// of a computed number.
            /// </summary>
            string mCustomFieldToSum = "";
            /// <summary>
            /// Runs last for each cell of this column, after its style, tooltip and sum are set, so
            /// it can override any of them.
            /// </summary>
            Action<DataRow, Cell> mCustomOnCellView = null;

            public ColumnInfo()
            {
                mSummary = false;
                mSum = 0;
                mPrec = 0;
                mParameter = "";
                mColumn = null;
            }

            public ColumnInfo(string parameter, bool summary, int prec, Column column)
            {
                mSummary = summary;
                mSum = 0;
                mPrec = prec;
                mParameter = parameter;
                mColumn = column;
            }
            public bool Summary
            {
                get { return mSummary; }
                set { mSummary = value; }
            }

            public double Sum
            {
                get { return mSum; }
                set { mSum = value; }
            }

            public int Prec
            {
                get { return mPrec; }
                set { mPrec = value; }
            }

            public string Parameter
            {
                get { return mParameter; }
                set { mParameter = value; }
            }

            public Column Column
            {
                get { return mColumn; }
                set { mColumn = value; }
            }

            public String Algorithm
            {
                get { return mAlgorithm; }
                set { mAlgorithm = value; }
            }

            public String CustomFieldToSum
            {
                get { return mCustomFieldToSum; }
                set { mCustomFieldToSum = value; }
            }

            public Action<DataRow, Cell> CustomOnCellView
            {
                get { return mCustomOnCellView; }
                set { mCustomOnCellView = value; }
            }
        }

        public delegate void OnRowApperace(Row r);

        /// <summary>
        /// Raised for every row built by AddRow before the row is returned; during AddRows this
        /// happens on the worker thread, before the row is in the table.
        /// </summary>
        public event OnRowApperace RowApperance;

        /// <summary>
        /// -1 marks that no column index is set; AddRows requires this, IndexNameCol or a non-empty
        /// IndexNames to be set.
        /// </summary>
        private int mIndexCol = -1;
        private List<string> mIndexNames = new List<string>(5);

        /// <summary>
        /// The keys must run from 0 to n-1 with no gaps, because GetRow and GetSummary look up
        /// every index from 0 to Count-1. Adding columns only through AddColumn keeps this true.
        /// </summary>
        private readonly Dictionary<int, ColumnInfo> mColumns = new Dictionary<int, ColumnInfo>();

        private string mIndexNameCol = null;
        private bool mInsertSummary = false;
        /// <summary>
        /// The table most recently passed to AddRows; the summary algorithms and GetCustomSummary
        /// scan its rows.
        /// </summary>
        private DataTable mTable;
        private Color mBackSummary = Color.Beige;
        private Color mForeSummary = SystemColors.WindowText;
        private Font mFontSummary = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)((FontStyle.Bold))),
            GraphicsUnit.Point, ((byte)(238)));

        /// <summary>
        /// One style instance is shared by every ordinary cell, so changing it changes all of them;
        /// the highlighted style below is shared in the same way.
        /// </summary>
        private readonly CellStyle mCellStyle = new CellStyle();
        private readonly CellStyle mHighlightedCellStyle = new CellStyle();

        /// <summary>
        /// Lambda function who tooltip text for cell
        /// </summary>
        public Func<DataRow, int, string> ToolTipForCell = (DataRow columnIndex, int row) =>
                                        {
                                            // By default no tooltip is supplied; GetRow calls this
                                            // for every non-image cell with the source row and the
                                            // column index.
                                            return null;
                                        };

        /// <summary>
        /// Optional; when it returns true for a row, all of that row's text cells get the shared
        /// highlighted style.
        /// </summary>
        public Func<DataRow, bool> ShouldHighligtRow = null;

        /// <summary>
        /// Optional; called with the column index and the row. A non-empty color gives the cell its
        /// own style with that background and white text, replacing the normal or highlighted
        /// style.
        /// </summary>
        public Func<int, DataRow, Color> ColorOfCell = null;

        #endregion

        #region Constructors

        public BrwsTableDs()
        {
            // Designer setup must run first. Fresh models then replace any set there, ordinary
            // cells get word wrap, and tooltips appear after 100 ms and stay for 5000 ms.
            InitializeComponent();

            ColumnModel = new ColumnModel();
            TableModel = new TableModel();
            mCellStyle.WordWrap = true;

            mHighlightedCellStyle.BackColor = Color.FromArgb(0x87, 0xCE, 0xFA);

            EnableToolTips = true;
            ToolTipAutoPopDelay = 5000;
            ToolTipInitialDelay = 100;
        }

        public BrwsTableDs(IContainer container)
        {
            // Registers the control with the container so it is disposed with it, then does the
            // same setup as the parameterless constructor.
            container.Add(this);

            InitializeComponent();

            ColumnModel = new ColumnModel();
            TableModel = new TableModel();
            mCellStyle.WordWrap = true;

            mHighlightedCellStyle.BackColor = Color.FromArgb(0x87, 0xCE, 0xFA);
            EnableToolTips = true;
            ToolTipAutoPopDelay = 5000;
            ToolTipInitialDelay = 100;
        }

        #endregion Constructors

        #region Component Designer generated code

        private IContainer components = null;
        private BackgroundWorker Worker;

        protected override void Dispose(bool disposing)
        {
            // The summary font is disposed only on this branch, while the column map and key names
            // are cleared whatever the disposing flag is.
            if (disposing && (components != null))
            {
                components.Dispose();
                mFontSummary.Dispose();
            }
            base.Dispose(disposing);
            mColumns.Clear();
            mIndexNames.Clear();
        }

        private void InitializeComponent()
        {
            this.Worker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // Worker
            // 
            this.Worker.WorkerReportsProgress = true;
            this.Worker.WorkerSupportsCancellation = true;
            this.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Worker_DoWork);
            this.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            this.Worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Worker_ProgressChanged);
            // 
            // BrwsTableDs
            // 
            this.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.FullRowSelect = true;
            this.GridLines = XPTable.Models.GridLines.Both;
            this.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.EndSort += new XPTable.Events.ColumnEventHandler(this.BrwsTableDs_EndSort);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region properties

        [Browsable(false)]
        public string IndexNameCol
        {
            get { return mIndexNameCol; }
            set { mIndexNameCol = value; }
        }

        [Browsable(false)]
        public int IndexCol
        {
            get { return mIndexCol; }
            set { mIndexCol = value; }
        }

        [Browsable(false)]
        public List<string> IndexNames
        {
            get { return mIndexNames; }
            private set { mIndexNames = value; }
        }

        [Browsable(true),
        Category("Summary"),
        Description("Show summary text and graphics in the row")]
        public bool ShowSummary
        {
            // Read only when a load completes; changing it neither adds nor removes a summary row
            // that is already in the table.
            set { mInsertSummary = value; }
            get { return mInsertSummary; }
        }

        [Browsable(true),
        Category("Summary"),
        Description("The background color used to display summary text and graphics in the row")]
        public Color BackSummary
        {
            set
            {
                mBackSummary = value;
                // GetSummary copies this color into each summary row it builds, so a summary row
                // already in the table keeps its old color.
                Refresh();
            }
            get { return mBackSummary; }
        }

        [Browsable(true),
        Category("Summary"),
        Description("The foreground color used to display summary text and graphics in the row")]
        public Color ForeSummary
        {
            set
            {
                mForeSummary = value;
                Refresh();
            }
            get { return mForeSummary; }
        }

        [Browsable(true),
        Category("Summary"),
        Description("The font used to display summary text and graphics in the row")]
        public Font FontSummary
        {
            set
            {
                mFontSummary = value;
                Refresh();
            }
            get { return mFontSummary; }
        }
        #endregion

        #region Methods

        public Column AddColumn(Column col, string parName)
        {
            return AddColumn(col, parName, false, null);
        }

        public Column AddColumn(Column col, string parName, string format)
        {
            return AddColumn(col, parName, false, format);
        }

        public Column AddColumn(Column col, string parName, bool summary)
        {
            return AddColumn(col, parName, summary, null);
        }

        /// <summary>
        /// Adds the column to the model and maps the index returned by Add to a new ColumnInfo. The
        /// precision comes from the format: "F2" rounds summed values to 2 decimals, while null or
        /// an unlisted format gives 0.
        /// </summary>
        public Column AddColumn(Column col, string parName, bool summary, string format)
        {
            var s = ColumnModel.Columns.Add(col);
            mColumns.Add(s, new ColumnInfo(parName, summary, GetPrec(format), col));
            col.Format = format;
            return col;
        }

        public ColumnInfo GetColumnInfo(Column col)
        {
            // IndexOf gives -1 for a column not in the model, and the dictionary lookup then
            // throws KeyNotFoundException.
            int index = ColumnModel.Columns.IndexOf(col);
            return mColumns[index];
        }

        public void ColumnAlgorithm(Column col, string algorithm)
        {
            // This setter and the two below expect the column to have been added through
            // AddColumn; otherwise its index has no entry and the lookup throws.
            int ind = ColumnModel.Columns.IndexOf(col);
            mColumns[ind].Algorithm = algorithm;
        }

        public void ColumnCustomSummary(Column col, string otherField)
        {
            int ind = ColumnModel.Columns.IndexOf(col);
            mColumns[ind].CustomFieldToSum = otherField;
        }

        public void ColumnCustomCell(Column col, Action<DataRow, Cell> customCellAction)
        {
            int ind = ColumnModel.Columns.IndexOf(col);
            mColumns[ind].CustomOnCellView = customCellAction;
        }

        public void ClearColumns()
        {
            // Both collections are cleared together so the index keys stay aligned with the model.
            ColumnModel.Columns.Clear();
            mColumns.Clear();
        }

        public void ClearRows()
        {
            // The sums are zeroed with the rows so a later load does not add onto old totals.
            TableModel.Rows.Clear();
            foreach (ColumnInfo cInfo in mColumns.Values)
            {
                cInfo.Sum = 0;
            }
        }

        /// <summary>
        /// Преобразует входящую строку к строке из ячеек.
        /// </summary>
        /// <param name="row">Строка из таблицы БД.</param>
        /// <param name="indexName">Название колонки строки из БД,
        /// выполняющее роль ключа - хранит тэг, передающийся 
        /// при событиях таблицы</param>
        /// <returns>Строка из ячеек.</returns>
        public virtual Row AddRow(DataRow row, string indexName)
        {
            // Builds the cells, which also adds to the summary sums, marks the row read-only and
            // tags it with the key field's value.
            Row addRow = GetRow(row);
            addRow.Editable = false;
            addRow.Tag = row[indexName];
            if (RowApperance != null) RowApperance(addRow);
            return addRow;
        }

        public virtual Row AddRow(DataRow row, List<string> indexNames)
        {
            Row addRow = GetRow(row);
            addRow.Editable = false;

            // The Tag becomes a list of key values in IndexNames order, which GetCellData reads by
            // position.
            var key = new List<object>(indexNames.Count);
            for (int ix = 0; ix < indexNames.Count; ix++)
            {
                key.Add(row[indexNames[ix]]);
            }
            addRow.Tag = key;
            if (RowApperance != null) RowApperance(addRow);
            return addRow;
        }

        public virtual Row AddRow(DataRow row, int index)
        {
            Row addRow = GetRow(row);
            addRow.Editable = false;
            addRow.Tag = row[index];
            if (RowApperance != null) RowApperance(addRow);
            return addRow;
        }

        /// <summary>
        /// Преобразует входящую строку к строке из ячеек.
        /// </summary>
        /// <param name="row">Строка из таблицы БД.</param>
        /// <returns>Строка из ячеек</returns>
        protected Row GetRow(DataRow row)
        {
            // Evaluated once per row, so every text cell in the row gets the same style choice.
            bool highlight = ShouldHighligtRow != null && ShouldHighligtRow(row);

            Cell[] cells = new Cell[mColumns.Count];

            for (int i = 0; i < mColumns.Count; i++)
            {
                // Reads the field named by the column's ColumnInfo; a field name the row lacks
                // makes the DataRow indexer throw.
                object param = row[mColumns[i].Parameter];

                // Image values become centered image cells and skip the tooltip and color
                // callbacks.
                if (param is Bitmap)
                {
                    cells[i] = new Cell("", (Bitmap)param) { ImageSizeMode = ImageSizeMode.CenterImage };
                }
                else
                {
                    cells[i] = new Cell(param, highlight ? mHighlightedCellStyle : mCellStyle);
                    cells[i].ToolTipText = ToolTipForCell(row, i);

                    if (ColorOfCell != null)
                    {
                        var color = ColorOfCell(i, row);
                        if (!color.IsEmpty)
                            cells[i].CellStyle = new CellStyle()
                            {
                                BackColor = color,
                                ForeColor = Color.White
                            };
                    }
                }

                if (mColumns[i].Summary)
                {
                    try
                    {
                        mColumns[i].Sum += Math.Round(Convert.ToDouble(param), mColumns[i].Prec);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (mColumns[i].CustomOnCellView != null)
                {
                    mColumns[i].CustomOnCellView(row, cells[i]);
                }
            }
            Row rez = new Row(cells);

            return rez;
        }

        /// <summary>
        /// Подсвечивает заданную строку таблицы.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        public void HighlightRow(Row row)
        {
            // Replaces each cell's style with the shared highlighted style, discarding any
            // callback color.
            foreach (Cell r in row.Cells)
            {
                r.CellStyle = mHighlightedCellStyle;
            }
        }

        /// <summary>
        /// Maps the fixed-point formats F1 to F4 and the percent formats P1 and P2 to their number
        /// of decimals; any other string, including null, gives 0.
        /// </summary>
        private int GetPrec(string p)
        {
            if (p == "F1")
            {
                return 1;
            }
            else if (p == "F2")
            {
                return 2;
            }
            else if (p == "F3")
            {
                return 3;
            }
            else if (p == "F4")
            {
                return 4;
            }
            else if (p == "P1")
            {
                return 1;
            }
            else if (p == "P2")
            {
                return 2;
            }
            return 0;
        }

        public virtual Row GetSummary()
        {
            // Summary columns show the custom field value when CustomFieldToSum is set and the
            // CalculateSum result otherwise. Errors from either are logged and shown as a blank
            // cell, and non-summary columns get a single space.
            Cell[] cells = new Cell[mColumns.Count];
            for (int i = 0; i < mColumns.Count; i++)
            {
                if (mColumns[i].Summary)
                {
                    try
                    {
                        if (mColumns[i].CustomFieldToSum.Length > 0)
                        {
                            cells[i] = new Cell(CustomSum(i));
                        }
                        else
                        {
                            cells[i] = new Cell(CalculateSum(i));
                        }
                    }
                    catch (Exception aex)
                    {
                        cells[i] = new Cell(" ");
                        Logs.Log(Logs.LogLevel.Error, aex);
                    }
                }
                else
                {
                    cells[i] = new Cell(" ");
                }
            }
            // The Tag is null, so GetCellData returns null for this row. Colors and font are
            // copied from the summary properties at build time.
            Row rez = new Row(cells)
            {
                Editable = false,
                Sortable = false,
                BackColor = mBackSummary,
                ForeColor = mForeSummary,
                Font = mFontSummary,
                Tag = null
            };

            return rez;
        }

        public virtual void ResetSummary()
        {
            for (int i = 0; i < mColumns.Count; i++)
            {
                mColumns[i].Sum = 0;
            }
        }

        public void AddRows(DataTable table)
        {
            // At least one key source must be set, and this check runs before any worker state
            // changes.
            if (mIndexCol == -1 && mIndexNameCol == null && mIndexNames.Count <= 0)
            {
                throw new ArgumentNullException("Not defined index for data rows");
            }
            // A running load is cancelled, and the UI thread processes messages until it stops, so
            // that load's remaining progress and completion events are handled first. The new rows
            // are then added after any rows already in the model.
            if (Worker.IsBusy) Worker.CancelAsync();
            while (Worker.IsBusy) Application.DoEvents();

            mTable = table;
            // The sums restart at zero because GetRow adds each new row's values to them.
            ResetSummary();
            Worker.RunWorkerAsync(table);
        }

        /// <summary>
        /// Выделить все строки табл.
        /// </summary>
        public void SelectAllRows()
        {
            // Finds the first visible column and adds one cell per row from it to the selection.
            int ccnt = ColumnModel.Columns.Count;
            int col = 0;
            for (; col < ccnt; col++)
            {
                if (ColumnModel.Columns[col].Visible)
                    break;
            }
            foreach (Row r in TableModel.Rows)
            {
                TableModel.Selections.AddCell(r.Index, col);
            }
        }

        #endregion Methods

        #region Support methods

        private string CustomSum(int col)
        {
            // CustomFieldToSum starts as an empty string and is checked only for null here;
            // GetSummary calls this only when it is non-empty.
            string rez = "";
            if (mColumns[col].CustomFieldToSum != null)
            {
                rez = GetCustomSummary(mColumns[col].CustomFieldToSum);
            }
            return rez;
        }

        /// <summary>
        /// Находит суммарное значение для данной колонки.
        /// </summary>
        /// <param name="col">Номер колонки.</param>
        /// <returns>Возвращает суммарное значение для колонки.</returns>
        private double CalculateSum(int col)
        {
            // A null algorithm returns the running sum. An empty one throws, and GetSummary turns
            // that into a blank cell with a logged error.
            if (mColumns[col].Algorithm == null) return mColumns[col].Sum;
            if (mColumns[col].Algorithm.Length <= 0)
            {
                throw new Exception("Not defined algorithm for calculate row summary.");
            }
            if (mColumns[col].Algorithm == "average")
            {
                // The average divides the rounded running sum by the number of rows whose value is
                // non-null and above zero; for example, the values 2, 0 and 4 give 6 / 2 = 3. The
                // direct double cast requires the field to hold doubles.
                int cnt = 0;
                foreach (DataRow row in mTable.Rows)
                {
                    try
                    {
                        if (!DBNull.Value.Equals(row[mColumns[col].Parameter])
                            && (double)row[mColumns[col].Parameter] > 0.0)
                        {
                            cnt++;
                        }
                    }
                    catch (InvalidCastException)
                    {
                        throw new Exception("Column has no numeric value");
                    }
                }
                // When no value is positive the result is 0, so there is no division by zero.
                if (cnt <= 0) return 0;
                return mColumns[col].Sum / cnt;
            }
            if (mColumns[col].Algorithm == "max")
            {
                // The maximum starts at 0, so the result is 0 when every value is negative; null
                // values are skipped.
                double mx = 0;
                foreach (DataRow row in mTable.Rows)
                {
                    try
                    {
                        if (!DBNull.Value.Equals(row[mColumns[col].Parameter]))
                        {
                            double val = (double)row[mColumns[col].Parameter];
                            if (val > mx)
                            {
                                mx = val;
                            }
                        }
                    }
                    catch (InvalidCastException)
                    {
                        throw new Exception("Column has no numeric value");
                    }
                }
                return mx;
            }
            // Any other algorithm is a space-separated postfix expression. Tokens that parse as
            // numbers are pushed, operators pop two values, and any other token pushes GetSum of
            // that name. Example: "Amount Qty /" pushes the Amount and Qty sums, then pops Qty as
            // the divisor and pushes Amount / Qty.
            Stack<double> cstack = new Stack<double>();
            string[] mas = mColumns[col].Algorithm.Split(new char[] { ' ' });
            for (int i = 0; i < mas.Length; i++)
            {
                try
                {
                    double num = Convert.ToDouble(mas[i]);
                    cstack.Push(num);
                }
                catch (Exception)
                {
                    if ("+-*/%".Contains(mas[i]))
                    {
                        // The first pop is the right operand. An expression with too few values
                        // makes Pop throw, and GetSummary catches that.
                        double val1 = cstack.Pop();
                        double val = cstack.Pop();
                        switch (mas[i])
                        {
                            case "+":
                                cstack.Push(val + val1);
                                break;
                            case "-":
                                cstack.Push(val - val1);
                                break;
                            case "*":
                                cstack.Push(val * val1);
                                break;
                            case "/":
                                // Division or remainder by zero pushes 0 instead of the result.
                                if (val1 == 0)
                                {
                                    cstack.Push(0);
                                }
                                else
                                {
                                    cstack.Push(val / val1);
                                }
                                break;
                            case "%":
                                if (val1 == 0)
                                {
                                    cstack.Push(0);
                                }
                                else
                                {
                                    cstack.Push(val % val1);
                                }
                                break;
                        }
                    }
                    else
                    {
                        double n = GetSum(mas[i]);
                        cstack.Push(n);
                    }
                }
            }
            // The top of the stack is the result, and any values left below it are ignored.
            return cstack.Pop();
        }

        private double GetSum(string param)
        {
            // A column whose parameter matches (ignoring case) returns its running sum, which
            // stays 0 for a column not marked as a summary. Only when no column matches are
            // mTable's rows scanned.
            foreach (ColumnInfo cInfo in mColumns.Values)
            {
                if (cInfo.Parameter.ToLower() == param.ToLower())
                {
                    return cInfo.Sum;
                }
            }
            double rez = 0;
            // Sums a field that is not shown as a column, skipping null and non-numeric values; a
            // name that is not a field makes the indexer throw.
            foreach (DataRow row in mTable.Rows)
            {
                if (row[param] != DBNull.Value)
                {
                    try
                    {
                        rez += Convert.ToDouble(row[param]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return rez;
        }

        private string GetCustomSummary(string param)
        {
            string rez = "";
            // Each non-null value overwrites the one before, so the result is the last such value
            // in mTable's current row order, or empty when all are null.
            foreach (DataRow row in mTable.Rows)
            {
                if (row[param] != DBNull.Value)
                {
                    rez = row[param].ToString();
                }
            }
            return rez;
        }

        #endregion

        #region Events

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Rows are built at the lowest thread priority, and the row callbacks and RowApperance
            // also run on this thread.
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;

            DataTable table = (DataTable)e.Argument;

            // The table is processed in chunks of 1000 rows. Example: 2500 rows give total 2 and
            // chunks of 1000, 1000 and 500; 2000 rows give 1000, 1000 and an empty final chunk; 0
            // rows send one empty chunk.
            int total = table.Rows.Count / 1000;
            Row[] rows;
            int dtrow = 0, rowsInStep;
            for (int i = 0; i <= total; i++)
            {
                rowsInStep = 1000;
                if (dtrow + 1000 >= table.Rows.Count)
                {
                    rowsInStep = table.Rows.Count - dtrow;
                }
                rows = GetRows(dtrow, rowsInStep, table);
                dtrow += rowsInStep;

                Worker.ReportProgress(1, rows);
                // Cancellation is checked only after a chunk is reported, so the chunk being built
                // when CancelAsync is called still reaches the table.
                if (Worker.CancellationPending) { e.Cancel = true; break; }
            }
        }

        private Row[] GetRows(int dtrow, int rowsInStep, DataTable table)
        {
            // Builds rowsInStep rows starting at dtrow; only the local copy of dtrow advances
            // here, and the caller advances its own by rowsInStep.
            Row[] rws = new Row[rowsInStep];
            for (int j = 0; j < rowsInStep; j++)
            {
                DataRow dr = table.Rows[dtrow++];
                // IndexNameCol takes precedence over IndexCol, which takes precedence over
                // IndexNames.
                if (mIndexNameCol != null)
                {
                    rws[j] = AddRow(dr, mIndexNameCol);
                }
                else if (mIndexCol >= 0)
                {
                    rws[j] = AddRow(dr, mIndexCol);
                }
                else if (mIndexNames.Count >= 0)
                {
                    rws[j] = AddRow(dr, mIndexNames);
                }
                else
                {
                    Logs.Log(Logs.LogLevel.Error, "Not defined index for data row in BrwsTableDs.");
                }
            }
            return rws;
        }

        public object GetCellData(Row row, string columnName)
        {
            // Expects the Tag built by the IndexNames overload of AddRow and returns the value at
            // the position of columnName in IndexNames, using an exact, case-sensitive match. A
            // null Tag, as on the summary row, or an unknown name returns null.
            if (row.Tag == null) return null;

            int id = GetColumnIndex(columnName);
            if (id < 0) return null;
            return ((List<object>)row.Tag)[id];
        }

        public bool CellDataIsNotNull(Row row, string columnName)
        {
            object cellData = GetCellData(row, columnName);
            // Treats both a missing value and a database null as absent.
            return cellData != null && cellData != DBNull.Value;
        }

        int GetColumnIndex(string columnName)
        {
            int id = -1;
            for (int i = 0; i < mIndexNames.Count; i++)
            {
                if (mIndexNames[i].Equals(columnName))
                {
                    id = i;
                    break;
                }
            }
            return id;
        }

        /// <summary>Sorts by the column now; the rows loaded later are sorted by it too.</summary>
        public void SetDefaultSortColumn(int column, SortOrder order)
        {
            Sort(column, order);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The summary row is added only after a load that ran to the end without error, and
            // only while ShowSummary is set.
            if (!e.Cancelled && e.Error == null && mInsertSummary)
            {
                TableModel.Rows.Add(GetSummary());
            }
            // Sorts again by the current sort column and order so the newly added rows follow it.
            if (SortingColumn > -1)
            {
                Sort(SortingColumn, ColumnModel.Columns[SortingColumn].SortOrder);
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; each chunk is added in one batch between BeginUpdate and
            // EndUpdate, so the table is updated once per chunk.
            if (e.UserState != null)
            {
                Row[] rws = (Row[])e.UserState;
                this.BeginUpdate();
                TableModel.Rows.AddRange(rws);
                this.EndUpdate();
            }
        }

        private void BrwsTableDs_EndSort(Object sender, ColumnEventArgs e)
        {
            string so = e.Column.SortOrder == SortOrder.Ascending ? "ASC" : "DESC";
            // A column without a ColumnInfo has no source field by which mTable could be sorted.
            if (!mColumns.ContainsKey(e.Index)) return;
            // While the worker is reading mTable it is left as is; the sort run after the load
            // completes rebuilds it.
            if (Worker.IsBusy) return;
            if (mTable != null && mTable.Rows.Count > 0)
            {
                // Puts mTable's rows in the sorted field's order. The default view is sorted by
                // the column's source field and copied, then the rows are imported back, so later
                // scans of mTable, such as GetCustomSummary, see that order.
                DataView view = mTable.DefaultView;
                view.Sort = String.Format("{0} {1}", mColumns[e.Index].Parameter, so);
                DataTable sortedTable = view.ToTable();
                mTable.Rows.Clear();
                foreach (DataRow r in sortedTable.Rows)
                {
                    mTable.ImportRow(r);
                }
            }
        }

        #endregion
    }
}
