/*
 * A WinForms table control that lists map areas, one single-cell row per area, with the cell text
 * holding the area's name, padded id and info as markup. RefreshList loads the non-archived areas
 * from the area cache into both the visible table model and a private row buffer. AddArea and
 * DelArea keep the two in step. Both Filter overloads rebuild the visible rows from the buffer, so
 * rows hidden by a filter stay buffered and come back when the filter changes. The selection
 * properties read the BaseArea stored in each row's Tag, and every rebuild ends by fitting the
 * column width to the client area.
 */
namespace Torlafen.Maps
{
  using System;
  // ------------------------------------------------------------------
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  // ------------------------------------------------------------------
  using XPTable;
  using XPTable.Models;
  using XPTable.Renderers;
  using XPTable.Sorting;
  // ------------------------------------------------------------------
  using FentaTo;
  using Torlafen.Kernel;
  using Torlafen.DataTypes;
  using Torlafen.MapControl;
  using Torlafen.LangTools;
  // ------------------------------------------------------------------
  using Log = FentaTo.Log.Logs;

  /// <summary>
  /// The control is itself the table and uses the column and table models built in
  /// InitializeComponent.
  /// </summary>
  public class AreasList : XPTable.Models.Table, ILocalizable
  {
    // Объявл.
    // ------------------------------------------------
    // Компаненты
    private XPTable.Models.TableModel TableModelObj;
    private XPTable.Models.ColumnModel ColumnModelObj;
    /// <summary>
    /// The only column; each row holds one cell in it, and RecalcColumnSize stretches it to the
    /// control's width.
    /// </summary>
    private TextColumn textColumn1;

    // Буфер таблицы
    private System.Collections.Generic.List<XPTable.Models.Row> mBuffor = new System.Collections.Generic.List<XPTable.Models.Row>(50);

    private System.ComponentModel.IContainer components = null;

    //****************************************************************
    // Конструктор
    //****************************************************************
    public AreasList()
    {
      // InitializeComponent creates textColumn1 and adds one placeholder row, so the renderer can
      // only be set after it, and the Clear below removes that row.
      InitializeComponent();

      textColumn1.Renderer = new GTextRenderer(GTextWrapMode.VertWrapByPix25);
      this.EnableWordWrap = true;

      // Чистим строки
      this.TableModel.Clear();

      // Переведем
      Localize();
    }

    //****************************************************************
    // Перевести
    //****************************************************************
    public void Localize()
    {
      // With no localizer set, NoItemsText keeps its current value.
      if (LC.Localizer != null)
      {
        this.NoItemsText = LC.Localizer["Common.NoItemsText"];
      }
    }

    //****************************************************************
    // Свойства
    //****************************************************************
    [Description(""), Browsable(false)]
    public int SelectedRow
    {
      get
      {
        if (this.DesignMode)
          return -1;

        // The result is -1 unless exactly one row is selected.
        if (this.SelectedItems.Length == 0)
          return -1;

        // Если выбрано несколько то не определяем
        if (this.SelectedItems.Length > 1)
          return -1;

        XPTable.Models.Row row = this.SelectedItems[0];
        if (row == null)
          return -1;

        // Index is the position in the visible table model, so after Filter the same area can
        // report a different index.
        return row.Index;
      }
    }

    //****************************************************************
    // Выбранная зона
    //****************************************************************
    [Description(""), Browsable(false)]
    public int SelectedArea
    {
      get
      {
        if (this.DesignMode)
          return -1;

        if (this.SelectedItems.Length == 0)
          return -1;

        // Если выбрано несколько то не определяем
        if (this.SelectedItems.Length > 1)
          return -1;

        XPTable.Models.Row row = this.SelectedItems[0];
        if (row == null)
          return -1;

        // Rows store their BaseArea in Tag; a row without one yields -1.
        Torlafen.MapControl.BaseArea area = row.Tag as BaseArea;
        if (area == null)
          return -1;

        // A null id also yields -1, so -1 covers no selection, several selected rows and areas
        // without an id.
        if (!area.IdArea.IsNull)
          return area.IdArea.Value;

        return -1;
      }
      set
      {
        if (this.DesignMode)
          return;

        if (this.TableModel.Rows.Count > 0)
        {
          // Only visible rows are searched, so an area hidden by Filter cannot be selected this
          // way; each visible row whose id equals value gets SelectCell.
          foreach (XPTable.Models.Row row in this.TableModel.Rows)
          {
            BaseArea area = row.Tag as BaseArea;
            if (area != null)
            {
              if (area.IdArea.Value == value)
              {
                this.TableModel.Selections.SelectCell(row.Index, 1);
              }
            }
          }
        }
      }
    }

    //****************************************************************
    // Имя выбранного маршрута
    //****************************************************************
    [Description(""), Browsable(false)]
    public string SelectedRouteName
    {
      get
      {
        if (this.DesignMode)
          return "";

        if (this.SelectedItems.Length == 0)
          return "";

        // Если выбрано несколько то не определяем
        if (this.SelectedItems.Length > 1)
          return "";

        XPTable.Models.Row row = this.SelectedItems[0];
        if (row == null)
          return "";

        // Returns the single selected area's Name, and an empty string for no selection, several
        // selected rows or a row without a BaseArea.
        BaseArea area = row.Tag as BaseArea;
        if (area != null)
          return area.Name;

        return "";
      }
    }

    //****************************************************************
    // Список зон обновляем
    //****************************************************************
    public void RefreshList()
    {
      // The finally block below runs EndUpdate even on the early return when no AreaCache is
      // found, so BeginUpdate is always balanced.
      this.BeginUpdate();
      this.TableModel.Clear();
      mBuffor.Clear();

      try
      {
        // Получим ссылку на кэщ зон
        AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.CACHE_NORMAL) as AreaCache; 
        if (cache == null)
          return;

        // Стили для текста
        XPTable.Models.CellStyle cs = new XPTable.Models.CellStyle();
        cs.WordWrap = true;

        // Переберем зоны
        foreach (AreaObj item in cache.Items)
        {
          // Если архивная пропускаем
          if (item.Archived.HasValue && item.Archived.Value == (int)EArchived.Archived)
            continue;

          // Areas whose Archived equals EArchived.Archived were skipped above; a null Archived
          // counts as not archived.
          BaseArea area = new BaseArea();
          area.IdArea = item.Index;
          area.Name = item.Name;
          area.Info = item.Info;
          area.AreaType = (AreaTypes)(ushort)item.IdAreaType;

          // Переносим все точки
          foreach (AreaObj.AreaPointObj point in item.Points)
          {
            LonLat pt = new LonLat(point.Longitude, point.Latitude);
            area.PointList.Add(pt);
          }
          // DownLoaded is true only when at least one point was copied from the cache item.
          area.DownLoaded = (area.PointList.Count > 0);

          XPTable.Models.Row row = new XPTable.Models.Row();
          // The cell shows the name in bold, then a gray line with the zero-padded id and the
          // info; for id 42, name North and info Depot it reads #00042; Depot: under North,
          // assuming Normalize leaves those words unchanged.
          row.Cells.AddRange(new Cell[]
          { 
            new Cell(string.Format("<p wrap='WORD'><b>{1}</b><br/><font color='gray'>{0}: </font></p>", 
              string.Format("{0}; {1}", string.Format("#{0:00000}", area.IdArea.Value), GMarkupLabel.Normalize(area.Info)),
              GMarkupLabel.Normalize(area.Name)), cs)
          });
          // The Tag link is what the selection properties, Find, DelArea and both filters read
          // back.
          row.Tag = area;
          row.Editable = false; // Запрещаем редактировать
          // Each loaded row goes into both the visible model and mBuffor, which holds every loaded
          // row in load order while the model holds only those passing the current filter.
          this.TableModel.Rows.Add(row);

          // Добавляем в бувфер
          mBuffor.Add(row);
        }
      }
      catch(Exception exc)
      {
        // Errors are logged, not rethrown; rows added before the failure stay in the list.
        Log.Log(Log.LogLevel.Error, exc);
      }
      finally
      {
        this.EndUpdate();
        // Called after EndUpdate so the row count used for the scroll bar check is final.
        RecalcColumnSize();
      }
    }

    //****************************************************************
    // Зона найдена
    //****************************************************************
    public bool Find(int idArea)
    {
      // Only visible rows are searched, so an area hidden by Filter returns false although it is
      // still in the buffer.
      foreach (XPTable.Models.Row row in this.TableModel.Rows)
      {
        BaseArea area = row.Tag as BaseArea;
        if (area != null)
        {
          if (area.IdArea.Value == idArea)
            return true;
        }
      }

      return false;
    }

    //****************************************************************
    // добавить зону
    //****************************************************************
    public void AddArea(BaseArea area)
    {
      if (area != null)
      {
        if (!area.IdArea.IsNull)
        {
          // An area whose id is already in the list, shown or filtered out, is not added again, so each id appears at most once.
          if (BufferIndexOf(area.IdArea.Value) >= 0)
            return; // Зона уже есть в списке не добаляем
        }
      }

      // The new row is appended to both the visible model and the buffer whatever filter is in
      // force.
      this.BeginUpdate();

      try
      {
        // Стили для текста
        XPTable.Models.CellStyle cs = new XPTable.Models.CellStyle();
        cs.WordWrap = true;

        XPTable.Models.Row row = new XPTable.Models.Row();
        // Same cell layout as in RefreshList, so added rows look like loaded ones.
        row.Cells.AddRange(new Cell[]
          { 
            new Cell(string.Format("<p wrap='WORD'><b>{1}</b><br/><font color='gray'>{0}: </font></p>", 
              string.Format("{0}; {1}", string.Format("#{0:00000}", area.IdArea.Value), GMarkupLabel.Normalize(area.Info)),
              GMarkupLabel.Normalize(area.Name)), cs)
          });
        row.Tag = area;
        row.Editable = false; // Запрещаем редактировать
        this.TableModel.Rows.Add(row);

        // Добавляем в бувфер
        mBuffor.Add(row);
      }
      catch (Exception exc)
      {
        // Errors are logged, not rethrown.
        Log.Log(Log.LogLevel.Error, exc);
      }
      finally
      {
        this.EndUpdate();
        RecalcColumnSize();
      }
    }

    //****************************************************************
    // Удалить зону
    //****************************************************************
    public void DelArea(BaseArea area)
    {
      if (area != null)
      {
        if (!area.IdArea.IsNull)
        {
          if (BufferIndexOf(area.IdArea.Value) < 0)
            return; // Зоны нет в таблице удалять не нужно
        }
      }

      // Returns when the area or its id is null, or, per the check above, when the id is not in
      // the buffer.
      if (area == null || area.IdArea.IsNull)
        return;

      int area_id = area.IdArea.Value;
      this.BeginUpdate();
      int count = this.TableModel.Rows.Count;
      for (int i = 0; i < count; i++)
      {
        XPTable.Models.Row row = this.TableModel.Rows[i];

        BaseArea found = row.Tag as BaseArea;
        if (found != null)
        {
          if (found.IdArea.Value == area_id)
          {
            // The selection is cleared before removal, and the loop stops at the first visible row
            // with the id.
            this.TableModel.Selections.Clear();
            this.TableModel.Rows.RemoveAt(i);

            // Удаляем из буфера
            mBuffor.Remove(row);
            break;
          }
        }
      }
      // Удаляем из буфера скрытую фильтром строку
      int buf_index = BufferIndexOf(area_id);
      // When the row was hidden by the filter the loop found nothing, so it is dropped from the
      // buffer here; when it was already removed above, BufferIndexOf gives -1.
      if (buf_index >= 0)
        mBuffor.RemoveAt(buf_index);
      this.EndUpdate();
      RecalcColumnSize();
    }

    /// <summary>
    /// Linear search of the buffer by area id, returning the buffer position or -1; rows without a
    /// BaseArea Tag are skipped.
    /// </summary>
    private int BufferIndexOf(int idArea)
    {
      for (int i = 0; i < mBuffor.Count; i++)
      {
        BaseArea area = mBuffor[i].Tag as BaseArea;
        if (area != null && area.IdArea.Value == idArea)
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Empties both the visible model and the buffer; RecalcColumnSize is not called here.
    /// </summary>
    public void ClearList()
    {
      this.BeginUpdate();
      this.TableModel.Clear();
      // Чистим буфер
      mBuffor.Clear();
      this.EndUpdate();
    }

    /// <summary>
    /// Name and Info are lowered but Contains is case-sensitive, so the caller must pass the mask
    /// in lower case; mask depot matches Info Main Depot, while Depot does not.
    /// </summary>
    public void Filter(string mask)
    {
      this.BeginUpdate();
      this.TableModel.Clear();

      // An empty mask restores every buffered row in buffer order, including rows without a
      // BaseArea, which a non-empty mask drops.
      if (mask.Length > 0)
      {
        foreach (XPTable.Models.Row row in mBuffor)
        {
          BaseArea area = row.Tag as BaseArea;
          if (area != null)
          {
            if (area.Name.ToLower().Contains(mask))
            {
              this.TableModel.Rows.Add(row);
            }
            else if (area.Info.ToLower().Contains(mask))
            {
              this.TableModel.Rows.Add(row);
            }
            else
            {
              // Не добавляем
            }
          }
          else
          {
            // Неправильные данные ошибка ???
            // Не добавляем
          }
        }
      }
      else
      {
        // Без фильтра
        foreach (XPTable.Models.Row row in mBuffor)
        {
          this.TableModel.Rows.Add(row);
        }
      }
      this.EndUpdate();
      RecalcColumnSize(); 
    }

    //****************************************************************
    // С фильтром из массива
    //****************************************************************
    public void Filter(System.Collections.Generic.List<int> lst, string mask)
    {
      this.BeginUpdate();
      this.TableModel.Clear();

      if (mask.Length > 0)
      {
        foreach (XPTable.Models.Row row in mBuffor)
        {
          BaseArea area = row.Tag as BaseArea;
          if (area != null)
          {
            if (lst.Contains(area.IdArea.Value))
            {
              if (area.Name.ToLower().Contains(mask))
              {
                this.TableModel.Rows.Add(row);
              }
              else if (area.Info.ToLower().Contains(mask))
              {
                this.TableModel.Rows.Add(row);
              }
              else
              {
                // Не добавляем
              }
            }
            else
            {
              // Не добавляем
            }
          }
          else
          {
            // Неправильные данные ошибка ???
            // Не добавляем
          }
        }
      }
      else
      {
        // Внешний фильтр
        foreach (XPTable.Models.Row row in mBuffor)
        {
          // With an empty mask the list of ids is the only filter.
          BaseArea area = row.Tag as BaseArea;
          if (area != null)
          {
            if (lst.Contains(area.IdArea.Value))
              this.TableModel.Rows.Add(row);
          }
        }
      }
      this.EndUpdate();
      RecalcColumnSize();
    }

    //****************************************************************
    // Перерасчет колонок
    //****************************************************************
    private void RecalcColumnSize()
    {
      // The column fills the client width less 4 pixels, and less the scroll bar width when rows
      // overflow; at height 369 and RowHeight 32, integer division gives 11 rows that fit, so a
      // 12th row narrows the column.
      if (textColumn1 != null)
      {
        textColumn1.Width = this.ClientSize.Width - 4;
        if ((this.ClientSize.Height / TableModelObj.RowHeight) < TableModelObj.Rows.Count)
        {
          textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
        }
      }
    }

    //****************************************************************
    // Событие изменения размеров
    //****************************************************************
    private void TableObjects_Resize(object sender, System.EventArgs e)
    {
      // Keeps the column fitted whenever the control is resized.
      RecalcColumnSize();
    }

    //****************************************************************
    // Internals
    //****************************************************************
    protected override void Dispose(bool disposing)
    {
      // Releases designer components before the base table is disposed.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region "Windows Form Designer generated code"

    /// <summary>
    /// Designer-built setup: one column, row height 32 (which RecalcColumnSize divides by), a
    /// placeholder row, hidden header and full-row selection.
    /// </summary>
    private void InitializeComponent()
    {
      XPTable.Models.Row row1 = new XPTable.Models.Row();
      this.ColumnModelObj = new XPTable.Models.ColumnModel();
      this.textColumn1 = new XPTable.Models.TextColumn();
      this.TableModelObj = new XPTable.Models.TableModel();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // ColumnModelObj
      // 
      this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1});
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
      // AreasList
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
      this.Resize += new System.EventHandler(this.TableObjects_Resize);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
