// Stands in for XPTable (a Windows Forms table control no registry serves): the column model and the
// columns this code creates, each with how it shows its cells, its renderer, editor and sort order.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Renderers;
using XPTable.Sorting;

namespace XPTable.Models
{
	/// <summary>The columns of a table and the height of its header.</summary>
	[ToolboxItem(false)]
	public class ColumnModel : Component
	{
		int headerHeight = 20;

		public ColumnModel() { Columns = new ColumnCollection(this); }
		public ColumnModel(Column[] columns) : this() { Columns.AddRange(columns); }

		public ColumnCollection Columns { get; }
		public Table Table { get; internal set; }
		public int HeaderHeight { get { return headerHeight; } set { headerHeight = value; Changed(); } }

		/// <summary>Sum of the widths of the visible columns.</summary>
		public int VisibleColumnsWidth
		{
			get { int w = 0; foreach (Column c in Columns) if (c.Visible) w += c.Width; return w; }
		}

		internal void Changed() { if (Table != null) Table.ModelChanged(); }
		internal void OnColumnPropertyChanged(ColumnEventArgs e) { if (Table != null) Table.RaiseColumnPropertyChanged(e); Changed(); }
	}

	/// <summary>The columns of a column model.</summary>
	public class ColumnCollection : CollectionBase
	{
		readonly ColumnModel owner;
		internal ColumnCollection(ColumnModel owner) { this.owner = owner; }
		/// <summary>The column at index, or null when there is none (callers test for null).</summary>
		public Column this[int index] { get { return index < 0 || index >= List.Count ? null : (Column)List[index]; } }
		public int Add(Column column) { return List.Add(column); }
		public void AddRange(Column[] columns) { foreach (Column c in columns) Add(c); }
		public void Insert(int index, Column column) { List.Insert(index, column); }
		public void Remove(Column column) { List.Remove(column); }
		public int IndexOf(Column column) { return List.IndexOf(column); }
		public bool Contains(Column column) { return List.Contains(column); }
		protected override void OnInsertComplete(int index, object value) { ((Column)value).ColumnModel = owner; owner.Changed(); }
		protected override void OnRemoveComplete(int index, object value) { ((Column)value).ColumnModel = null; owner.Changed(); }
		protected override void OnClear() { foreach (Column c in InnerList) c.ColumnModel = null; }
		protected override void OnClearComplete() { owner.Changed(); }
	}

	/// <summary>A column: header text and image, width, alignment, and how its cells are shown, edited and sorted.</summary>
	[ToolboxItem(false)]
	public abstract class Column : Component
	{
		string text;
		int width = 75;
		bool visible = true;
		bool selectable = true;
		ColumnAlignment alignment = ColumnAlignment.Left;
		ICellRenderer renderer;
		ICellEditor editor;

		protected Column() { }
		protected Column(string text) { this.text = text; }
		protected Column(string text, int width) : this(text) { this.width = width; }
		protected Column(string text, int width, bool visible) : this(text, width) { this.visible = visible; }
		protected Column(string text, Image image) : this(text) { Image = image; }
		protected Column(string text, Image image, int width) : this(text, width) { Image = image; }

		public string Text { get { return text; } set { text = value; Changed(ColumnEventType.TextChanged, null); } }
		public int Width
		{
			get { return width; }
			set { int old = width; width = Math.Max(0, value); if (old != width) Changed(ColumnEventType.WidthChanged, old); }
		}
		public bool Visible
		{
			get { return visible; }
			set { bool old = visible; visible = value; if (old != value) Changed(ColumnEventType.VisibilityChanged, old); }
		}
		public ColumnAlignment Alignment { get { return alignment; } set { alignment = value; Changed(ColumnEventType.Unknown, null); } }
		/// <summary>The caller's name for the column (null unless set).</summary>
		public string Name { get; set; }
		/// <summary>Marks a column the caller keeps hidden (e.g. for want of a permission); the caller sets Visible itself.</summary>
		public bool IsHidden { get; set; }
		public Image Image { get; set; }
		public bool ImageOnRight { get; set; }
		public string ToolTipText { get; set; }
		public bool Editable { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public bool Selectable
		{
			get { return selectable; }
			set { bool old = selectable; selectable = value; if (old != value) Changed(ColumnEventType.SelectableChanged, old); }
		}
		public bool Sortable { get; set; } = true;
		public object Tag { get; set; }
		/// <summary>Format string for the cell's Data (e.g. "F1", "yyyy-MM-dd").</summary>
		public string Format { get; set; }
		/// <summary>The IComparer type that sorts this column; null takes DefaultComparerType.</summary>
		public Type Comparer { get; set; }
		public SortOrder SortOrder { get; internal set; } = SortOrder.None;
		public ColumnModel ColumnModel { get; internal set; }
		public int Index { get { return ColumnModel == null ? -1 : ColumnModel.Columns.IndexOf(this); } }
		public int Left
		{
			get
			{
				int x = 0;
				if (ColumnModel != null)
					foreach (Column c in ColumnModel.Columns) { if (c == this) break; if (c.Visible) x += c.Width; }
				return x;
			}
		}
		public ColumnState ColumnState
		{
			get
			{
				Table t = ColumnModel == null ? null : ColumnModel.Table;
				return t != null && t.SortingColumn >= 0 && t.SortingColumn == Index ? ColumnState.Sorted : ColumnState.Normal;
			}
		}

		public ICellRenderer Renderer { get { return renderer ?? (renderer = CreateDefaultRenderer()); } set { renderer = value; Changed(ColumnEventType.Unknown, null); } }
		public ICellEditor Editor { get { return editor ?? (editor = CreateDefaultEditor()); } set { editor = value; } }
		public virtual Type DefaultComparerType { get { return typeof(TextComparer); } }

		protected virtual ICellRenderer CreateDefaultRenderer() { return new TextCellRenderer(); }
		protected virtual ICellEditor CreateDefaultEditor() { return new TextCellEditor(); }

		/// <summary>The text shown for a cell of this column: its Text, else its Data formatted with Format.</summary>
		public virtual string GetCellText(Cell cell)
		{
			if (cell == null) return "";
			if (cell.Text != null) return cell.Text;
			return FormatData(cell.Data);
		}

		protected string FormatData(object data)
		{
			if (data == null || data == DBNull.Value) return "";
			IFormattable f = data as IFormattable;
			if (f != null && !string.IsNullOrEmpty(Format))
			{
				try { return f.ToString(Format, CultureInfo.CurrentCulture); }
				catch (FormatException) { }
			}
			return Convert.ToString(data, CultureInfo.CurrentCulture);
		}

		/// <summary>Puts an edited text back into the cell.</summary>
		public virtual void SetCellText(Cell cell, string value) { cell.Text = value; }

		void Changed(ColumnEventType type, object old)
		{
			if (ColumnModel != null) ColumnModel.OnColumnPropertyChanged(new ColumnEventArgs(this, Index, type, old));
		}
	}

	/// <summary>Text cells.</summary>
	public class TextColumn : Column
	{
		public TextColumn() { }
		public TextColumn(string text) : base(text) { }
		public TextColumn(string text, int width) : base(text, width) { }
		public TextColumn(string text, int width, bool visible) : base(text, width, visible) { }
		public TextColumn(string text, Image image) : base(text, image) { }
		public TextColumn(string text, Image image, int width) : base(text, image, width) { }
	}

	/// <summary>Numbers held in the cell's Data, shown with Format and sorted by value.</summary>
	public class NumberColumn : Column
	{
		public NumberColumn() { Alignment = ColumnAlignment.Right; }
		public NumberColumn(string text) : base(text) { Alignment = ColumnAlignment.Right; }
		public NumberColumn(string text, int width) : base(text, width) { Alignment = ColumnAlignment.Right; }
		public NumberColumn(string text, int width, bool visible) : base(text, width, visible) { Alignment = ColumnAlignment.Right; }
		public override Type DefaultComparerType { get { return typeof(NumberComparer); } }
		protected override ICellEditor CreateDefaultEditor() { return new NumberCellEditor(); }
		public override string GetCellText(Cell cell)
		{
			if (cell == null) return "";
			return cell.Data != null ? FormatData(cell.Data) : (cell.Text ?? "");
		}
		public override void SetCellText(Cell cell, string value)
		{
			double d;
			if (double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out d))
				cell.Data = cell.Data == null ? (object)d : Convert.ChangeType(d, cell.Data.GetType(), CultureInfo.CurrentCulture);
		}
	}

	/// <summary>Double values held in the cell's Data.</summary>
	public class DoubleColumn : NumberColumn
	{
		public DoubleColumn() { }
		public DoubleColumn(string text) : base(text) { }
		public DoubleColumn(string text, int width) : base(text, width) { }
		public DoubleColumn(string text, int width, bool visible) : base(text, width, visible) { }
	}

	/// <summary>Booleans (or numbers, non-zero being true) held in Data, shown as OnValue or OffValue.</summary>
	public class BoolColumn : Column
	{
		public BoolColumn() { }
		public BoolColumn(string text) : base(text) { }
		public BoolColumn(string text, int width) : base(text, width) { }
		public string OnValue { get; set; } = "1";
		public string OffValue { get; set; } = "0";
		public override string GetCellText(Cell cell)
		{
			if (cell == null) return "";
			object d = cell.Data;
			if (d == null || d == DBNull.Value) return cell.Text ?? "";
			bool on = d is bool b ? b : (d is IConvertible ? Convert.ToDouble(d, CultureInfo.InvariantCulture) != 0 : false);
			return on ? OnValue : OffValue;
		}
	}

	/// <summary>Date and time held in Data, shown with Format (the general format by default).</summary>
	public class DateTimeColumn : Column
	{
		public DateTimeColumn() { }
		public DateTimeColumn(string text) : base(text) { }
		public DateTimeColumn(string text, int width) : base(text, width) { }
		public DateTimeColumn(string text, int width, bool visible) : base(text, width, visible) { }
		public override Type DefaultComparerType { get { return typeof(DateTimeComparer); } }
		public override string GetCellText(Cell cell)
		{
			if (cell == null) return "";
			if (cell.Data is DateTime dt) return Show(dt);
			return cell.Data != null ? FormatData(cell.Data) : (cell.Text ?? "");
		}
		protected virtual string Show(DateTime dt) { return dt.ToString(string.IsNullOrEmpty(Format) ? "G" : Format, CultureInfo.CurrentCulture); }
	}

	/// <summary>UTC times held in Data, shown in local time.</summary>
	public class UTCColumn : DateTimeColumn
	{
		public UTCColumn() { }
		public UTCColumn(string text) : base(text) { }
		public UTCColumn(string text, int width) : base(text, width) { }
		public UTCColumn(string text, int width, bool visible) : base(text, width, visible) { }
		protected override string Show(DateTime dt) { return base.Show(DateTime.SpecifyKind(dt, DateTimeKind.Utc).ToLocalTime()); }
	}

	/// <summary>Time spans held in Data: hours and minutes, with days split off when FormatWithDays and seconds when FormatWithSec.</summary>
	public class TimeSpanColumn : Column
	{
		public TimeSpanColumn() { Alignment = ColumnAlignment.Right; }
		public TimeSpanColumn(string text) : base(text) { Alignment = ColumnAlignment.Right; }
		public TimeSpanColumn(string text, int width) : base(text, width) { Alignment = ColumnAlignment.Right; }
		public TimeSpanColumn(string text, int width, bool visible) : base(text, width, visible) { Alignment = ColumnAlignment.Right; }
		public bool FormatWithDays { get; set; } = true;
		public bool FormatWithSec { get; set; }
		public override Type DefaultComparerType { get { return typeof(NumberComparer); } }
		public override string GetCellText(Cell cell)
		{
			if (cell == null) return "";
			if (!(cell.Data is TimeSpan)) return cell.Data != null ? FormatData(cell.Data) : (cell.Text ?? "");
			TimeSpan ts = (TimeSpan)cell.Data;
			string sign = ts < TimeSpan.Zero ? "-" : "";
			if (ts < TimeSpan.Zero) ts = ts.Negate();
			string sec = FormatWithSec ? string.Format(":{0:00}", ts.Seconds) : "";
			if (FormatWithDays && ts.Days > 0)
				return string.Format("{0}{1}d {2:00}:{3:00}{4}", sign, ts.Days, ts.Hours, ts.Minutes, sec);
			return string.Format("{0}{1:00}:{2:00}{3}", sign, (long)ts.TotalHours, ts.Minutes, sec);
		}
	}

	/// <summary>Check boxes: the cell's Checked, with its text beside it.</summary>
	public class CheckBoxColumn : Column
	{
		public CheckBoxColumn() { }
		public CheckBoxColumn(string text) : base(text) { }
		public CheckBoxColumn(string text, int width) : base(text, width) { }
		public CheckBoxColumn(string text, int width, bool visible) : base(text, width, visible) { }
		public bool DrawText { get; set; } = true;
		public override Type DefaultComparerType { get { return typeof(CheckBoxComparer); } }
		protected override ICellRenderer CreateDefaultRenderer() { return new CheckBoxCellRenderer(); }
		protected override ICellEditor CreateDefaultEditor() { return null; }
	}

	/// <summary>Images: the cell's Image, with its text beside it when DrawText.</summary>
	public class ImageColumn : Column
	{
		public ImageColumn() { }
		public ImageColumn(string text) : base(text) { }
		public ImageColumn(string text, int width) : base(text, width) { }
		public ImageColumn(string text, int width, bool visible) : base(text, width, visible) { }
		public ImageColumn(string text, Image image, int width) : base(text, image, width) { }
		public bool DrawText { get; set; } = true;
		protected override ICellRenderer CreateDefaultRenderer() { return new ImageCellRenderer(); }
		protected override ICellEditor CreateDefaultEditor() { return null; }
	}

	/// <summary>Buttons showing the cell's text; a click raises the table's CellButtonClicked.</summary>
	public class ButtonColumn : Column
	{
		public ButtonColumn() { }
		public ButtonColumn(string text) : base(text) { }
		public ButtonColumn(string text, int width) : base(text, width) { }
		public ButtonColumn(string text, int width, bool visible) : base(text, width, visible) { }
		protected override ICellRenderer CreateDefaultRenderer() { return new ButtonCellRenderer(); }
		protected override ICellEditor CreateDefaultEditor() { return null; }
	}

	/// <summary>Progress bars of the cell's Data (0 to 100), with the percentage when DrawPercentageText.</summary>
	public class ProgressBarColumn : Column
	{
		public ProgressBarColumn() { }
		public ProgressBarColumn(string text) : base(text) { }
		public ProgressBarColumn(string text, int width) : base(text, width) { }
		public ProgressBarColumn(string text, int width, bool visible) : base(text, width, visible) { }
		public bool DrawPercentageText { get; set; }
		public override Type DefaultComparerType { get { return typeof(NumberComparer); } }
		protected override ICellRenderer CreateDefaultRenderer() { return new ProgressBarCellRenderer(); }
		protected override ICellEditor CreateDefaultEditor() { return null; }
	}
}
