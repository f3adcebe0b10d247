/*
 * Lets a user send text commands to one tracking device and follow their delivery status. The
 * caller sets SerialNo and DevType, then calls InitContent. InitContent labels the device,
 * subscribes to the diagnostic connection's send-result event and fills the combo box with preset
 * frames for that device type. Picking a preset copies its text into the data box. Send encodes
 * the text, passes it to the connection with a new frame ID and lists it newest first. Result
 * events for this device update that frame's status by ID, and closing the form unsubscribes.
 */
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Torlafen.Service.Devices
{
    public class FRMSendData : Form, IFormInitialize, ILocalizable
    {
        /// <summary>
        /// Must be set through SerialNo before InitContent, which reads it for the label and for
        /// the preset frames.
        /// </summary>
        private ulong mSerialNo;
        private DataTypes.DeviceType mDevType;

        public FRMSendData()
        {
            this.InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            TorlafenLocalizer lc = LC.Localizer;
        }

        public ulong SerialNo
        {
            get { return mSerialNo; }
            set { mSerialNo = value; }
        }

        public DataTypes.DeviceType DevType
        {
            get { return mDevType; }
            set { mDevType = value; }
        }

        /// <summary>
        /// Returns true on every path. The not-supported suffix is only a label, so the form still
        /// opens; for types without presets the combo box stays empty.
        /// </summary>
        public bool InitContent()
        {
            this.LDeviceNo.Text = string.Format("{0} ({1})", mSerialNo, mDevType.ToString());
            // With serial 123 and TK10X, for example, the label reads "123 (TK10X)"; any type
            // outside these four also gets " (Not supported)" appended.
            if(mDevType != DataTypes.DeviceType.GT300 && mDevType != DataTypes.DeviceType.TK10X 
                && mDevType != DataTypes.DeviceType.Teltonika && mDevType != DataTypes.DeviceType.GT300XF)
            {
                this.LDeviceNo.Text += " (Not supported)";
            }
            if (AGS.DiagConn != null)
            {
                // OnFormClosing removes this handler; otherwise the connection would keep a
                // reference to this form and call into it after it closes.
                AGS.DiagConn.SendDevDataInfoMessageEvent += new global::Torlafen.Kernel.DiagConn2.SendDevDataInfoMessageDelegate(this.OnSendDevDataEvent);
            }
            this.SetupDefaultFrames();
            return true;
        }

        private void SetupDefaultFrames()
        {
            switch (mDevType)
            {
                case DataTypes.DeviceType.GT300:
                case DataTypes.DeviceType.TK10X:
                    this.SetupGosafeFrames();
                    break;
                case DataTypes.DeviceType.Teltonika:
                    this.SetupTeltonikaFrames();
                    break;
                case DataTypes.DeviceType.GT300XF:
                    this.SetupGosafeTKFrames();
                    break;
            }
        }

        private void SetupGosafeFrames()
        {
            DateTime uTCNow = DateTime.UtcNow;
            // The time stamp is taken once, when the presets are built, so every preset carries
            // the same hhmmss UTC value. For example, 09:05:07 UTC gives 090507, and with serial
            // 123 the first preset reads *HQ,123,R1,090507#.
            string str = string.Format("{0:D2}{1:D2}{2:D2}", uTCNow.Hour, uTCNow.Minute, uTCNow.Second);
            this.CBoxFrames.Items.Add(new DefaultFrame("Reset", string.Format("*HQ,{0},R1,{1}#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Licznik danych", string.Format("*HQ,{0},S27,{1},5#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Licznik danych - reset ", string.Format("*HQ,{0},S27,{1},0#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Stan pamięci", string.Format("*HQ,{0},S35,{1},0,5#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Interwał pamięci", string.Format("*HQ,{0},S35,{1},1,30#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Odczyt pamięci", string.Format("*HQ,{0},S36,{1},1,1000,1005#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Wyłączenie UDP", string.Format("*HQ,{0},S17,{1},0,1,1#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Interwały", string.Format("*HQ,{0},D1,{1},30,1,20#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Reset licznika KM", string.Format("*HQ,{0},S32,{1},0#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Sprawdzenie licznika KM", string.Format("*HQ,{0},S32,{1},1#", this.mSerialNo, str)));
            this.CBoxFrames.Items.Add(new DefaultFrame("Ustawienie KM (KM * 1943.861)", string.Format("*HQ,{0},S32,{1},2,0#", this.mSerialNo, str)));
        }

        private void SetupTeltonikaFrames()
        {
        }

        /// <summary>
        /// These presets are fixed strings that contain neither the serial number nor a time stamp.
        /// </summary>
        private void SetupGosafeTKFrames()
        {
            this.CBoxFrames.Items.Add(new DefaultFrame("GetAPN", "1"));
            this.CBoxFrames.Items.Add(new DefaultFrame("SetAPN", "1=internet,,"));
            this.CBoxFrames.Items.Add(new DefaultFrame("GetIP", "2"));
            this.CBoxFrames.Items.Add(new DefaultFrame("SetIP", "2=gateway01.example,1989"));
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (AGS.DiagConn != null)
            {
                // Removing a new delegate instance works because delegates compare equal when they
                // target the same method on the same object.
                AGS.DiagConn.SendDevDataInfoMessageEvent -= new global::Torlafen.Kernel.DiagConn2.SendDevDataInfoMessageDelegate(this.OnSendDevDataEvent);
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnBtnSendClick(object sender, EventArgs e)
        {
            // Only null or empty text is rejected here; text made only of spaces passes and is
            // trimmed to an empty frame.
            if (String.IsNullOrEmpty(TBoxData.Text))
                return;

            try
            {
                // Constructing the frame assigns its ID. The ID goes with the request so the later
                // result event can be matched back to this row.
                SendedFrame frame = new SendedFrame();
                frame.Data = TBoxData.Text.Trim();
                byte[] data = GetData(frame.Data);
                if(data == null)
                {
                    TorlafenMessageBox.Show("Brak wsparcia dla tego typu urządzenia", LC.Localizer["TorlafenClient.AppTitle"]);
                    return;
                }
                // A false return marks the frame Error at once; otherwise its state stays as
                // constructed until OnSendDevDataEvent reports back. The frame is listed in both
                // cases.
                if (!AGS.DiagConn.SendDeviceDataRequest(mSerialNo, mDevType, frame.ID, data))
                {
                    frame.State = SendState.Error;
                }
                AddFrame(frame);
                
            }
            catch(Exception ex)
            {
                // An exception from encoding or sending is shown in a message box, and no row is
                // added.
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["TorlafenClient.AppTitle"]);
            }
        }

        private void OnLvReportDblClick(object sender, EventArgs e)
        {
            if (LVSendReport.SelectedItems.Count != 1)
                return;

            // AddFrame is the only place rows are added and it always sets Tag to the SendedFrame,
            // so this cast holds. Double-clicking copies a past frame back into the data box for
            // resending.
            SendedFrame frame = (SendedFrame)LVSendReport.SelectedItems[0].Tag;
            TBoxData.Text = frame.Data;

        }

        private void OnSelectedFrameChange(object sender, EventArgs e)
        {
            if (CBoxFrames.SelectedIndex == -1)
                return;

            DefaultFrame frame = (DefaultFrame)CBoxFrames.SelectedItem;
            TBoxData.Text = frame.Data;
        }

        /// <summary>
        /// Encodes the text as ASCII for the four listed types, so characters outside ASCII become
        /// '?'. Any other type yields null, which OnBtnSendClick reports instead of sending.
        /// </summary>
        private byte[] GetData(string data)
        {
            switch (mDevType)
            {
                case DataTypes.DeviceType.GT300:
                case DataTypes.DeviceType.GT300F:
                case DataTypes.DeviceType.GT300XF:
                case DataTypes.DeviceType.TK10X:
                    return UTF8Encoding.ASCII.GetBytes(data);
                default:
                    return null;
            }
        }

        private void AddFrame(SendedFrame frame)
        {
            // Inserting at index 0 keeps the newest frame on top. The subitems follow the column
            // order time, data, status, and RefreshList relies on that order when it indexes
            // SubItems[2].
            ListViewItem item = LVSendReport.Items.Insert(0, frame.Time.ToString());
            item.SubItems.Add(frame.Data);
            item.SubItems.Add(frame.State.ToString());
            item.Tag = frame;
        }

        private delegate void SendDevDataEventDelegate(DataTypes.DeviceType type, ulong sn, int id, bool status);
        private void OnSendDevDataEvent(DataTypes.DeviceType type, ulong sn, int id, bool status)
        {
            // The connection raises this event for every device, so results for another device are
            // ignored.
            if (type != mDevType || sn != mSerialNo)
                return;

            if(this.InvokeRequired)
            {
                // Results may arrive on a non-UI thread. BeginInvoke re-enters this method on the
                // form's thread without blocking the caller, and the filter then runs again with
                // no effect.
                this.BeginInvoke(new SendDevDataEventDelegate(this.OnSendDevDataEvent), type, sn, id, status);
                return;
            }

            RefreshList(id, status);

        }

        private void RefreshList(int id, bool status)
        {
            // IDs are unique within the process, so the first match is the only one. An ID that is
            // not listed changes nothing.
            foreach (ListViewItem item in LVSendReport.Items)
            {
                SendedFrame frame = (SendedFrame)item.Tag;
                if (frame.ID == id)
                {
                    frame.State = status ? SendState.OK : SendState.Error;
                    item.SubItems[2].Text = frame.State.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Wymagane przez Projektanta
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Wyszyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
           
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta Windows Forms

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new OkCancelLogo();
            this.BtnSend = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.LDeviceNo = new System.Windows.Forms.Label();
            this.TBoxData = new System.Windows.Forms.TextBox();
            this.CBoxFrames = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.LVSendReport = new System.Windows.Forms.ListView();
            this.ColSendTime = new System.Windows.Forms.ColumnHeader();
            this.ColData = new System.Windows.Forms.ColumnHeader();
            this.ColStatus = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 236);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(541, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickCancel += new OkCancelLogo.EventHandler(this.OnCancelClick);
            // 
            // BtnSend
            // 
            this.BtnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSend.Location = new System.Drawing.Point(454, 64);
            this.BtnSend.Name = "BtnSend";
            this.BtnSend.Size = new System.Drawing.Size(75, 23);
            this.BtnSend.TabIndex = 1;
            this.BtnSend.Text = "Wyślij";
            this.BtnSend.UseVisualStyleBackColor = true;
            this.BtnSend.Click += new System.EventHandler(this.OnBtnSendClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Nr urządzenia:";
            // 
            // LDeviceNo
            // 
            this.LDeviceNo.AutoSize = true;
            this.LDeviceNo.Location = new System.Drawing.Point(93, 19);
            this.LDeviceNo.Name = "LDeviceNo";
            this.LDeviceNo.Size = new System.Drawing.Size(10, 13);
            this.LDeviceNo.TabIndex = 3;
            this.LDeviceNo.Text = " ";
            // 
            // TBoxData
            // 
            this.TBoxData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxData.Location = new System.Drawing.Point(92, 66);
            this.TBoxData.Name = "TBoxData";
            this.TBoxData.Size = new System.Drawing.Size(345, 20);
            this.TBoxData.TabIndex = 4;
            // 
            // CBoxFrames
            // 
            this.CBoxFrames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxFrames.FormattingEnabled = true;
            this.CBoxFrames.Location = new System.Drawing.Point(92, 39);
            this.CBoxFrames.MaxDropDownItems = 16;
            this.CBoxFrames.Name = "CBoxFrames";
            this.CBoxFrames.Size = new System.Drawing.Size(345, 21);
            this.CBoxFrames.TabIndex = 5;
            this.CBoxFrames.SelectedIndexChanged += new System.EventHandler(this.OnSelectedFrameChange);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Ramki:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Dane:";
            // 
            // LVSendReport
            // 
            this.LVSendReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LVSendReport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColSendTime,
            this.ColData,
            this.ColStatus});
            this.LVSendReport.FullRowSelect = true;
            this.LVSendReport.GridLines = true;
            this.LVSendReport.HideSelection = false;
            this.LVSendReport.Location = new System.Drawing.Point(12, 97);
            this.LVSendReport.MultiSelect = false;
            this.LVSendReport.Name = "LVSendReport";
            this.LVSendReport.Size = new System.Drawing.Size(517, 130);
            this.LVSendReport.TabIndex = 8;
            this.LVSendReport.UseCompatibleStateImageBehavior = false;
            this.LVSendReport.View = System.Windows.Forms.View.Details;
            this.LVSendReport.DoubleClick += new System.EventHandler(this.OnLvReportDblClick);
            // 
            // ColSendTime
            // 
            this.ColSendTime.Text = "Czas";
            this.ColSendTime.Width = 120;
            // 
            // ColData
            // 
            this.ColData.Text = "Dane";
            this.ColData.Width = 300;
            // 
            // ColStatus
            // 
            this.ColStatus.Text = "Status";
            this.ColStatus.Width = 70;
            // 
            // FRMSendData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(541, 284);
            this.Controls.Add(this.LVSendReport);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CBoxFrames);
            this.Controls.Add(this.TBoxData);
            this.Controls.Add(this.LDeviceNo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnSend);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRMSendData";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wysyłanie danych do urządzeń";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private OkCancelLogo okCancelLogo1;
        private Button BtnSend;
        private Label label1;
        private Label LDeviceNo;
        private TextBox TBoxData;
        private ComboBox CBoxFrames;
        private Label label3;
        private Label label4;
        private ListView LVSendReport;
        private ColumnHeader ColSendTime;
        private ColumnHeader ColData;
        private ColumnHeader ColStatus;
    }

    class SendedFrame
    {
        /// <summary>
        /// This counter is shared by all instances, so IDs stay unique across every open send form;
        /// the first three frames get 1, 2 and 3.
        /// </summary>
        private static int NewID = 0;
        public int ID;
        public string Data;
        public SendState State;
        /// <summary>
        /// Local time at construction, shown in the report's first column.
        /// </summary>
        public DateTime Time = DateTime.Now;

        public SendedFrame()
        {
            NewID++;
            ID = NewID;
        }
    }

    class DefaultFrame
    {
        public string Name;
        public string Data;

        public DefaultFrame(string name, string data)
        {
            Name = name;
            Data = data;
        }

        /// <summary>
        /// The combo box displays items through ToString, so a preset appears as, for example,
        /// GetIP [2].
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} [{1}]", Name, Data);
        }
    }
}
