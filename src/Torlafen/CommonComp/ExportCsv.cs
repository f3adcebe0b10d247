/*
 * Writes the contents of grid and list controls to semicolon-separated text files that begin with
 * a UTF-8 byte order mark. Each ExportToCsv overload first calls Utf8Bom, which creates or
 * truncates the file and writes only the three signature bytes. The overload then reopens the file
 * in append mode and writes a quoted header line followed by one line per row. Field text comes
 * from GetText, which quotes strings and dates and doubles embedded quotes, while WriteCsvHeader
 * does the same for column titles. The grid overloads skip hidden columns; the ListView overload
 * writes every column.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Torlafen.Kernel;
using XPTable.Models;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CommonComp
{
    public class ExportCsv
    {
        /// <summary>
        /// Exports a DataGridViewX: visible columns in the order of the Columns collection, then
        /// every row of tab.Rows, with each cell rendered according to its cell type and its
        /// column's DefaultCellStyle.
        /// </summary>
        public static void ExportToCsv(DataGridViewX tab, string outPath)
        {
            // Must run before the append-mode open below, because it truncates any existing file;
            // in the other order the file would be left holding only the signature.
            Utf8Bom(outPath);

            using (FileStream fsSource = System.IO.File.Open(outPath, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fsSource))
                {
                    // first suppresses the separator before the first written field; it is reset
                    // for each row so no line starts with a semicolon.
                    bool first = true;
                    foreach (DataGridViewColumn col in tab.Columns)
                    {
                        if (col.Visible == false)
                        {
                            continue;
                        }

                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            sw.Write(";");
                        }

                        // A null HeaderText falls back to the column name; WriteCsvHeader writes
                        // nothing for a null title, which leaves an empty field.
                        WriteCsvHeader(sw, col.HeaderText ?? col.Name);
                    }

                    foreach (DataGridViewRow row in tab.Rows)
                    {
                        // Each row begins with a line break, which also ends the header line, so
                        // the file has no trailing newline after the last row.
                        sw.WriteLine();

                        first = true;
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            DataGridViewColumn column = cell.OwningColumn;
                            // Visibility is checked through the cell's owning column, so row
                            // fields stay aligned with the header, which skipped the same columns.
                            if (column.Visible == false)
                            {
                                continue;
                            }

                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                sw.Write(";");
                            }

                            object value = cell.Value;
                            string writeString = string.Empty;
                            try
                            {
                                if (value != null)
                                {
                                    if (cell is DataGridViewProgressBarXCell && value is int)
                                    {
                                        DataGridViewProgressBarXColumn pColumn = column as DataGridViewProgressBarXColumn;
                                        int progress = (int)value;
                                        // The column maximum selects the scale: with Maximum 10000
                                        // a value of 4567 becomes 45.67%, and with Maximum 1000 a
                                        // value of 456 becomes 45.6%. The number uses the current
                                        // culture's decimal separator and is not quoted.
                                        if (pColumn.Maximum > 100)
                                        {
                                            writeString = (((double)progress)/100).ToString("F2") + "%";
                                        }
                                        else
                                        {
                                            writeString = (((double)progress)/10).ToString("F1") + "%";
                                        }
                                    }
                                    else if (cell is DataGridViewImageCell)
                                    {
                                        // Image cells export their Tag text; a null Tag throws,
                                        // and the catch below then writes an empty field.
                                        writeString = cell.Tag.ToString();
                                    }
                                    else
                                    {
                                        // Other values go through GetText with the column's
                                        // default style, so the format string and provider set on
                                        // the column shape numbers and dates.
                                        writeString = GetText(value, column.DefaultCellStyle.Format, column.DefaultCellStyle.FormatProvider);
                                    }
                                }
                            }
                            catch
                            {
                                // Any formatting failure degrades to an empty field rather than
                                // aborting the export.
                                writeString = string.Empty;
                            }

                            sw.Write(writeString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports an XPTable-based BrwsTableDs: the visible columns of the column model, then
        /// every row of the table model, with cells read by column position.
        /// </summary>
        public static void ExportToCsv(BrwsTableDs tab, string outPath)
        {
            Utf8Bom(outPath);

            using (FileStream fsSource = System.IO.File.Open(outPath, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fsSource))
                {
                    bool first = true;
                    foreach (Column col in tab.ColumnModel.Columns)
                    {
                        if (col.Visible == false)
                        {
                            continue;
                        }

                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            sw.Write(";");
                        }

                        WriteCsvHeader(sw, col.Text);
                    }

                    ColumnCollection collection = tab.ColumnModel.Columns;
                    foreach (Row row in tab.TableModel.Rows)
                    {
                        sw.WriteLine();

                        first = true;
                        // row.Cells is indexed by the column's position in the model, so each
                        // row's cells are expected to line up with the model's columns, hidden
                        // ones included.
                        for (int i = 0; i < collection.Count; i++)
                        {
                            if (collection[i].Visible == false)
                            {
                                continue;
                            }

                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                sw.Write(";");
                            }

                            // Cell data is preferred over display text; Text is only consulted
                            // when data is null or formatting throws.
                            Cell cell = row.Cells[i];
                            object value = cell.Data;
                            string writeString = string.Empty;
                            if (value != null)
                            {
                                try
                                {
                                    if (collection[i] is TimeSpanColumn)
                                    {
                                        if (value is int)
                                        {
                                            // Integer data in a TimeSpanColumn is passed to
                                            // AGS.TimeSpanFormat and the result is quoted.
                                            writeString = "\"" + AGS.TimeSpanFormat((int)value, true, false) + "\"";
                                        }
                                        else if (value is double)
                                        {
                                            // Double data is truncated toward zero before
                                            // formatting, so 90.7 is treated as 90.
                                            writeString = "\"" + AGS.TimeSpanFormat((int)(double)value, true, false) + "\"";
                                        }
                                        else
                                        {
                                            if (value is DateTime)
                                            {
                                                // DateTime data is shifted to local time first;
                                                // GetText then quotes it using the column's Format.
                                                value = ((DateTime)value).ToLocalTime();
                                            }
                                            writeString = GetText(value, collection[i].Format, null);
                                        }
                                    }
                                    else
                                    {
                                        if (value is DateTime)
                                        {
                                            value = ((DateTime)value).ToLocalTime();
                                        }

                                        writeString = GetText(value, collection[i].Format, null);
                                    }

                                }
                                catch
                                {
                                    // If formatting throws, the cell's display text is used
                                    // instead, quoted with embedded quotes doubled.
                                    if (cell.Text != null)
                                    {
                                        writeString = "\"" + cell.Text.Replace("\"", "\"\"") + "\"";
                                    }
                                }
                            }
                            else
                            {
                                // Cells with no data fall back to their display text; when that is
                                // null too, the field is left empty.
                                if (cell.Text != null)
                                {
                                    writeString = "\"" + cell.Text.Replace("\"", "\"\"") + "\"";
                                }
                            }

                            sw.Write(writeString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same export as the two-argument BrwsTableDs overload, except that a cell with neither
        /// data nor display text takes its value from dataTable.
        /// </summary>
        public static void ExportToCsv(BrwsTableDs tab, DataTable dataTable, string outPath)
        {
            Utf8Bom(outPath);

            using (FileStream fsSource = System.IO.File.Open(outPath, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fsSource))
                {
                    bool first = true;
                    foreach (Column col in tab.ColumnModel.Columns)
                    {
                        if (col.Visible == false)
                        {
                            continue;
                        }

                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            sw.Write(";");
                        }

                        WriteCsvHeader(sw, col.Text);
                    }

                    ColumnCollection collection = tab.ColumnModel.Columns;
                    foreach (Row row in tab.TableModel.Rows)
                    {
                        sw.WriteLine();

                        first = true;
                        for (int i = 0; i < collection.Count; i++)
                        {
                            if (collection[i].Visible == false)
                            {
                                continue;
                            }

                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                sw.Write(";");
                            }

                            Cell cell = row.Cells[i];
                            object value = cell.Data;
                            string writeString = string.Empty;
                            if (value != null)
                            {
                                try
                                {
                                    if (collection[i] is TimeSpanColumn)
                                    {
                                        if (value is int)
                                        {
                                            writeString = "\"" + AGS.TimeSpanFormat((int)value, true, false) + "\"";
                                        }
                                        else if (value is double)
                                        {
                                            writeString = "\"" + AGS.TimeSpanFormat((int)(double)value, true, false) + "\"";
                                        }
                                        else
                                        {
                                            if (value is DateTime)
                                            {
                                                value = ((DateTime)value).ToLocalTime();
                                            }

                                            writeString = GetText(value, collection[i].Format, null);
                                        }
                                    }
                                    else
                                    {
                                        if (value is DateTime)
                                        {
                                            value = ((DateTime)value).ToLocalTime();
                                        }
                                        writeString = GetText(value, collection[i].Format, null);
                                    }

                                }
                                catch
                                {
                                    if (cell.Text != null)
                                    {
                                        writeString = "\"" + cell.Text.Replace("\"", "\"\"") + "\"";
                                    }
                                }
                            }
                            else
                            {
                                // Here an empty display text, not only a null one, triggers the
                                // DataTable fallback.
                                if (!string.IsNullOrEmpty(cell.Text))
                                {
                                    writeString = "\"" + cell.Text.Replace("\"", "\"\"") + "\"";
                                }
                                else
                                {
                                    // Rows beyond the DataTable's count are skipped; the separator
                                    // was already written, so the field stays empty and the
                                    // columns keep their alignment.
                                    if (row.Index >= dataTable.Rows.Count)
                                        continue;

                                    // The DataTable row is chosen by the table row's Index and the
                                    // item by the same position i used for the column model, so
                                    // both sources must share row and column order.
                                    object val = dataTable.Rows[row.Index].ItemArray[i];
                                    if (val == null)
                                        continue;
                                    // Values from the DataTable are written with plain ToString,
                                    // unquoted and unformatted.
                                    writeString = val.ToString();
                                }
                            }

                            sw.Write(writeString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports a ListView: every column header, then for each item all of its subitems, the
        /// first of which holds the item's own text; nothing is filtered by visibility.
        /// </summary>
        public static void ExportToCsv(System.Windows.Forms.ListView tab, string outPath)
        {
            Utf8Bom(outPath);

            using (FileStream fsSource = System.IO.File.Open(outPath, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fsSource))
                {
                    bool first = true;
                    foreach (ColumnHeader col in tab.Columns)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            sw.Write(";");
                        }
                        WriteCsvHeader(sw, col.Text);
                    }

                    foreach (ListViewItem item in tab.Items)
                    {
                        sw.WriteLine();

                        first = true;
                        // The number of fields on a line follows each item's SubItems count, so an
                        // item with fewer subitems than headers yields a shorter line.
                        foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                        {
                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                sw.Write(";");
                            }

                            string writeString = subItem.Text;
                            object value = subItem.Text;

                            if (value != null)
                            {
                                try
                                {
                                    // Text is routed through GetText, which strips tag-like
                                    // segments and quotes the result; an empty string yields an
                                    // empty field.
                                    writeString = GetText(value, "", null);
                                }
                                catch
                                {
                                    if (subItem.Text != null)
                                    {
                                        writeString = "\"" + subItem.Text.Replace("\"", "\"\"") + "\"";
                                    }
                                }
                            }
                            else
                            {
                                if (subItem.Text != null)
                                {
                                    writeString = "\"" + subItem.Text.Replace("\"", "\"\"") + "\"";
                                }
                            }

                            sw.Write(writeString );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a value to its field text. Null gives an empty string, strings and DateTime
        /// values are quoted, other IFormattable values use the given format and provider unquoted,
        /// bitmaps give an empty field, and anything else uses ToString.
        /// </summary>
        private static string GetText(object obj, string format, IFormatProvider fp)
        {
            if (obj == null)
            {
                return string.Empty;
            }

            if (obj is string)
            {
                string s = (string)obj;
                s.Trim();
                if (string.IsNullOrEmpty(s))
                    return string.Empty;
                // Segments enclosed in angle brackets, including ones spanning line breaks, are
                // removed, so markup in cell text does not reach the file; for example a<b>c
                // becomes ac.
                s = System.Text.RegularExpressions.Regex.Replace((string)obj, "<(.|\\n)*?>", string.Empty);
                // Quoting the field and doubling inner quotes keeps semicolons and quotes inside
                // one field: x"y becomes "x""y".
                return s = "\"" + s.Replace("\"", "\"\"") + "\"";
            }

            else if (obj is DateTime)
            {
                // Dates are quoted so a formatted date containing a semicolon stays one field; a
                // null or empty format gives the general pattern.
                return "\"" + ((DateTime)obj).ToString(format, fp) + "\"";
            }

            else if (obj is IFormattable)
            {
                // Numbers are written unquoted; with a null provider the current culture applies,
                // so the decimal separator follows the system settings.
                return ((IFormattable)obj).ToString(format, fp);
            }

            else if (obj is System.Drawing.Bitmap)
            {
                // Bitmaps produce an empty field instead of their type name.
                return "";
            }

            return obj.ToString();
        }

        private static void WriteCsvHeader(StreamWriter streamWriter, string header)
        {
            if (header == null)
            {
                return;
            }

            // CR LF pairs become spaces so the header stays on one line; quotes are doubled and
            // the title is wrapped in quotes.
            streamWriter.Write("\"" + header.Replace("\r\n", " ").Replace("\"", "\"\"") + "\"");
        }

        // guarantees UTF-8 BOM encoding
        private static void Utf8Bom(string outPath)
        {
            // FileMode.Create truncates an existing file, so every export starts with just the
            // three signature bytes; the exporters then append text after them, and their
            // StreamWriter's default UTF-8 encoding matches that signature.
            using (FileStream fileStream = File.Open(outPath, FileMode.Create, FileAccess.Write))
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
                {
                    byte[] utf8Signature = new byte[] { 0xEF, 0xBB, 0xBF };
                    binaryWriter.Write(utf8Signature);  // write the UTF-8 BOM encoding signature to the stream
                }
            }
        }
    }
}
