/*
 * Lets the user pick a CSV or text file, reads it into a table of string rows, and shows how many
 * records and columns it holds. OnBtnChoseFileClick opens the dialog and calls LoadFile, which
 * fills mValues. On success it records the path, calls ShowStatistics, and sets the changed flag.
 * Later, ReadData copies the rows to the caller, and IdByVin and ReplaceData report the two
 * radio-button choices. The first row is treated as a header: the record count leaves it out, but
 * ReadData passes it on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Cars.ImportCars
{
    public static class MyExtensionMethods
    {
        /// <summary>
        /// Only txt decides the outcome, and the DateTime the method is called on is not read. It
        /// tries the Const.KnownDateFormats patterns under the en-US culture, and on failure result
        /// is left as the default DateTime.
        /// </summary>
        public static bool TryParseExtra(this DateTime t, string txt, out DateTime result)
        {
            DateTime res;            
            result = new DateTime();
            bool done = DateTime.TryParseExact(txt, Const.KnownDateFormats, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), System.Globalization.DateTimeStyles.None, out res);
            if (done)
            {
                result = res;
            }
            return done;
        }
    }

    /// <summary>
    /// źródło importu danych
    /// </summary>
    internal class ImportSourceCanv : UserControl, ILocalizable, ICanvas
    {
        #region Składowe

        /// <summary>
        /// wartość dodawane do tablicy odczytane z pliku
        /// </summary>
        private List<List<string>> mValues = new List<List<string>>();
        /// <summary>
        /// Set to true after each successful load, and readable or resettable through FileChanged.
        /// </summary>
        private bool mChanged;

        #region Kontrolki

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button BtnChoseFile;
        private System.Windows.Forms.Label LabelFileName;
        private System.Windows.Forms.TextBox TBoxFileName;
        private System.Windows.Forms.OpenFileDialog OpenFileDlg;
        private System.Windows.Forms.Label LabelFileInfo;
        private System.Windows.Forms.Label LabelRecLines;
        private System.Windows.Forms.Label LabelRecCol;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton RBYes;
        private System.Windows.Forms.RadioButton RBNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton RBNrRej;
        private System.Windows.Forms.RadioButton RBVin;
        private System.Windows.Forms.Panel panel1;

        #endregion

        #endregion

        #region Konstruktory

        /// <summary>
        /// konstruktor
        /// </summary>
        public ImportSourceCanv()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to labels created there.
            Localize();
        }

        #endregion

        #region Interface ILocalizable

        /// <summary>
        /// lokalizacja kontrolki
        /// </summary>
        public void Localize()
        {
            // Without a localizer the designer texts are kept.
            if (LC.Localizer != null)
            {
                LabelFileName.Text = LC.Localizer["FleetMgr.LabelFileName"];
                LabelFileInfo.Text = LC.Localizer["FleetMgr.LabelFileInfo"];
                LabelRecLines.Text = LC.Localizer["FleetMgr.LabelRecLines"];
                LabelRecCol.Text = LC.Localizer["FleetMgr.LabelRecColumnsCount"];
            }
        }

        #endregion

        #region ICanvas

        /// <summary>
        /// inicjalizuje kontrolkę po stworzeniu
        /// </summary>
        public void Init()
        {


        }

        /// <summary>
        /// Explicit implementation that maps ICanvas.Name onto the control's own Name.
        /// </summary>
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion

        #region zdarzenia

        private void OnBtnChoseFileClick(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the earlier file name and rows untouched.
            if (OpenFileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The path is shown only after a successful load, so a non-empty TBoxFileName is what
            // ReadData takes as proof that a file was chosen.
            if (LoadFile(OpenFileDlg.FileName) == true)
            {
                TBoxFileName.Text = OpenFileDlg.FileName;
                ShowStatistics();
                mChanged = true;
            }
        }
        #endregion

        #region Methody prywatne

        /// <summary>
        /// wczytuje dane z pliku
        /// </summary>
        /// <param name="fName"></param>
        /// <returns></returns>
        private bool LoadFile(string fName)
        {
            // Rows are cleared at the start, so a new load never appends to an earlier file.
            bool res = true;
            mValues.Clear();
            System.IO.StreamReader sr = null;
            try
            {
                // odczytaj plik
                sr = new System.IO.StreamReader(fName, System.Text.Encoding.Default);
                while (sr.EndOfStream == false)
                {
                    string line = sr.ReadLine();
                    // The separator is chosen per line. A semicolon is tried first, then a tab,
                    // and last a comma that respects quotes. The first one yielding at least two
                    // fields wins.
                    string[] strs = line.Split(new char[] { ';' });
                    if (strs.Length <= 1)
                    {
                        strs = line.Split(new char[] { '\t' });
                    }
                    if (strs.Length <= 1)
                    {
                        strs = OtherSplit(line, ',');
                    }
                    // A line with no usable separator, such as a blank line, stops reading. The
                    // rows read so far are kept, and the result stays true.
                    if (strs.Length <= 1)
                    {
                        break;
                    }
                    if (mValues.Count > 0)
                    {
                        // Every row must have as many fields as the first one. The message gives
                        // mValues.Count+1, the one-based number of the offending row, and then all
                        // rows are discarded.
                        if (mValues[0].Count != strs.Length)
                        {
                            res = false;
                            TorlafenMessageBox.Show(string.Format(LC.Localizer["FleetMgr.FileLineFail"], 
                                mValues.Count+1), LC.Localizer["FleetMgr.FileParseFail"], 
                                MessageBoxButtons.OK, MessageBoxIconA.Stop);
                            mValues.Clear();
                            break;
                        }
                    }
                    List<string> txt = new List<string>(strs);
                    mValues.Add(txt);
                }
                sr.Close();
                // Nulling the reader keeps the finally block from closing it a second time;
                // finally only closes it when an exception skipped the normal close.
                sr = null;
            }
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["FleetMgr.FileParseFail"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                res = false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// rozbija tekst na fragmenty uwzględniając wartości ciągow pomiędzy cudzysłowami
        /// </summary>
        /// <param name="str"></param>
        /// <param name="ch"></param>
        /// <returns></returns>
        private string[] OtherSplit(string str, char ch)
        {
            List<string> strs = new List<string>();
            int start = 0;
            bool quetes = false;
            // Splits on ch except inside double quotes; each quote only toggles that state. The
            // quote characters stay in the fields. For example, a,"b,c",,d gives a, "b,c" with its
            // quotes, an empty field, and d. Adjacent separators give an empty string, but a
            // trailing separator adds no empty last field, so a,b, gives only two fields.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '"') {
                    quetes = !quetes;
                    continue;
                }
                if (quetes == false)
                {
                    if (str[i] == ch)
                    {
                        string s = "";
                        if (i - start > 0)
                        {
                            s = str.Substring(start, i - start);
                        }
                        start = i + 1;
                        strs.Add(s);
                    }
                }
            }
            if (start < str.Length)
            {
                string s = str.Substring(start, str.Length - start);
                strs.Add(s);
            }
            return strs.ToArray();
        }

        /// <summary>
        /// pokazuje statystki importu
        /// </summary>
        private void ShowStatistics()
        {
            // The first row is taken as a header, so the records are one fewer than the rows. The
            // column count comes from the first row, or 0 when there are no rows.
            int lines = mValues.Count - 1;
            int columns = 0;
            if (mValues.Count > 0)
            {
                columns = mValues[0].Count;
            }
            LabelRecLines.Text = LC.Localizer["FleetMgr.LabelRecLines"] + ": " + lines.ToString();
            LabelRecCol.Text = LC.Localizer["FleetMgr.LabelRecColumnsCount"] + ": " + columns.ToString();
        }

        
        #endregion

        #region Methody Internal

        /// <summary>
        /// odczytuje dane z listy odczytanych wartości
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        internal bool ReadData(List<List<string>> values)
        {
            // TBoxFileName is read-only and filled only by a successful load, so an empty box
            // means no file was loaded.
            if (string.IsNullOrEmpty(TBoxFileName.Text) == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoImportFile"], LC.Localizer["FleetMgr.Import"],
                               MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            // Covers a chosen file that yielded no rows, or a later load that failed after an
            // earlier success and cleared the table.
            if (mValues.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoDataInFile"], LC.Localizer["FleetMgr.Import"],
                                MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            // The caller's list is emptied first, then gets the same inner row lists, header row
            // included.
            values.Clear();
            // przyporządkuj odczytane dane
            values.AddRange(mValues);
            return true;
        }
        

        #endregion

        #region Propercje
        /// <summary>
        /// ustawia lub wskazuje czy plik został zmieniony
        /// </summary>
        public bool FileChanged
        {
            set { mChanged = value; }
            get { return mChanged; }
        }

        /// <summary>
        /// wybór identyfikacji pojazdu powinna być poprzez VIN
        /// </summary>
        public bool IdByVin
        {
            // RBVin and RBNrRej sit directly on this control, so they form one radio group.
            // RBNrRej starts checked, so this is false until the user picks VIN.
            get { return this.RBVin.Checked; }
        }

        /// <summary>
        /// właściwość wskzuje czy zastąpić dotychczasowe dane czy nadpisać istniejące danymi importu
        /// </summary>
        public bool ReplaceData
        {
            // RBYes and RBNo sit inside panel1, which makes them a separate group from the
            // identification choice. RBNo starts checked, so this is false by default.
            get { return RBYes.Checked; }
        }

        #endregion

        #region Generic Code

        /// <summary>
        /// generic code
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// generic code
        /// </summary>
        private void InitializeComponent() {
            this.BtnChoseFile = new System.Windows.Forms.Button();
            this.LabelFileName = new System.Windows.Forms.Label();
            this.TBoxFileName = new System.Windows.Forms.TextBox();
            this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.LabelFileInfo = new System.Windows.Forms.Label();
            this.LabelRecLines = new System.Windows.Forms.Label();
            this.LabelRecCol = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.RBYes = new System.Windows.Forms.RadioButton();
            this.RBNo = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.RBNrRej = new System.Windows.Forms.RadioButton();
            this.RBVin = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnChoseFile
            // 
            this.BtnChoseFile.Location = new System.Drawing.Point(379, 44);
            this.BtnChoseFile.Name = "BtnChoseFile";
            this.BtnChoseFile.Size = new System.Drawing.Size(26, 23);
            this.BtnChoseFile.TabIndex = 0;
            this.BtnChoseFile.Text = "...";
            this.BtnChoseFile.UseVisualStyleBackColor = true;
            this.BtnChoseFile.Click += new System.EventHandler(this.OnBtnChoseFileClick);
            // 
            // LabelFileName
            // 
            this.LabelFileName.AutoSize = true;
            this.LabelFileName.Location = new System.Drawing.Point(58, 29);
            this.LabelFileName.Name = "LabelFileName";
            this.LabelFileName.Size = new System.Drawing.Size(74, 13);
            this.LabelFileName.TabIndex = 1;
            this.LabelFileName.Text = "-Plik z danymi:";
            // 
            // TBoxFileName
            // 
            this.TBoxFileName.Location = new System.Drawing.Point(61, 45);
            this.TBoxFileName.Name = "TBoxFileName";
            this.TBoxFileName.ReadOnly = true;
            this.TBoxFileName.Size = new System.Drawing.Size(312, 20);
            this.TBoxFileName.TabIndex = 2;
            // 
            // OpenFileDlg
            // 
            this.OpenFileDlg.DefaultExt = "*.csv";
            this.OpenFileDlg.Filter = "Plik csv (*.csv)|*.csv|Plik tekstowy (*.txt)|*.txt";
            // 
            // LabelFileInfo
            // 
            this.LabelFileInfo.AutoSize = true;
            this.LabelFileInfo.Location = new System.Drawing.Point(58, 80);
            this.LabelFileInfo.Name = "LabelFileInfo";
            this.LabelFileInfo.Size = new System.Drawing.Size(90, 13);
            this.LabelFileInfo.TabIndex = 3;
            this.LabelFileInfo.Text = "-Informaja o pliku:";
            // 
            // LabelRecLines
            // 
            this.LabelRecLines.AutoSize = true;
            this.LabelRecLines.Location = new System.Drawing.Point(81, 102);
            this.LabelRecLines.Name = "LabelRecLines";
            this.LabelRecLines.Size = new System.Drawing.Size(79, 13);
            this.LabelRecLines.TabIndex = 4;
            this.LabelRecLines.Text = "-Ilość rekordów";
            // 
            // LabelRecCol
            // 
            this.LabelRecCol.AutoSize = true;
            this.LabelRecCol.Location = new System.Drawing.Point(81, 124);
            this.LabelRecCol.Name = "LabelRecCol";
            this.LabelRecCol.Size = new System.Drawing.Size(105, 13);
            this.LabelRecCol.TabIndex = 5;
            this.LabelRecCol.Text = "-Ilość pozycji danych";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Wybór identyfikacji pojazdu";
            // 
            // RBYes
            // 
            this.RBYes.AutoSize = true;
            this.RBYes.Location = new System.Drawing.Point(23, 27);
            this.RBYes.Name = "RBYes";
            this.RBYes.Size = new System.Drawing.Size(46, 17);
            this.RBYes.TabIndex = 7;
            this.RBYes.Text = "TAK";
            this.RBYes.UseVisualStyleBackColor = true;
            // 
            // RBNo
            // 
            this.RBNo.AutoSize = true;
            this.RBNo.Checked = true;
            this.RBNo.Location = new System.Drawing.Point(23, 7);
            this.RBNo.Name = "RBNo";
            this.RBNo.Size = new System.Drawing.Size(43, 17);
            this.RBNo.TabIndex = 7;
            this.RBNo.TabStop = true;
            this.RBNo.Text = "NIE";
            this.RBNo.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 394);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(191, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Czy nadpisać istniejące dane nowymi ?";
            // 
            // RBNrRej
            // 
            this.RBNrRej.AutoSize = true;
            this.RBNrRej.Checked = true;
            this.RBNrRej.Location = new System.Drawing.Point(84, 248);
            this.RBNrRej.Name = "RBNrRej";
            this.RBNrRej.Size = new System.Drawing.Size(117, 17);
            this.RBNrRej.TabIndex = 7;
            this.RBNrRej.TabStop = true;
            this.RBNrRej.Text = "Numer rejestracyjny";
            this.RBNrRej.UseVisualStyleBackColor = true;
            // 
            // RBVin
            // 
            this.RBVin.AutoSize = true;
            this.RBVin.Location = new System.Drawing.Point(84, 271);
            this.RBVin.Name = "RBVin";
            this.RBVin.Size = new System.Drawing.Size(77, 17);
            this.RBVin.TabIndex = 7;
            this.RBVin.TabStop = true;
            this.RBVin.Text = "Numer VIN";
            this.RBVin.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RBYes);
            this.panel1.Controls.Add(this.RBNo);
            this.panel1.Location = new System.Drawing.Point(61, 410);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 55);
            this.panel1.TabIndex = 9;
            // 
            // ImportSourceCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.RBVin);
            this.Controls.Add(this.RBNrRej);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LabelRecCol);
            this.Controls.Add(this.LabelRecLines);
            this.Controls.Add(this.LabelFileInfo);
            this.Controls.Add(this.TBoxFileName);
            this.Controls.Add(this.LabelFileName);
            this.Controls.Add(this.BtnChoseFile);
            this.Name = "ImportSourceCanv";
            this.Size = new System.Drawing.Size(561, 503);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
