/*
 * First import step: the user picks a CSV or text file, LoadFile splits its lines into columns and
 * ShowStatistics shows the line and column counts. Separators are tried in turn (semicolon, tab,
 * then comma with double-quoted text kept together), and every line must have as many columns as
 * the first. ReadData later hands the rows to the caller, and FileChanged reports a successful
 * load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.IO;

namespace Torlafen.FleetMgr.Import
{
    partial class ImportSourceCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Set after each successful load; cleared only through the FileChanged setter.
        /// </summary>
        bool mChanged = false;
        List<List<string>> mValues = new List<List<string>>();

        public ImportSourceCanv()
        {
            InitializeComponent();
            Localize();
        }

        #region Localize
        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            LabelFileName.Text = LC.Localizer["FleetMgr.LabelFileName"];
            LabelFileInfo.Text = LC.Localizer["FleetMgr.LabelFileInfo"];
            LabelRecLines.Text = LC.Localizer["FleetMgr.LabelRecLines"];
            LabelRecCol.Text = LC.Localizer["FleetMgr.LabelRecColumnsCount"];
        }
        #endregion

        public void Init()
        {
        }

        #region Events

        /// <summary>
        /// The file name and statistics change only on success, but LoadFile empties the earlier
        /// rows even when it fails.
        /// </summary>
        void OnBtnChoseFileClick(object sender, EventArgs e)
        {
            if (OpenFileDlg.ShowDialog() != DialogResult.OK)
                return;

            if (LoadFile(OpenFileDlg.FileName))
            {
                TBoxFileName.Text = OpenFileDlg.FileName;
                ShowStatistics();
                mChanged = true;
            }
        }
        #endregion

        /// <summary>
        /// Returns false when the file cannot be read or when a line's column count differs from
        /// the first line's; the message names the 1-based line, e.g. a 4-column third line after a
        /// 5-column first line reports 3 and empties the rows.
        /// </summary>
        bool LoadFile(string fName)
        {
            bool res = true;

            mValues.Clear();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fName, System.Text.Encoding.Default);
                while(!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    string[] values = line.Split(new char[]{';'});
                    if (values.Length <= 1)
                        values = line.Split(new char[] { '\t' });
                    if (values.Length <= 1) // gdy nie znaleziono separatora, to spróbuj działającej na razie, sztywnej metody podstawienia
                        values = OtherSplit(line, ',');
                    // An empty line splits to one empty string for semicolon and tab and to no
                    // fields in OtherSplit, so it stops reading; the rows read so far are kept and
                    // the result stays true.
                    if (values.Length <= 1)   // nie znaleziono podziału, zakończ
                        break; ;
                    if (mValues.Count>0 && mValues[0].Count != values.Length)
                    {
                        res = false;
                        TorlafenMessageBox.Show(string.Format(LC.Localizer["FleetMgr.FileLineFail"], mValues.Count + 1), LC.Localizer["FleetMgr.FileParseFail"], MessageBoxButtons.OK, MessageBoxIconA.Warning);                        
                        mValues.Clear();
                        break;
                    }
                    List<string> strs = new List<string>(values);
                    mValues.Add(strs);
                }
                // Nulling sr after the normal close keeps the finally block from closing it again;
                // after an exception, finally does the closing.
                sr.Close();
                sr = null;
            }
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["FleetMgr.FileParseFail"], MessageBoxButtons.OK, MessageBoxIconA.Warning);                        
                res = false;
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }

            return res;
        }

        /// <summary>
        /// Splits on ch outside double quotes; each quote toggles that state and stays in the field
        /// text, and a trailing separator adds no last field. Example: a,"b,c",,d gives a, "b,c",
        /// an empty field and d.
        /// </summary>
        string[] OtherSplit(string str, char ch)
        {
            List<string> lst = new List<string>();
            int start = 0;
            bool cudz = false;

            for(int i=0;i<str.Length;i++)
            {
                if (str[i] == '"')
                    cudz = !cudz;
                else if (!cudz && str[i] == ch)
                {
                    string st = "";
                    if (i - start > 0)
                        st = str.Substring(start, i - start);
                    start = i + 1;
                    lst.Add(st);
                }
            }
            if( start < str.Length)
            {
                lst.Add(str.Substring(start,str.Length - start));
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Columns come from the first row, which LoadFile made every row match; the line count
        /// leaves that row out.
        /// </summary>
        void ShowStatistics()
        {
            int recLines = mValues.Count-1;
            int recCol = 0;
            if (mValues.Count>0)
                recCol = mValues[0].Count;

            LabelRecLines.Text = LC.Localizer["FleetMgr.LabelRecLines"] + ": " + recLines.ToString();
            LabelRecCol.Text = LC.Localizer["FleetMgr.LabelRecColumnsCount"] + ": " + recCol.ToString();
        }

        /// <summary>
        /// Needs a chosen file and at least one row; the caller's list receives the same row lists,
        /// not copies.
        /// </summary>
        internal bool ReadData(List<List<string>> values)
        {
            if (string.IsNullOrEmpty(TBoxFileName.Text))
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoImportFile"], LC.Localizer["FleetMgr.Import"], MessageBoxButtons.OK, MessageBoxIconA.Stop); 
                return false;
            }
            if (mValues.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoDataInFile"], LC.Localizer["FleetMgr.Import"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return false;
            }
            values.Clear();
            values.AddRange(mValues); 
            return true;
        }

        public bool FileChanged
        {
            get { return mChanged; }
            set { mChanged = value; }
        }
        #region ICanvas Members
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }
        #endregion
    }
}
