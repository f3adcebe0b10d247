/*
 * A WinForms control that lets the user pick one or more delimited text files, parses each into
 * rows of string cells, and lists each one with a status icon, a column count and a record count.
 * Each file gets an ImportFileInfo, kept in its list item's Tag, with a flag of Ok, NotCompatible
 * or Error. ReadData merges the listed files into one table that keeps only the first file's
 * header row. SaveChanges(filter, list) walks the files in the same order, copies edited
 * ImportRecord values into the matching cells and, after the user confirms, rewrites the changed
 * files. Init fills the image list, and AddToList uses the ImportFlag value as the icon index.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace Torlafen.RoutePlanning.Sollenia
{
    internal class ImportSourceCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Set to true whenever a file is added or removed, and exposed through FileChanged.
        /// Nothing in this class resets it except that setter.
        /// </summary>
        private bool mChanged = false;

        private IContainer components;
        private OpenFileDialog OpenFileDlg;
        private ListView LvFiles;
        private Button BtnAdd;
        private Label LListInfo;
        private Button BtnDel;
        private DevComponents.DotNetBar.LabelX LLegOk;
        private ColumnHeader ColFileName;
        private DevComponents.DotNetBar.LabelX LLegNotCompatible;
        private DevComponents.DotNetBar.LabelX LLegError;
        private ColumnHeader ColColCount;
        private ColumnHeader ColRowCount;
        private ImageList StateImage;

        public ImportSourceCanv()
        {
            InitializeComponent();
            Localize();
        }

        #region ILocalizable
        public void Localize()
        {
        }
        #endregion

        /// <summary>
        /// The state images are added in the order Ok, NotCompatible, Error so that each image's
        /// index equals the matching ImportFlag value that AddToList casts to an index.
        /// </summary>
        public void Init()
        {
            BtnAdd.Image = Torlafen.ResData.Properties.Resources.Add16;
            BtnDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
            LLegOk.Image = Torlafen.ResData.Properties.Resources.OKCircle16;
            LLegNotCompatible.Image = Torlafen.ResData.Properties.Resources.WaitCircle16;
            LLegError.Image = Torlafen.ResData.Properties.Resources.ErrorCircle16;

            this.StateImage.Images.Add(Torlafen.ResData.Properties.Resources.OKCircle16);
            this.StateImage.Images.Add(Torlafen.ResData.Properties.Resources.WaitCircle16);
            this.StateImage.Images.Add(Torlafen.ResData.Properties.Resources.ErrorCircle16);
        }

        #region Button events
        /// <summary>
        /// mChanged becomes true after any confirmed dialog, even when every chosen file was
        /// already listed and LoadFiles skipped it.
        /// </summary>
        private void OnBtnAddClick(object sender, EventArgs e)
        {
            if (OpenFileDlg.ShowDialog() != DialogResult.OK)
                return;

            LoadFiles(OpenFileDlg.FileNames);
            mChanged = true;
        }

        private void OnBtnDelClick(object sender, EventArgs e)
        {
            // The list view is single-select, so this only rejects the case where nothing is
            // selected.
            if (LvFiles.SelectedItems.Count != 1)
                return;

            LvFiles.Items.RemoveAt(LvFiles.SelectedIndices[0]);
            mChanged = true;
        }
        #endregion

        /// <summary>
        /// Paths already in the list are skipped. Only files that parsed as Ok are checked against
        /// the others. Every new file is listed, including failed ones, so the user can see its
        /// status.
        /// </summary>
        private void LoadFiles(string[] files)
        {
            foreach (string fName in files)
            {
                if (FileExist(fName))
                    continue;

                ImportFileInfo info = LoadFile(fName);

                if (info.Flag == ImportFileInfo.ImportFlag.Ok)
                    CompareWithExist(info);

                AddToList(info);
            }
        }

        /// <summary>
        /// Each line is split on ';' first, then on tab, then on commas outside double quotes; the
        /// first separator that yields more than one field is used for that line. The first row
        /// sets the width that every later row must match.
        /// </summary>
        private ImportFileInfo LoadFile(string fName)
        {
            ImportFileInfo info = new ImportFileInfo();
            info.FileName = fName;
            StreamReader Sr = null;

            try
            {
                Sr = new StreamReader(fName, Encoding.Default);

                while (!Sr.EndOfStream)
                {
                    string line = Sr.ReadLine();
                    // Split the ';'
                    string[] values = line.Split(';');

                    if (values.Length <= 1)
                    { // Maybe '\t' like Excel
                        values = line.Split('\t');
                        
                        if (values.Length <= 1)
                        { // Maybe this file was searialized in special way
                            values = OtherSplit(line, ',');
                            
                            // A line that splits into a single field, such as a blank trailing
                            // line, ends reading without flagging an error. The rows read so far
                            // are kept.
                            if (values.Length <= 1)
                                break;
                        }
                    }

                    // Example: the header "a;b;c" gives 3 fields; a later line "x\ty" gives 2, so
                    // the file becomes Error and reading stops.
                    if (info.Values.Count > 0 && info.Values[0].Count != values.Length)
                    {
                        info.Flag = ImportFileInfo.ImportFlag.Error;
                        break;
                    }

                    List<string> row = new List<string>(values);
                    info.Values.Add(row);
                }

                Sr.Close();
                Sr = null;
                // At least a header row and one data row are required.
                if (info.Values.Count < 2) // Empty file should be an error
                    info.Flag = ImportFileInfo.ImportFlag.Error;
            }
            catch (Exception Ex)
            {
                // The flag becomes Error, but any rows read before the exception stay in Values.
                TorlafenMessageBox.Show(Ex.Message, LC.Localizer["FleetMgr.FileParseFail"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                info.Flag = ImportFileInfo.ImportFlag.Error;
            }
            finally
            {
                if (Sr != null)
                    Sr.Close();
            }

            return info;
        }

        /// <summary>
        /// Paths are compared as exact strings, so the same file reached through a different
        /// spelling or letter case is treated as a new file.
        /// </summary>
        private bool FileExist(string fName)
        {
            foreach (ListViewItem Lvi in LvFiles.Items)
            {
                ImportFileInfo info = Lvi.Tag as ImportFileInfo;
                if (info.FileName == fName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A file that does not match the column count of any listed Ok file becomes NotCompatible.
        /// As a result, all Ok files in the list share one width. Example: a listed Ok file has 15
        /// columns; a new 15-column file stays Ok, while a new 14-column file becomes
        /// NotCompatible.
        /// </summary>
        private void CompareWithExist(ImportFileInfo info)
        {
            foreach (ListViewItem Lvi in LvFiles.Items)
            {
                ImportFileInfo info2 = Lvi.Tag as ImportFileInfo;
                if (info2.Flag != ImportFileInfo.ImportFlag.Ok)
                    continue;

                if (info2.Values[0].Count != info.Values[0].Count)
                {
                    info.Flag = ImportFileInfo.ImportFlag.NotCompatible;
                    break;
                }
            }

            if ((info.Flag == ImportFileInfo.ImportFlag.Ok) && (info.Values[0].Count < 14))
                info.Flag = ImportFileInfo.ImportFlag.NotCompatible; // Brak obsługiwanych pól
        }

        /// <summary>
        /// The column count comes from the header row, and the record count excludes that header. A
        /// file with no rows shows a blank column count and 0 records.
        /// </summary>
        private void AddToList(ImportFileInfo info)
        {
            ListViewItem lvi = LvFiles.Items.Add(info.FileName);

            if (info.Values.Count > 0)
            {
                lvi.SubItems.Add(info.Values[0].Count.ToString());
                lvi.SubItems.Add((info.Values.Count - 1).ToString());
            }
            else
            {
                lvi.SubItems.Add("");
                lvi.SubItems.Add(info.Values.Count.ToString());
            }

            lvi.ImageIndex = (int)info.Flag;
            lvi.Tag = info;
        }

        /// <summary>
        /// Splits on ch only outside double quotes, and the quotes themselves are kept in the
        /// values. Example: `"a,b",c` gives [`"a,b"`, `c`]; `a,,b,` gives ["a", "", "b"], because a
        /// trailing separator adds no empty last item.
        /// </summary>
        private string[] OtherSplit(string str, char ch)
        {
            List<string> results = new List<string>();

            int pos = 0;
            bool quote = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '"')
                    quote = !quote;
                else if (!quote && str[i] == ch)
                {
                    string value = "";
                    if (i - pos > 0)
                        value = str.Substring(pos, i - pos);

                    pos = i + 1;
                    results.Add(value);
                }
            }

            if (pos < str.Length) // Copy last item
            {
                string value = str.Substring(pos, str.Length - pos);
                results.Add(value);
            }

            return results.ToArray();
        }

        /// <summary>
        /// Files are merged in list order: the first file adds its header and data rows, and later
        /// files add only their data rows. Example: A with a header and 3 rows plus B with a header
        /// and 2 rows gives 6 rows.
        /// </summary>
        internal bool ReadData(List<List<string>> values)
        {
            #region Check
            if (LvFiles.Items.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoImportFile"],
                    LC.Localizer["RoutePlan.Import"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            #endregion

            values.Clear();
            bool error = false;
            foreach(ListViewItem lvi in this.LvFiles.Items)
            {
                ImportFileInfo info = (ImportFileInfo)lvi.Tag;
                // Merging stops at the first file that is not Ok or has no data rows. Files after
                // it are not merged, even if they are Ok.
                if (info.Flag != ImportFileInfo.ImportFlag.Ok || info.Values.Count <= 1)
                {
                    error = true;
                    break;
                }

                if (values.Count == 0)
                    values.AddRange(info.Values);
                else
                    values.AddRange(info.Values.GetRange(1, info.Values.Count - 1));
            }

            // If the user answers Yes, the import continues with the rows merged before the bad
            // file.
            if (error && TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OneErrorFile"],
                LC.Localizer["RoutePlan.Import"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
                return false;

            if (values.Count <= 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoImportData"],
                    LC.Localizer["RoutePlan.Import"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// n is the 1-based record number across files, in the same order and with the same stop
        /// rule that ReadData used. The entry list[n-1] must carry RecordNumber n, or an exception
        /// is thrown. Example: if A has 3 data rows, B's first data row is record 4, found at
        /// list[3].
        /// </summary>
        internal bool SaveChanges(ImportFilter filter, List<ImportRecord> list)
        {
            int n = 1;
            bool changed = false;
            foreach (ListViewItem lvi in this.LvFiles.Items)
            {
                ImportFileInfo info = (ImportFileInfo)lvi.Tag;
                if (info.Flag != ImportFileInfo.ImportFlag.Ok)
                    break;

                if (info.Values.Count <= 1) // Puste pliki nie są brane pod uwagę
                    break;

                for (int i = 1; i < info.Values.Count; i++, n++)
                {
                    List<string> row = info.Values[i];
                    ImportRecord rcd = list[n-1];
                    if (rcd.RecordNumber != n)
                        throw new Exception("Invalid record number");

                    if (rcd.Changed)
                    {
                        // Only the low 32 bits are kept, so a negative value such as -1 is written
                        // as 4294967295.
                        row[filter.ClientID] = (rcd.ForeignID & 0xFFFFFFFFL).ToString();
                        row[filter.Name] = rcd.Name;
                        row[filter.ShortName] = rcd.ShortName;
                        row[filter.Seller] = rcd.Seller;
                        row[filter.City] = rcd.City;
                        row[filter.PostCode] = rcd.PostCode;
                        row[filter.Street] = rcd.Street;
                        row[filter.StreetNumber] = rcd.StreetNumber;
                        // Days holds Monday through Saturday at indexes 0 to 5; there is no Sunday
                        // column.
                        row[filter.Monday] = rcd.Days[0].ToString();
                        row[filter.Tuesday] = rcd.Days[1].ToString();
                        row[filter.Wednesday] = rcd.Days[2].ToString();
                        row[filter.Thursday] = rcd.Days[3].ToString();
                        row[filter.Friday] = rcd.Days[4].ToString();
                        row[filter.Saturday] = rcd.Days[5].ToString();
                        changed = true;
                        info.Changed = true;
                    }
                }
            }

            if (changed)
            {
                // Answering No still returns true. The edited cells stay in memory, but no file is
                // rewritten.
                if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ImportSaveChangesQuery"],
                    LC.Localizer["RoutePlan.Import"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
                    return true;

                return SaveChanges();
            }

            return true;
        }

        /// <summary>
        /// Only files whose Changed flag is set are rewritten, and FileMode.Create replaces each
        /// file's whole contents. On the first failure the error is logged and shown, files already
        /// written stay written, and the result is false. Changed flags are not cleared here.
        /// </summary>
        private bool SaveChanges()
        {
            bool ok = true;
            foreach (ListViewItem lvi in this.LvFiles.Items)
            {
                ImportFileInfo info = (ImportFileInfo)lvi.Tag;
                if (!info.Changed)
                    continue;

                StreamWriter Sw = null;
                try
                {
                    Sw = new StreamWriter(new FileStream(info.FileName, FileMode.Create, FileAccess.Write, FileShare.Read), Encoding.Default);
                    StringBuilder sb = new StringBuilder();
                    foreach (List<string> row in info.Values)
                    {
                        // The builder is reused for every row, so it is emptied first.
                        sb.Length = 0;
                        for (int i = 0; i < row.Count; i++)
                        {
                            // Every cell is quoted and joined with ';', whatever separator the
                            // file was read with. A tab- or comma-separated file is therefore
                            // written back separated by semicolons.
                            if (i < row.Count - 1)
                                sb.AppendFormat("{0};", QuoteValue(row[i]));
                            else
                                sb.AppendFormat("{0}", QuoteValue(row[i]));
                        }

                        Sw.WriteLine(sb.ToString());
                    }

                    Sw.Close();
                    Sw = null;
                }
                catch (Exception Ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, Ex);
                    TorlafenMessageBox.Show(String.Format(LC.Localizer["RoutePlan.ImportSaveChangesError"], Path.GetFileNameWithoutExtension(info.FileName)),
                        LC.Localizer["RoutePlan.Import"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    ok = false;
                    break;
                }
                finally
                {
                    if (Sw != null)
                        Sw.Close();
                }
            }

            return ok;
        }

        /// <summary>
        /// Wraps a value in quotes. A value that is already wrapped in quotes, as read from the
        /// file, is unwrapped first so it is not quoted twice.
        /// </summary>
        private static string QuoteValue(string value)
        {
            // A null cell is written as an empty quoted value. Example: the cell `"abc"` as read
            // is unwrapped to `abc` and written back as `"abc"`.
            if (value == null)
                value = "";
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                value = value.Substring(1, value.Length - 2);
            return "\"" + value + "\"";
        }

        #region ICanvas Members

        /// <summary>
        /// The same flag is set by the add and delete buttons.
        /// </summary>
        public bool FileChanged
        {
            get { return mChanged; }
            set { mChanged = value; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.LvFiles = new System.Windows.Forms.ListView();
            this.ColFileName = new System.Windows.Forms.ColumnHeader();
            this.ColColCount = new System.Windows.Forms.ColumnHeader();
            this.ColRowCount = new System.Windows.Forms.ColumnHeader();
            this.StateImage = new System.Windows.Forms.ImageList(this.components);
            this.BtnAdd = new System.Windows.Forms.Button();
            this.LListInfo = new System.Windows.Forms.Label();
            this.BtnDel = new System.Windows.Forms.Button();
            this.LLegOk = new DevComponents.DotNetBar.LabelX();
            this.LLegNotCompatible = new DevComponents.DotNetBar.LabelX();
            this.LLegError = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // OpenFileDlg
            // 
            this.OpenFileDlg.DefaultExt = "*.csv";
            this.OpenFileDlg.Filter = "Plik trasówki (*.csv)|*.csv|Plik tekstowy (*.txt)|*.txt";
            this.OpenFileDlg.Multiselect = true;
            this.OpenFileDlg.Title = "Wybierz plik(i) trasówek do importu";
            // 
            // LvFiles
            // 
            this.LvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.LvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.ColFileName,
                this.ColColCount,
                this.ColRowCount});
            this.LvFiles.FullRowSelect = true;
            this.LvFiles.GridLines = true;
            this.LvFiles.HideSelection = false;
            this.LvFiles.Location = new System.Drawing.Point(3, 25);
            this.LvFiles.MultiSelect = false;
            this.LvFiles.Name = "LvFiles";
            this.LvFiles.Size = new System.Drawing.Size(651, 188);
            this.LvFiles.SmallImageList = this.StateImage;
            this.LvFiles.TabIndex = 0;
            this.LvFiles.UseCompatibleStateImageBehavior = false;
            this.LvFiles.View = System.Windows.Forms.View.Details;
            // 
            // ColFileName
            // 
            this.ColFileName.Text = "Nazwa pliku";
            this.ColFileName.Width = 475;
            // 
            // ColColCount
            // 
            this.ColColCount.Text = "Kolumn";
            this.ColColCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColColCount.Width = 75;
            // 
            // ColRowCount
            // 
            this.ColRowCount.Text = "Rekordów";
            this.ColRowCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColRowCount.Width = 70;
            // 
            // StateImage
            // 
            this.StateImage.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.StateImage.ImageSize = new System.Drawing.Size(16, 16);
            this.StateImage.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BtnAdd
            // 
            this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAdd.Location = new System.Drawing.Point(660, 25);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(24, 24);
            this.BtnAdd.TabIndex = 1;
            this.BtnAdd.UseVisualStyleBackColor = true;
            this.BtnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // LListInfo
            // 
            this.LListInfo.AutoSize = true;
            this.LListInfo.Location = new System.Drawing.Point(3, 9);
            this.LListInfo.Name = "LListInfo";
            this.LListInfo.Size = new System.Drawing.Size(129, 13);
            this.LListInfo.TabIndex = 2;
            this.LListInfo.Text = "Lista plików z trasówkami:";
            // 
            // BtnDel
            // 
            this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDel.Location = new System.Drawing.Point(660, 55);
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new System.Drawing.Size(24, 24);
            this.BtnDel.TabIndex = 3;
            this.BtnDel.UseVisualStyleBackColor = true;
            this.BtnDel.Click += new System.EventHandler(this.OnBtnDelClick);
            // 
            // LLegOk
            // 
            this.LLegOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LLegOk.BackgroundStyle.Class = "";
            this.LLegOk.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LLegOk.Location = new System.Drawing.Point(3, 219);
            this.LLegOk.Name = "LLegOk";
            this.LLegOk.Size = new System.Drawing.Size(75, 23);
            this.LLegOk.TabIndex = 4;
            this.LLegOk.Text = " Plik OK";
            // 
            // LLegNotCompatible
            // 
            this.LLegNotCompatible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LLegNotCompatible.BackgroundStyle.Class = "";
            this.LLegNotCompatible.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LLegNotCompatible.Location = new System.Drawing.Point(115, 219);
            this.LLegNotCompatible.Name = "LLegNotCompatible";
            this.LLegNotCompatible.Size = new System.Drawing.Size(99, 23);
            this.LLegNotCompatible.TabIndex = 5;
            this.LLegNotCompatible.Text = " Nie kompatybilny";
            // 
            // LLegError
            // 
            this.LLegError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LLegError.BackgroundStyle.Class = "";
            this.LLegError.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LLegError.Location = new System.Drawing.Point(274, 219);
            this.LLegError.Name = "LLegError";
            this.LLegError.Size = new System.Drawing.Size(90, 23);
            this.LLegError.TabIndex = 6;
            this.LLegError.Text = " Plik błędny";
            // 
            // ImportSourceCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LLegError);
            this.Controls.Add(this.LLegNotCompatible);
            this.Controls.Add(this.LLegOk);
            this.Controls.Add(this.BtnDel);
            this.Controls.Add(this.LListInfo);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.LvFiles);
            this.Name = "ImportSourceCanv";
            this.Size = new System.Drawing.Size(696, 248);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region ImportFileInfo class
        /// <summary>
        /// Holds the parsed contents and state of one listed file. Values[0] is the header row, and
        /// the rows after it are the data records.
        /// </summary>
        class ImportFileInfo
        {
            /// <summary>
            /// The order of these values must stay in step with the image order in Init, because
            /// AddToList uses (int)Flag as the icon index.
            /// </summary>
            public enum ImportFlag
            {
                Ok,
                NotCompatible,
                Error
            }

            public ImportFlag Flag = ImportFlag.Ok;
            /// <summary>
            /// Set by SaveChanges(filter, list) when any of this file's rows receives edited
            /// values, and used by SaveChanges() to choose which files to rewrite.
            /// </summary>
            public bool Changed = false;
            public List<List<string>> Values = new List<List<string>>();
            public string FileName = "";
        }
        #endregion

        #region ICanvas interface methods
        /// <summary>
        /// An explicit interface implementation that forwards the interface's Name to the control's
        /// own Name.
        /// </summary>
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion
    }
}
