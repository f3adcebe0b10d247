/*
 * Shows a dialog that lists file-processing records read from the MMCProcessInfo table, filtered
 * by status check boxes and by a received-time date range. When the form is first shown,
 * InitDialog sets the default filters and starts the timer, and then GetMMCInfo runs the query and
 * appends one list row per record. After that, the Show button and each 15-second timer tick while
 * auto-refresh is ticked check the filters with CheckData, clear the list and run GetMMCInfo
 * again. The timer handler shares the mOnRefresh flag across ticks, and closing the form disables
 * the timer. The plugin interface members return fixed values or throw.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Plugins;

#endregion

namespace Torlafen.Devices
{
    public class FMMCStatus : Form, ILocalizable, IFormPlugin, IContentNotify, IFormCommunication
    {
        /// <summary>
        /// Holds the FormInfo passed in through the Info setter. It stays null until some caller
        /// assigns it.
        /// </summary>
        private static FormInfo mFormInfo = null;

        /// <summary>
        /// Only OnRefreshTick sets and clears this flag. The Show button path neither reads nor
        /// changes it.
        /// </summary>
        private bool mOnRefresh = false;

        private System.ComponentModel.IContainer components = null;
        private ListView LvMMCFiles;
        private DateTimePicker DtStartFilter;
        private DateTimePicker DtStopFilter;
        private BevelLine BevelDateFilter;
        private BevelLine BevelStatusFilter;
        private CheckBox ChbWaiting;
        private CheckBox ChbProcessing;
        private CheckBox ChbEndOk;
        private CheckBox ChbEndFail;
        private ColumnHeader ColFileName;
        private ColumnHeader ColMOName;
        private ColumnHeader ColReceiveTime;
        private ColumnHeader ColProgress;
        private ColumnHeader ColSender;
        private ColumnHeader ColProcessTime;
        private ColumnHeader ColRecordsBad;
        private Button BtnShow;
        private ColumnHeader ColRecordsOmit;
        private SaveCancelLogo FormLogo;
        private ImageList ImgList;
        private Timer RefreshTimer;
        private CheckBox ChbAutoRefresh;
        private ColumnHeader ColAllRecords;

        /// <summary>
        /// Localize must come after InitializeComponent, because it writes texts into controls that
        /// InitializeComponent creates.
        /// </summary>
        public FMMCStatus()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// The first query skips CheckData. The defaults from InitDialog tick all four status boxes
        /// and leave the stop date unchecked, so they would pass that check anyway.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            InitDialog();
            GetMMCInfo();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // This stops further ticks from querying into a form that is closing.
            RefreshTimer.Enabled = false;
        }

        /// <summary>
        /// If CheckData fails, the list keeps the rows from the previous query.
        /// </summary>
        private void OnBtnShowClick(object sender, EventArgs e)
        {
            if (CheckData())
            {
                // GetMMCInfo only appends rows, so the list has to be cleared first or rows would
                // be duplicated.
                LvMMCFiles.Items.Clear();
                GetMMCInfo();
            }
        }

        private void OnRefreshTick(object sender, EventArgs e)
        {
            // The timer keeps running while auto-refresh is off, and its ticks are simply ignored.
            if (!ChbAutoRefresh.Checked)
                return;

            // A warning box inside CheckData or GetMMCInfo runs a modal message loop, and the
            // timer can tick again while it is open. This flag keeps a second query from starting
            // meanwhile.
            if (mOnRefresh)
                return;

            mOnRefresh = true;
            if (CheckData())
            {
                LvMMCFiles.Items.Clear();
                GetMMCInfo();
            }
            mOnRefresh = false;
        }

        /// <summary>
        /// Closing raises FormClosing, and OnFormClosing then disables the refresh timer.
        /// </summary>
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            // The string is the help topic key passed to AGS.ShowHelp for this dialog.
            AGS.ShowHelp(this, "FMMCStatus");
        }

        #region auxilary functions
        private void InitDialog()
        {
            DtStartFilter.Value = DateTime.Now.Date.AddDays(-3);
            DtStopFilter.Value = DateTime.Now.Date;
            // With the stop date unchecked, the default range is open-ended and starts three days
            // before today.
            DtStopFilter.Checked = false;
            ChbEndFail.Checked = true;
            ChbEndOk.Checked = true;
            ChbProcessing.Checked = true;
            ChbWaiting.Checked = true;
            // The timer starts only once the form has been shown. The auto-refresh box is not
            // ticked here, so no refresh happens until the user ticks it.
            RefreshTimer.Enabled = true;
        }

        /// <summary>
        /// Returns false after one warning box in two cases: no status box is ticked, or both dates
        /// are checked and the start is later than the stop. With only one date checked, no order
        /// check is made. For example, a checked start on the 10th and a checked stop on the 9th is
        /// rejected.
        /// </summary>
        private bool CheckData()
        {
            if (!ChbEndFail.Checked && !ChbEndOk.Checked && !ChbProcessing.Checked && !ChbWaiting.Checked)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMCInfoOptionStatusFail"], "", MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            if (DtStartFilter.Checked && DtStopFilter.Checked)
            {
                if (DtStartFilter.Value > DtStopFilter.Value)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MMCInfoOptionDateFail"], "", MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the status list from the check boxes, runs one query and appends a ListViewItem
        /// for each row. The subitems are added in the same order as the columns defined in
        /// InitializeComponent, so changing either order misplaces values.
        /// </summary>
        private void GetMMCInfo()
        {
            SqlStmt stmt = null;

            try
            {
                // The list starts empty, so the first ticked status is added without a leading
                // comma and each later one is added after a comma.
                string strStatus = "";

                if (ChbEndFail.Checked)
                    strStatus = MMCProcessingStatus.EndFail.ToString("D");

                if(ChbEndOk.Checked)
                {
                    if(strStatus != "")
                        strStatus += ",";
                    strStatus += MMCProcessingStatus.EndOK.ToString("D");
                }

                if (ChbProcessing.Checked)
                {
                    if (strStatus != "")
                        strStatus += ",";
                    strStatus += MMCProcessingStatus.Processing.ToString("D");
                }

                if (ChbWaiting.Checked)
                {
                    if (strStatus != "")
                        strStatus += ",";
                    strStatus += MMCProcessingStatus.WaitingProcessing.ToString("D");
                }


                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT DISTINCT m.fileName, m.fileSize, d.MoName, m.receivedTime, m.senderLogin, ");
                stmt.Append("m.processingProgress, m.badRecordCount, m.firstOmittedRecCount, m.lastSnapshotTime, m.status, d.globalTypeID ");
                stmt.Append("FROM MMCProcessInfo m ");
                // DISTINCT drops result rows whose values are all identical, such as those that
                // can come from several matching view rows.
                stmt.Append("LEFT OUTER JOIN ViewMObjectDevices d ON (d.idDevice = m.idDevice) ");
                // Each status value is inserted as its number, e.g. "3,2,1,0". CheckData and
                // InitDialog make sure at least one box is ticked, so this list is never empty.
                stmt.Append("WHERE m.status in (" + strStatus + ")");

                if(DtStartFilter.Checked)
                {
                    stmt.Append(" AND m.receivedTime >= @start");
                    // Only the date part is used, so the range starts at midnight of the start
                    // day.
                    stmt.AddParameter("@start", SqlDbType.DateTime, DtStartFilter.Value.Date);
                }

                if (DtStopFilter.Checked)
                {
                    stmt.Append(" AND m.receivedTime < @stop");
                    // Rows are kept up to midnight after the stop day, so the whole stop day is
                    // included.
                    stmt.AddParameter("@stop", SqlDbType.DateTime, DtStopFilter.Value.Date.AddDays(1));
                }

                stmt.Append(" ORDER BY m.receivedTime");

                // The query runs inside a transaction. It is committed after the reader closes on
                // success and rolled back in the catch block.
                stmt.PrepareQueryAndBeginTransaction();
                stmt.Execute();

                while (stmt.Read())
                {
                    // The file name becomes the item text, which fills the first column.
                    ListViewItem item = LvMMCFiles.Items.Add(stmt.GetString(0));
                    long fileSize = stmt.GetInt64(1);

                    // The join is outer, so a file whose device has no object row still appears,
                    // with a blank object name.
                    string objName = stmt.IsNull(2) ? "" : stmt.GetString(2).Trim();
                    item.SubItems.Add(objName);
                    // The stored time is converted with ToLocalTime, so it is treated as UTC
                    // unless its kind says otherwise.
                    DateTime receivedTime = stmt.GetDateTime(3).ToLocalTime();
                    item.SubItems.Add(receivedTime.ToString("yyyy-MM-dd HH:mm"));
                    item.SubItems.Add(stmt.GetString(4));
                    long processedBytes = stmt.GetInt64(5);
                    int badRecord = stmt.GetInt32(6);
                    int omitRecord = stmt.GetInt32(7);
                    // Device type 4 means 16-byte records. Any other type means 32-byte records,
                    // and so does a file with no matching device, whose null type counts as 0.
                    int recordSize = (stmt.IsNull(10) ? 0 : stmt.GetInt32(10)) == 4 ? 16 : 32;
                    // The record count is the file size minus a 1024-byte header, divided by the
                    // record size in whole records. For example, a 33792-byte file with 32-byte
                    // records has 1024 records, so a progress value of 512 shows as 50%.
                    int progress = (int)(((float)processedBytes / (float)((fileSize - 1024L) / recordSize)) * 100);
                    item.SubItems.Add(String.Format("{0}%", progress));
                    // The last snapshot time serves as the end point for the processing-time
                    // column. Both times are converted to local time before they are subtracted.
                    DateTime endTime = stmt.GetDateTime(8);
                    // The duration is cut to whole seconds so that the column shows no fraction.
                    // For example, 90.7 s shows as 00:01:30.
                    TimeSpan processtime = TimeSpan.FromSeconds((long)(endTime.ToLocalTime() - receivedTime).TotalSeconds);
                    item.SubItems.Add(processtime.ToString());
                    item.SubItems.Add(processedBytes.ToString());
                    item.SubItems.Add(badRecord.ToString());
                    item.SubItems.Add(omitRecord.ToString());
                    Int16 status = stmt.GetInt16(9);
                    // The status number is used directly as the image index. ImgList must keep its
                    // order of waiting, processing, OK and error at 0 to 3 to match the status
                    // values.
                    item.ImageIndex = status;
                }

                stmt.Close();
                stmt.Commit();
                // Setting this to null keeps the finally block from closing the statement a second
                // time.
                stmt = null;
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                // A failed rollback is reported on its own, and the original SQL error is still
                // logged and shown afterwards.
                try { if (stmt != null) stmt.Rollback(); }
                catch (Exception ex2) { Logs.Log(Logs.LogLevel.Error, ex2); TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error); }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }
        #endregion //auxilary functions

        #region ILocalizable implementation
        /// <summary>
        /// This method is public and can be called again later to reapply every text from the
        /// current localizer. The cancel button of FormLogo gets the shared close label.
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the texts set in the designer stay as they are.
            if (LC.Localizer == null)
                return;

            BevelDateFilter.Text = LC.Localizer["Devices.MMCInfoDateFilter"];
            BevelStatusFilter.Text = LC.Localizer["Devices.MMCInfoStatusFilter"];
            ChbWaiting.Text = LC.Localizer["Devices.MMCInfoWaiting"];
            ChbProcessing.Text = LC.Localizer["Devices.MMCInfoProcessing"];
            ChbEndOk.Text = LC.Localizer["Devices.MMCInfoEndOK"];
            ChbEndFail.Text = LC.Localizer["Devices.MMCInfoEndFail"];

            ColMOName.Text = LC.Localizer["Devices.MMCInfoColMOName"];
            ColFileName.Text = LC.Localizer["Devices.MMCInfoColFileName"];
            ColProcessTime.Text = LC.Localizer["Devices.MMCInfoColProcessTime"];
            ColProgress.Text = LC.Localizer["Devices.MMCInfoColProgress"];
            ColReceiveTime.Text = LC.Localizer["Devices.MMCInfoColReceiveTime"];
            ColAllRecords.Text = LC.Localizer["Devices.MMCInfoColAllRecords"];
            ColRecordsBad.Text = LC.Localizer["Devices.MMCInfoColRecordsBad"];
            ColRecordsOmit.Text = LC.Localizer["Devices.MMCInfoColRecordsOmit"];
            ColSender.Text = LC.Localizer["Devices.MMCInfoColSender"];
            ChbAutoRefresh.Text = LC.Localizer["Devices.MMCInfoAutoRefresh"];

            FormLogo.SetCancelLabel(LC.Localizer["Common.LabelClose"]);
            BtnShow.Text = LC.Localizer["Devices.MMCInfoShow"];
        }
        #endregion

        #region IFormPlugin Members
        public FormInfo Info
        {
            // The value is static, so every instance of this form shares the same FormInfo.
            get { return FMMCStatus.mFormInfo; }
            set { FMMCStatus.mFormInfo = value; }
        }

        /// <summary>
        /// Returns the form icon that InitializeComponent loads from the resources.
        /// </summary>
        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// Always null, so callers get no image map from this form.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        /// <summary>
        /// Nothing in this class raises this event.
        /// </summary>
        public event ContentNotifyHandler OnContentNotify;

        /// <summary>
        /// Reading always gives -1, and assigning throws NotImplementedException, so callers must
        /// not set it.
        /// </summary>
        public int ActIndex
        {
            get
            {
                return -1;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any read throws NotImplementedException.
        /// </summary>
        public ContentNotifyArgs ActState
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Nothing in this class raises this event. Reading FormMessageInt or FormMessage below
        /// throws NotImplementedException.
        /// </summary>
        public event FormMessageHandler OnFormMessage;

        public FormMessageHandler FormMessageInt
        {
            get { throw new NotImplementedException(); }
        }

        public FormMessageHandler FormMessage
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // ImgList and RefreshTimer were created with this container, so disposing it also
            // stops the timer and frees the image list.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates and lays out the controls and wires the event handlers: BtnShow.Click, help and
        /// cancel on FormLogo, RefreshTimer.Tick at 15000 ms, Shown and FormClosing. The ImgList
        /// keys are set at indices 0 to 3 in the order that GetMMCInfo relies on for status images.
        /// The placeholder texts set here are replaced by Localize whenever a localizer exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMMCStatus));
            this.LvMMCFiles = new System.Windows.Forms.ListView();
            this.ColFileName = new System.Windows.Forms.ColumnHeader();
            this.ColMOName = new System.Windows.Forms.ColumnHeader();
            this.ColReceiveTime = new System.Windows.Forms.ColumnHeader();
            this.ColSender = new System.Windows.Forms.ColumnHeader();
            this.ColProgress = new System.Windows.Forms.ColumnHeader();
            this.ColProcessTime = new System.Windows.Forms.ColumnHeader();
            this.ColAllRecords = new System.Windows.Forms.ColumnHeader();
            this.ColRecordsBad = new System.Windows.Forms.ColumnHeader();
            this.ColRecordsOmit = new System.Windows.Forms.ColumnHeader();
            this.ImgList = new System.Windows.Forms.ImageList(this.components);
            this.DtStartFilter = new System.Windows.Forms.DateTimePicker();
            this.DtStopFilter = new System.Windows.Forms.DateTimePicker();
            this.BevelDateFilter = new Torlafen.Kernel.BevelLine();
            this.BevelStatusFilter = new Torlafen.Kernel.BevelLine();
            this.ChbWaiting = new System.Windows.Forms.CheckBox();
            this.ChbProcessing = new System.Windows.Forms.CheckBox();
            this.ChbEndOk = new System.Windows.Forms.CheckBox();
            this.ChbEndFail = new System.Windows.Forms.CheckBox();
            this.BtnShow = new System.Windows.Forms.Button();
            this.FormLogo = new Torlafen.CommonComp.SaveCancelLogo();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.ChbAutoRefresh = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // LvMMCFiles
            // 
            this.LvMMCFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColFileName,
            this.ColMOName,
            this.ColReceiveTime,
            this.ColSender,
            this.ColProgress,
            this.ColProcessTime,
            this.ColAllRecords,
            this.ColRecordsBad,
            this.ColRecordsOmit});
            this.LvMMCFiles.FullRowSelect = true;
            this.LvMMCFiles.GridLines = true;
            this.LvMMCFiles.HideSelection = false;
            this.LvMMCFiles.Location = new System.Drawing.Point(12, 12);
            this.LvMMCFiles.MultiSelect = false;
            this.LvMMCFiles.Name = "LvMMCFiles";
            this.LvMMCFiles.Size = new System.Drawing.Size(751, 357);
            this.LvMMCFiles.SmallImageList = this.ImgList;
            this.LvMMCFiles.TabIndex = 0;
            this.LvMMCFiles.UseCompatibleStateImageBehavior = false;
            this.LvMMCFiles.View = System.Windows.Forms.View.Details;
            // 
            // ColFileName
            // 
            this.ColFileName.Text = "FileName";
            this.ColFileName.Width = 150;
            // 
            // ColMOName
            // 
            this.ColMOName.Text = "Object";
            this.ColMOName.Width = 105;
            // 
            // ColReceiveTime
            // 
            this.ColReceiveTime.Text = "ReceiveTime";
            this.ColReceiveTime.Width = 110;
            // 
            // ColSender
            // 
            this.ColSender.Text = "Sender";
            // 
            // ColProgress
            // 
            this.ColProgress.Text = "Progress";
            this.ColProgress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColProgress.Width = 45;
            // 
            // ColProcessTime
            // 
            this.ColProcessTime.Text = "ProcessTime";
            this.ColProcessTime.Width = 80;
            // 
            // ColAllRecords
            // 
            this.ColAllRecords.Text = "AllRecords";
            this.ColAllRecords.Width = 70;
            // 
            // ColRecordsBad
            // 
            this.ColRecordsBad.Text = "RecordsBad";
            this.ColRecordsBad.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColRecordsBad.Width = 55;
            // 
            // ColRecordsOmit
            // 
            this.ColRecordsOmit.Text = "RecordsOmit";
            this.ColRecordsOmit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColRecordsOmit.Width = 50;
            // 
            // ImgList
            // 
            this.ImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImgList.ImageStream")));
            this.ImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImgList.Images.SetKeyName(0, "WaitCircle.png");
            this.ImgList.Images.SetKeyName(1, "ProcessCircle.png");
            this.ImgList.Images.SetKeyName(2, "OKCircle.png");
            this.ImgList.Images.SetKeyName(3, "ErrorCircle.png");
            // 
            // DtStartFilter
            // 
            this.DtStartFilter.Location = new System.Drawing.Point(784, 41);
            this.DtStartFilter.Name = "DtStartFilter";
            this.DtStartFilter.ShowCheckBox = true;
            this.DtStartFilter.Size = new System.Drawing.Size(172, 20);
            this.DtStartFilter.TabIndex = 1;
            // 
            // DtStopFilter
            // 
            this.DtStopFilter.Location = new System.Drawing.Point(784, 67);
            this.DtStopFilter.Name = "DtStopFilter";
            this.DtStopFilter.ShowCheckBox = true;
            this.DtStopFilter.Size = new System.Drawing.Size(172, 20);
            this.DtStopFilter.TabIndex = 2;
            // 
            // BevelDateFilter
            // 
            this.BevelDateFilter.Angle = 90;
            this.BevelDateFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelDateFilter.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelDateFilter.Location = new System.Drawing.Point(769, 12);
            this.BevelDateFilter.Name = "BevelDateFilter";
            this.BevelDateFilter.Size = new System.Drawing.Size(187, 23);
            this.BevelDateFilter.TabIndex = 3;
            this.BevelDateFilter.Text = "BevelDateFilter";
            // 
            // BevelStatusFilter
            // 
            this.BevelStatusFilter.Angle = 90;
            this.BevelStatusFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelStatusFilter.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelStatusFilter.Location = new System.Drawing.Point(769, 97);
            this.BevelStatusFilter.Name = "BevelStatusFilter";
            this.BevelStatusFilter.Size = new System.Drawing.Size(187, 23);
            this.BevelStatusFilter.TabIndex = 4;
            this.BevelStatusFilter.Text = "BevelStatusFilter";
            // 
            // ChbWaiting
            // 
            this.ChbWaiting.AutoSize = true;
            this.ChbWaiting.Location = new System.Drawing.Point(784, 126);
            this.ChbWaiting.Name = "ChbWaiting";
            this.ChbWaiting.Size = new System.Drawing.Size(80, 17);
            this.ChbWaiting.TabIndex = 5;
            this.ChbWaiting.Text = "checkBox1";
            this.ChbWaiting.UseVisualStyleBackColor = true;
            // 
            // ChbProcessing
            // 
            this.ChbProcessing.AutoSize = true;
            this.ChbProcessing.Location = new System.Drawing.Point(784, 149);
            this.ChbProcessing.Name = "ChbProcessing";
            this.ChbProcessing.Size = new System.Drawing.Size(80, 17);
            this.ChbProcessing.TabIndex = 6;
            this.ChbProcessing.Text = "checkBox2";
            this.ChbProcessing.UseVisualStyleBackColor = true;
            // 
            // ChbEndOk
            // 
            this.ChbEndOk.AutoSize = true;
            this.ChbEndOk.Location = new System.Drawing.Point(784, 172);
            this.ChbEndOk.Name = "ChbEndOk";
            this.ChbEndOk.Size = new System.Drawing.Size(80, 17);
            this.ChbEndOk.TabIndex = 7;
            this.ChbEndOk.Text = "checkBox3";
            this.ChbEndOk.UseVisualStyleBackColor = true;
            // 
            // ChbEndFail
            // 
            this.ChbEndFail.AutoSize = true;
            this.ChbEndFail.Location = new System.Drawing.Point(784, 195);
            this.ChbEndFail.Name = "ChbEndFail";
            this.ChbEndFail.Size = new System.Drawing.Size(80, 17);
            this.ChbEndFail.TabIndex = 8;
            this.ChbEndFail.Text = "checkBox4";
            this.ChbEndFail.UseVisualStyleBackColor = true;
            // 
            // BtnShow
            // 
            this.BtnShow.Location = new System.Drawing.Point(769, 346);
            this.BtnShow.Name = "BtnShow";
            this.BtnShow.Size = new System.Drawing.Size(187, 23);
            this.BtnShow.TabIndex = 9;
            this.BtnShow.Text = "Pokaż";
            this.BtnShow.UseVisualStyleBackColor = true;
            this.BtnShow.Click += new System.EventHandler(this.OnBtnShowClick);
            // 
            // FormLogo
            // 
            this.FormLogo.ButtonSaveVisible = false;
            this.FormLogo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FormLogo.Location = new System.Drawing.Point(0, 377);
            this.FormLogo.MinimumSize = new System.Drawing.Size(0, 48);
            this.FormLogo.Name = "FormLogo";
            this.FormLogo.Size = new System.Drawing.Size(968, 48);
            this.FormLogo.TabIndex = 10;
            this.FormLogo.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            this.FormLogo.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnCancelClick);
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 15000;
            this.RefreshTimer.Tick += new System.EventHandler(this.OnRefreshTick);
            // 
            // ChbAutoRefresh
            // 
            this.ChbAutoRefresh.AutoSize = true;
            this.ChbAutoRefresh.Location = new System.Drawing.Point(769, 323);
            this.ChbAutoRefresh.Name = "ChbAutoRefresh";
            this.ChbAutoRefresh.Size = new System.Drawing.Size(154, 17);
            this.ChbAutoRefresh.TabIndex = 11;
            this.ChbAutoRefresh.Text = "Automatyczne odświeżanie";
            this.ChbAutoRefresh.UseVisualStyleBackColor = true;
            // 
            // FMMCStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 425);
            this.Controls.Add(this.ChbAutoRefresh);
            this.Controls.Add(this.FormLogo);
            this.Controls.Add(this.BtnShow);
            this.Controls.Add(this.ChbEndFail);
            this.Controls.Add(this.ChbEndOk);
            this.Controls.Add(this.ChbProcessing);
            this.Controls.Add(this.ChbWaiting);
            this.Controls.Add(this.BevelStatusFilter);
            this.Controls.Add(this.BevelDateFilter);
            this.Controls.Add(this.DtStopFilter);
            this.Controls.Add(this.DtStartFilter);
            this.Controls.Add(this.LvMMCFiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FMMCStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMMCStatus";
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
