/*
 * Drives a report window that builds a country report table and exports related data to files.
 * Each new report creates a CountryDataSet and a CountryTable, and the newest table is kept in
 * mCountryTable so that the parameter panel's tacho toggle can show or hide its columns. The XML
 * export buttons read documents from the active report's data set extra data and write them
 * through the XmlDocument overload of MakeFile. The CSV button queries the Persons table and
 * writes the lines through the list overload. Both MakeFile overloads log failures and return
 * false, so each caller decides which message box to show.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Reports.Properties;

using DevComponents.DotNetBar;
using FentaTo.Log;


namespace Torlafen.UserReports
{
    public class CountryForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every CountryForm instance reads and writes the same plugin info through the
        /// Info property.
        /// </summary>
        private static FormInfo mFormInfo;
        
        /// <summary>
        /// Points at the table created most recently by CreateNewDocument, and the tacho column
        /// toggle acts on that table.
        /// </summary>
        private CountryTable mCountryTable;
        private CountryParams mCountryParams;
        /// <summary>
        /// Created in InitContent rather than in the constructor, and starts hidden and disabled.
        /// </summary>
        private ButtonItem mBtnTachospeedXML;
        private System.ComponentModel.IContainer components;

        public CountryForm() : base("Country")
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized title replaces the designer's fixed
            // Text.
            Localize();
            Icon = ResData.Properties.Resources.ReportCountryIcon;
            ButtonsMask = EToolbarItems.All;
            // The CSV export button is visible from the start, while the first XML button stays
            // hidden until the parameter panel shows the tacho columns.
            BItem4Trans.Visible = true;
            BItem4Trans.Click += BItem4Trans_Click;

            BItemXML1.Visible = false;
            BItemXML1.Click += BItemXML1_Click;
        }

        private void BItemXML1_Click(object sender, EventArgs e)
        {
            // Reads the single document of the active report; a null document is reported by
            // ShowDialogAndSaveToXML with an error box.
            XmlDocument extraData = (ActRepData.DataSet.ExtraData as ContryDataSetExtraData).ExtraData4TransInelo;
            ShowDialogAndSaveToXML(extraData, "4Trans Intelo");
        }

        private void OnBtnTachospeedXMLClick(object sender, EventArgs e)
        {
            // Each dictionary key becomes a file name inside the folder the user picks.
            Dictionary<string, XmlDocument> extraData = (ActRepData.DataSet.ExtraData as ContryDataSetExtraData).ExtraDataTachospeed;
            ShowDialogAndSaveManyFilesToXML(extraData);
        }

        /// <summary>
        /// Shows an error box and returns without a dialog when there is nothing to save. Otherwise
        /// the default name is the given prefix plus the current local time as
        /// year_month_day_hour_minute_second, so two exports only share a default name within the
        /// same second.
        /// </summary>
        private void ShowDialogAndSaveToXML(XmlDocument extraData, string fileName)
        {
            if (extraData == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileError"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
                return;
            }

            SaveFileDialog sfdSaveData = new SaveFileDialog();
            sfdSaveData.DefaultExt = "xml";
            sfdSaveData.FileName = string.Format("{0} {1}", fileName, DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
            sfdSaveData.Filter = "Xml file (*.xml)| *.xml";
            sfdSaveData.RestoreDirectory = true;
            sfdSaveData.Title = LC.Localizer["StdReports.SaveDialogTitle"];
            if (sfdSaveData.ShowDialog() == DialogResult.OK)
            {
                // The message shown depends only on MakeFile's result, because MakeFile catches
                // and logs its own exceptions.
                if (MakeFile(extraData, sfdSaveData.FileName))
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileSuccess"], LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Info);
                else
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileError"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Asks for a folder rather than a file because many documents are written at once;
        /// cancelling writes nothing, and the dialog is disposed in both cases.
        /// </summary>
        private void ShowDialogAndSaveManyFilesToXML(Dictionary<string, XmlDocument> docmentsList)
        {
            if (docmentsList == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileError"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
                return;
            }
        
            FolderBrowserDialog fbdSelectFolder = new FolderBrowserDialog();
            fbdSelectFolder.RootFolder = Environment.SpecialFolder.MyComputer;
            fbdSelectFolder.Description = LC.Localizer["UserReports.FolderDialogDesc"];
            if (fbdSelectFolder.ShowDialog() == DialogResult.OK)
            {
                SaveManyFiles(docmentsList, fbdSelectFolder.SelectedPath);
            }
            fbdSelectFolder.Dispose();
        }

        /// <summary>
        /// Writes each document on its own and ignores MakeFile's result, so a failed file is only
        /// logged and the loop goes on to the next entry without a message. The path is the folder,
        /// a backslash and the key, e.g. folder C:\Out and key a.xml give C:\Out\a.xml.
        /// </summary>
        public void SaveManyFiles(Dictionary<string, XmlDocument> documents, string selectedPath)
        {
            foreach (KeyValuePair<string,XmlDocument> item in documents)
            {
                MakeFile(item.Value, string.Format("{0}\\{1}", selectedPath, item.Key));
            }
        }
        /// <summary>
        /// The worker list is fetched only after the user confirms a file name, so cancelling skips
        /// the database query.
        /// </summary>
        private void BItem4Trans_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfdSaveData = new SaveFileDialog();
            sfdSaveData.DefaultExt = "csv";
            sfdSaveData.FileName = string.Format("{0} {1}", "pracownicy", DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
            sfdSaveData.Filter = "Csv file (*.csv)| *.csv";
            sfdSaveData.RestoreDirectory = true;
            sfdSaveData.Title = LC.Localizer["StdReports.SaveDialogTitle"];
            if (sfdSaveData.ShowDialog() == DialogResult.OK)
            {
                // A null list from a failed query makes MakeFile fail inside its try, so the error
                // box is shown.
                List<string> workers = GetWorkersInfoTo4Trans();
                if (MakeFile(workers, sfdSaveData.FileName))
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileSuccess"], LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Info);
                else
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileError"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Creates the parameter panel and the extra toolbar button before base.InitContent, which
        /// runs last. The button is inserted at EItemsIndex.Save + 1, right after the Save button.
        /// </summary>
        public override bool InitContent()
        {
            ParamPanel = new CountryParams();
            CountryParams par = ParamPanel as CountryParams;
            if (par != null)
            {
                // Links the panel's tacho toggle to Par_OnShowHideColumnsTacho; mCountryParams is
                // set only when the panel really is a CountryParams.
                par.OnShowHideColumnsTacho += new VisibleColumsTachoDelegate(Par_OnShowHideColumnsTacho);
                this.mCountryParams = par;
            }

            mBtnTachospeedXML = InsertToolBarBtn((int)EItemsIndex.Save + 1, "BtnXML2", null, true, false, Torlafen.Reports.Properties.Resources.TachospeedXMLExport, eButtonStyle.ImageAndText);
            mBtnTachospeedXML.Enabled = false;
            mBtnTachospeedXML.Visible = false;

            Tooltips.SetSuperTooltip(mBtnTachospeedXML, new SuperTooltipInfo(LC.Localizer["StdReports.BtnTachospeedXMLTitle"],
                "", LC.Localizer["StdReports.BtnTachospeedXMLHint"], null, null, eTooltipColor.Office2003));

            mBtnTachospeedXML.Click += OnBtnTachospeedXMLClick;
            
            return base.InitContent();
        }

        /// <summary>
        /// Matches the visibility of both XML buttons to the tacho columns. When the columns become
        /// visible, both buttons start disabled, and StopGenerate later enables the tachospeed
        /// button after a successful generation. The column change goes to mCountryTable, the table
        /// created last by CreateNewDocument.
        /// </summary>
        private void Par_OnShowHideColumnsTacho(bool isVisible)
        {
            if (mCountryParams != null)
            {
                this.BItemXML1.Visible = isVisible;
                this.mBtnTachospeedXML.Visible = isVisible;

                if (isVisible)
                {
                    this.BItemXML1.Enabled = !isVisible;
                    this.mBtnTachospeedXML.Enabled = !isVisible;
                }
                // Redraws the toolbar after the visibility change.
                this.ToolBar.Refresh();
                mCountryTable.SetColumnsTachoVisible(isVisible);
            }
        }
         

        private void Params_OnUseShiftsChanged(object sender, bool useShifts)
        {
        }

        private void par_OnFilterChanged(object sender, string txt)
        {
        }

        /// <summary>
        /// Base localization runs first; the title is replaced only when a localizer exists,
        /// otherwise the designer text stays.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                Text = LC.Localizer["StdReports.Country_Title"];
        }

        #region IFormPlugin Members
        public FormInfo Info
        {
            get { return CountryForm.mFormInfo; }
            set { CountryForm.mFormInfo = value; }
        }
        #endregion

        #region IFormPlugin Members


        public System.Drawing.Icon FormIcon
        {
            get { return Icon; }
        }

        /// <summary>
        /// Returns null, so the form supplies no extra images to the plugin host.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Enables the tachospeed export only when the generation succeeded and the button is
        /// currently visible.
        /// </summary>
        protected override void StopGenerate(bool successful)
        {
            base.StopGenerate(successful);
            mBtnTachospeedXML.Enabled = successful && mBtnTachospeedXML.Visible; 
        }
        #region FBaseDockReport Members
        /// <summary>
        /// Order matters: the report is added to Reports before LastIndex is read, and it becomes
        /// ActRepData before CreateNewDocument. base.OnNewReport runs last, after the table, the
        /// default dates and the status label are set.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();

            rep.DataSet = new CountryDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);
            rep.Index = LastIndex;
            ActRepData = rep;
            CreateNewDocument(rep);
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// The header text is empty because nothing is appended to the StringBuilder.
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            StringBuilder sb = new StringBuilder();
            return new RepViewHeader(repData, sb.ToString(), true);
        }

        /// <summary>
        /// The tab name is the localized table label plus the report index, e.g. index 3 gives the
        /// label followed by " 3". Each call replaces mCountryTable with the new table.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            CountryTable table = new CountryTable(this);
            table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = (CountryDataSet)rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            mCountryTable = table;
            table.Show(DocPanel);
        }


        /// <summary>
        /// Writes the document with indentation to the given path. Any exception, such as a bad
        /// path or an access error, is logged under MakeFile_Error and turned into false.
        /// </summary>
        private bool MakeFile(XmlDocument xDoc, string filePath)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                using (XmlWriter writer = XmlWriter.Create(filePath, settings))
                    xDoc.WriteTo(writer);
                return true;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex, "MakeFile_Error");
                return false;
            }
        }

        /// <summary>
        /// Writes one line per string and creates or overwrites the file; the using block closes
        /// the writer before success is reported.
        /// </summary>
        private bool MakeFile(List<string> list, string filePath)
        {
            try
            {
                using (TextWriter tw = File.CreateText(filePath))
                {
                    foreach (string s in list)
                    {
                        tw.WriteLine(s);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex, "MakeFile_Error");
                return false;
            }
        }
        /// <summary>
        /// Produces semicolon-separated lines: a fixed header row, then one row per person ordered
        /// by idUser, with the id, the trimmed first and last name and a fixed fourth value. Any
        /// error is logged and gives null.
        /// </summary>
        private List<string> GetWorkersInfoTo4Trans()
        {
            List<string> result = new List<string>();
            SqlDataReader reader = null;

            SqlConnection sqlconn = null;
            try
            {
                // The connection comes from a shared manager and is handed back with Unlock in
                // finally, whether or not the query succeeded.
                sqlconn = AGS.SqlConn;
                StringBuilder sqlCmd = new StringBuilder();

                sqlCmd.Append(" select idUser, name, lastName from Persons order by idUser ");
                SqlCommand cmd = sqlconn.CreateCommand();
                cmd.CommandText = sqlCmd.ToString();
                reader = cmd.ExecuteReader();
                result.Add("Wartość definicji importu w programie 4Trans; Imię; Nazwisko; Nazwa definicji importu w programie 4Trans");
                while (reader.Read())
                {
                    // GetString throws on a NULL name column, which ends in the catch and a null
                    // result.
                    result.Add(string.Format("{0}; {1}; {2}; {3}", reader.GetInt32(0), reader.GetString(1).Trim(), reader.GetString(2).Trim(), "BRADEZA-LANNOBEX"));
                }
                // The reader is closed and set to null on success so finally does not close it
                // again; after an exception, finally closes it instead.
                reader.Close();
                reader = null;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                AGS.SqlConnMgr.Unlock(sqlconn);
            }
            return result;
        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on explicit disposal, then lets the base class
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(776, 25);
            // 
            // ToolBar
            // 
            this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
            this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(776, 36);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(776, 491);
            // 
            // CountryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 552);
            this.Name = "CountryForm";
            this.Text = "CountryForm";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
