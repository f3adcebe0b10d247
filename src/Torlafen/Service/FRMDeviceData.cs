/*
 * Requests stored frames for one device and one time range over DiagConn, shows them in a list
 * view through a viewer picked by device type, and lets the user save the raw reply bytes or
 * export the list to CSV. Callers set SerialNo and DevType before InitContent, which subscribes to
 * DiagConn.DevFramesMessageEvent; OnFormClosing unsubscribes. Pobierz builds mFilter, sends it,
 * disables itself and starts a 30-second countdown run by the one-second timer. OnDevFramesReceive
 * accepts only replies equal to mFilter, moves them to the UI thread and hands them to
 * SetupContent. Right-clicking the column header opens a column visibility menu; right-clicking a
 * row opens a tire-pressure dialog for iTek frames.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

using FentaTo.Log;
using Torlafen.SharedObj.ITek;
using Torlafen.CommonComp;
using DevComponents.DotNetBar;
using System.Runtime.InteropServices;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.SharedObj;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;

namespace Torlafen.Service
{
    public partial class FRMDeviceData: Form, IFormInitialize, ILocalizable
    {
        /// <summary>
        /// Set through SerialNo before InitContent; shown in the title and label and sent in the
        /// request filter.
        /// </summary>
        private UInt64 mSerialNo = 0;
        private DeviceType mDevType;

        /// <summary>
        /// The most recent request; incoming replies are compared to it with Equals, so replies to
        /// any other filter are ignored.
        /// </summary>
        private Shared.Communication3.MSG_DevDataFilter mFilter = null;

        /// <summary>
        /// Raw bytes of the last accepted reply; null while a request is pending, which both save
        /// buttons and the countdown check.
        /// </summary>
        private byte[] mReply=null;

        /// <summary>
        /// Seconds left before Pobierz is re-enabled: 30 when a request is sent, 0 once a reply is
        /// handled.
        /// </summary>
        private Int32 mTimeOut = 0;
        /// <summary>
        /// Stays null for unsupported device types, for which InitContent disables Pobierz so
        /// SetupContent is never reached with it.
        /// </summary>
        private FrameViewer mViewer = null;

        public FRMDeviceData()
        {
            InitializeComponent();
            Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            var local = LC.Localizer;
        }

        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Uses mDevType and mSerialNo, so both must be set first. The default range is the current
        /// local day, e.g. 00:00:00 to 23:59:59. Returns true even for unsupported types.
        /// </summary>
        public bool InitContent()
        {
            LType.Text = GetDeviceTypeName(mDevType);
            Text = string.Format("{0} [{1}] - Podgląd danych", mSerialNo, LType.Text);
            LSerialNumber.Text = mSerialNo.ToString();

            DiagConn.DevFramesMessageEvent += OnDevFramesReceive;
            DateTime utcnow = DateTime.Now;
            DtRange.StartDateTime = utcnow.Date;
            DtRange.StopDateTime = utcnow.Date.AddDays(1).AddSeconds(-1);

            switch (mDevType)
            {
                case DeviceType.ModTyp_EyeTek_2_4:
                    mViewer = new EyeOnViewer(LvRecords);
                    break;
                case DeviceType.ModTyp_iTek:
                    mViewer = new ITekViewer(LvRecords);
                    break;
                case DeviceType.ModTyp_GOSAFE_TK:
                    mViewer = new GosafeTKViewer(LvRecords);
                    break;
                case DeviceType.ModTyp_9600:
                    mViewer = new GosafeViewer(LvRecords);
                    break;
                case DeviceType.ModTyp_ML_4:
                    mViewer = new TeltonicaViewer(LvRecords);
                    break;
                case DeviceType.ModTyp_EyeTek_CAN2:
                    mViewer = new SatDogViewer(LvRecords);
                    break;
                case DeviceType.ModTyp_EyeTek_310:
                    mViewer = new VTXXViewer(LvRecords);
                    break;
                // No viewer exists for this type, so fetching is disabled rather than failing
                // later in SetupContent.
                default:
                    BtnGetData.Enabled = false;
                    TorlafenMessageBox.Show("Urządzenie tego typu nie jest obsługiwane", "BradeZa");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Fixed display names for known types; any other value falls back to the enum member name.
        /// </summary>
        private string GetDeviceTypeName(DeviceType devType)
        {
            switch (devType)
            {
                case DeviceType.ModTyp_Offline:
                    return "Offline";
                case DeviceType.ModTyp_EyeTek_2_4:
                    return "EyeTek 2.4";
                case DeviceType.ModTyp_9600:
                    return "9600 (ML 3)";
                case DeviceType.ModTyp_Personal:
                    return "Personal";
                case DeviceType.ModTyp_ML_211:
                    return "ML-211";
                case DeviceType.ModTyp_RPK:
                    return "RPK";
                case DeviceType.ModTyp_EyeTek_CAN2:
                    return "EyeTek CAN2";
                case DeviceType.ModTyp_Stepp:
                    return "Stepp";
                case DeviceType.ModTyp_EyeTek_310:
                    return "EyeTek 310";
                case DeviceType.ModTyp_ML_4:
                    return "ML 4.2";
                case DeviceType.ModTyp_GOSAFE_TK:
                    return "ML 3.5";
                case DeviceType.ModTyp_EyeTek_Spy:
                    return "EyeTek Spy";
                case DeviceType.ModTyp_iTek:
                    return "iTek";
            }
            return devType.ToString();
        }

        #endregion

        /// <summary>
        /// Unsubscribes so the event source stops calling back into a closed form.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            DiagConn.DevFramesMessageEvent -= OnDevFramesReceive;
        }


        private void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Counts down only while a request is pending: filter set, no reply yet, time left. From
        /// 30 the first tick shows 29; when it reaches 0 the button resets so the user can retry.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (mFilter != null &&
                mReply == null &&
                mTimeOut > 0)
            {
                mTimeOut--;
                if (mTimeOut > 0)
                {
                    BtnGetData.Text = string.Format("Pobieranie danych ({0})", mTimeOut);
                }
                else
                {
                    BtnGetData.Text = "Pobierz";
                    BtnGetData.Enabled = true;
                }
            }
        }

        private void OnBtnGetDataClick(object sender, EventArgs e)
        {
            try
            {
                // Range must be non-empty and at most two days; a full day 00:00:00 to 23:59:59
                // passes, three days are refused.
                if (DtRange.StopUTC <= DtRange.StartUTC)
                {
                    TorlafenMessageBox.Show("Niepoprawny przedział czasu.", "BradeZa");
                    return;
                }
                if ((DtRange.StopUTC - DtRange.StartUTC).TotalDays > 2)
                {
                    TorlafenMessageBox.Show("Zbyt długi przedział czasu.", "BradeZa");
                    return;
                }

                mFilter = new Shared.Communication3.MSG_DevDataFilter();
                mFilter.DevType = mDevType;
                mFilter.FilterType = Shared.Communication3.MSG_DevDataFilter.FilterBy.ByDate;
                // ML_4 receives UTC bounds; every other type receives the local times from the
                // control.
                if (mDevType == DeviceType.ModTyp_ML_4)
                {
                    mFilter.S_RangeFrom = DtRange.StartUTC;
                    mFilter.S_RangeTo = DtRange.StopUTC;
                }
                else
                {
                    mFilter.S_RangeFrom = DtRange.StartDateTime;
                    mFilter.S_RangeTo = DtRange.StopDateTime;
                }
                if (mDevType == DeviceType.ModTyp_EyeTek_2_4)
                {
                    // Six-digit zero padding with a fixed prefix, e.g. serial 42 becomes
                    // "EONX000042".
                    mFilter.S_SerialNo = string.Format("EONX{0:D06}", mSerialNo);
                }
                else
                {
                    mFilter.S_SerialNo = mSerialNo.ToString();
                }
                // If the request is not sent, Pobierz stays enabled and no countdown starts.
                if (!DiagConn.GetDeviceData(mFilter))
                {
                    return;
                }
                // A disabled Pobierz is the pending-request flag that SetupContent checks before
                // accepting a reply.
                BtnGetData.Enabled = false;

                // Cleared so the timer counts down and the save buttons cannot write data from an
                // earlier request.
                mReply = null;
                mTimeOut = 30;

                ClearContent();
            }
            catch (Exception Ex)
            {
                TorlafenMessageBox.Show(Ex.Message, "BradeZa");
            }
        }

        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            if (mReply == null)
            {
                TorlafenMessageBox.Show("Brak danych do zapisu", "BradeZa");
            }
            else if (SaveDataDlg.ShowDialog() == DialogResult.OK)
            {
                SaveData(SaveDataDlg.FileName);
            }
        }

        /// <summary>
        /// Each row's Tag holds the IFrame the viewer added for it; activating a row opens that
        /// frame's bytes in a binary viewer.
        /// </summary>
        private void OnItemActivate(object sender, EventArgs e)
        {
            if (LvRecords.SelectedItems.Count != 1)
            {
                return;
            }
            IFrame frm = (IFrame)LvRecords.SelectedItems[0].Tag;
            Service.BinDataView frmBDV = new Service.BinDataView();
            frmBDV.SetBuff(frm.Data, 0, frm.Data.Length);
            frmBDV.ShowDialog(this);
        }

        /// <summary>
        /// Snaps the range to the whole start day: a start of 10:30 on day D gives D 00:00:00 to D
        /// 23:59:59.
        /// </summary>
        private void OnBtnPrevEqClick(object sender, EventArgs e)
        {
            DtRange.StartDateTime = DtRange.StartDateTime.Date;
            DtRange.StopDateTime = DtRange.StartDateTime.Date.AddSeconds(86400 - 1);
        }

        /// <summary>
        /// Shifts the range back by its length plus one second so inclusive ranges tile without gap
        /// or overlap: 00:00:00 to 23:59:59 spans 23:59:59, the step is one day, giving the
        /// previous whole day. Reversed ranges are left alone.
        /// </summary>
        private void OnBtnPrevClick(object sender, EventArgs e)
        {
            if (DtRange.StopDateTime < DtRange.StartDateTime)
            {
                return;
            }

            TimeSpan ts = (DtRange.StopDateTime - DtRange.StartDateTime).Add(TimeSpan.FromSeconds(1));
            DtRange.StartDateTime = DtRange.StartDateTime - ts;
            DtRange.StopDateTime = DtRange.StopDateTime - ts;
        }

        /// <summary>
        /// Same step as OnBtnPrevClick, forward: 00:00:00 to 23:59:59 moves to the next whole day.
        /// </summary>
        private void OnBtnNextClick(object sender, EventArgs e)
        {
            if (DtRange.StopDateTime < DtRange.StartDateTime)
            {
                return;
            }

            TimeSpan ts = (DtRange.StopDateTime - DtRange.StartDateTime).Add(TimeSpan.FromSeconds(1));
            DtRange.StartDateTime = DtRange.StartDateTime + ts;
            DtRange.StopDateTime = DtRange.StopDateTime + ts;
        }

        /// <summary>
        /// Snaps the range to the whole day of the current stop date.
        /// </summary>
        private void OnBtnNextEqClick(object sender, EventArgs e)
        {
            DtRange.StartDateTime = DtRange.StopDateTime.Date;
            DtRange.StopDateTime = DtRange.StopDateTime.Date.AddSeconds(86400 - 1);
        }

        /// <summary>
        /// May run on a non-UI thread; the filter check comes first, then BeginInvoke re-enters
        /// this method on the UI thread where SetupContent runs.
        /// </summary>
        private void OnDevFramesReceive(Shared.Communication3.MSG_DevDataFilter option, byte[] devData)
        {
            if (!option.Equals(mFilter))
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new DevFramesDelegate(OnDevFramesReceive), new object[] { option, devData });
                return;
            }
            SetupContent(option, devData);
        }


        private void ClearContent()
        {
            LvRecords.Items.Clear();
            BtnSave.Enabled = false;
            BtnSaveTxt.Enabled = false;
        }

        /// <summary>
        /// An enabled Pobierz means no request is pending (it timed out or was never sent), so late
        /// replies are dropped. A null reply ends the wait but leaves the list empty and saving
        /// disabled.
        /// </summary>
        private void SetupContent(Shared.Communication3.MSG_DevDataFilter option, byte[] devData)
        {
            if (BtnGetData.Enabled)
            {
                return;
            }

            mTimeOut = 0;
            BtnGetData.Text = "Pobierz";
            BtnGetData.Enabled = true;

            if (devData == null)
            {
                return;
            }

            // Kept before parsing so the raw reply can still be saved even if the viewer throws.
            mReply = devData;

            try
            {
                mViewer.SetupContent(devData);
                // Reaching 10000 rows is reported as the transfer limit, prompting a narrower or
                // later range.
                if (LvRecords.Items.Count >= 10000)
                {
                    TorlafenMessageBox.Show("Osiągnięto limit przesłanych ramek. Zmień czas by pobrać następne.", "BradeZa");
                }
            }
            catch (Exception Ex)
            {
                Logs.Log(Logs.LogLevel.Error, Ex);
                TorlafenMessageBox.Show(Ex.Message, "BradeZa");
            }

            BtnSave.Enabled = true;
            BtnSaveTxt.Enabled = true;
        }

        #region Nested Types

        /// <summary>
        /// Matches OnDevFramesReceive so BeginInvoke can re-enter it on the UI thread.
        /// </summary>
        private delegate void DevFramesDelegate(Shared.Communication3.MSG_DevDataFilter option, byte[] devData);

        #endregion

        public ulong SerialNo
        {
            get { return mSerialNo; }
            set { mSerialNo = value; }
        }

        public DeviceType DevType
        {
            get { return mDevType; }
            set { mDevType = value; }
        }

        /// <summary>
        /// Writes the reply bytes unchanged, replacing any existing file; the finally block closes
        /// the stream only when writing failed part way.
        /// </summary>
        private void SaveData(string fName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fName, FileMode.Create, FileAccess.Write, FileShare.Read);
                stream.Write(mReply, 0, mReply.Length);
                stream.Close();
                // Nulled so the finally block does not close the stream a second time.
                stream = null;

            }
            catch (Exception Ex)
            {
                Logs.Log(Logs.LogLevel.Error, Ex);
                TorlafenMessageBox.Show(Ex.Message, "BradeZa");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds the header menu: index 0 toggles all, index 1 is a separator, then one
        /// checkable item per column in collection order, checked when the column's width is
        /// non-zero and tagged with that column. It reflects the columns present when called.
        /// </summary>
        public void InitializeMenuStrip()
        {
            if (HeaderStrip == null)
                return;
            HeaderStrip.Items.Clear();
            HeaderStrip.Items.Add(MenuStripHeader());
            HeaderStrip.Items.Add(new ToolStripSeparator());
            foreach (ColumnHeader col in LvRecords.Columns)
            {
                ToolStripMenuItem tMenu = new ToolStripMenuItem();
                tMenu.Text = col.Text;
                tMenu.CheckOnClick = true;
                tMenu.Checked = col.Width != 0;
                tMenu.Tag = col;
                tMenu.CheckedChanged += new EventHandler(tMenu_CheckedChanged);
                HeaderStrip.Items.Add(tMenu);
            }
        }

        /// <summary>
        /// The toggle-all item starts checked, matching columns that start visible.
        /// </summary>
        private ToolStripMenuItem MenuStripHeader()
        {
            ToolStripMenuItem tHeader= new ToolStripMenuItem { Text = "zaznacz / odznacz wszystko", CheckOnClick = true, Checked = true };
            tHeader.CheckedChanged += new EventHandler(tHeader_CheckedChanged);
            return tHeader;
        }

        /// <summary>
        /// Attached to HeaderStrip: cancelling close on item clicks keeps the menu open so several
        /// columns can be toggled in one go.
        /// </summary>
        private void CMenuStrip_Closing(object sender,ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked) 
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The Opening handler of CMenuStrip decides whether the header menu or the row menu is
        /// shown.
        /// </summary>
        private void LvRecords_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right) return;
            CMenuStrip.Show();
        }

        /// <summary>
        /// Applies the new width to the tagged column; if no column item remains checked, the first
        /// one is checked again so at least one column stays visible.
        /// </summary>
        private void tMenu_CheckedChanged(object sender, EventArgs e)
        {
            RefreshMenuStrip(sender);
            LvRecords.Invalidate();
            if(LastSelected()) CheckFirstMStrip();
        }

        /// <summary>
        /// Setting Checked on every item, this one included, raises each column item's
        /// CheckedChanged and so updates every column width.
        /// </summary>
        private void tHeader_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem tMenu=sender as ToolStripMenuItem;
            if(tMenu==null) return;
            foreach (object item in HeaderStrip.Items)
            {
                ToolStripMenuItem hItem = item as ToolStripMenuItem;
                if (hItem != null)
                    hItem.Checked = tMenu.Checked;
            }
            CheckFirstMStrip();
        }

        /// <summary>
        /// Unchecking hides a column with width 0; rechecking a hidden column gives it 120, while a
        /// column that still has a width keeps it.
        /// </summary>
        private void RefreshMenuStrip(object obj)
        {
            ToolStripMenuItem tMenu = obj as ToolStripMenuItem;
            if (tMenu == null) return;
            ColumnHeader tag = tMenu.Tag as ColumnHeader;
            if (tag == null) return;
            if (!tMenu.Checked)
            {
                tag.Width = 0;
                return; ;
            }
            if (tag.Width == 0)
                tag.Width = 120;
        }

        /// <summary>
        /// Returns false at the first checked column item and true only when no column item is
        /// checked.
        /// </summary>
        private bool LastSelected()
        {
            int iChecks = 0;
            foreach (object item in HeaderStrip.Items)
            {
                ToolStripMenuItem tMenu = item as ToolStripMenuItem;
                if (tMenu != null)
                {
                    ColumnHeader tag = tMenu.Tag as ColumnHeader;
                    if (tag != null)
                        if (tMenu.Checked)    
                        {
                            iChecks++;
                            if (iChecks > 0) return false;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Index 2 is the first column item in the layout built by InitializeMenuStrip.
        /// </summary>
        private void CheckFirstMStrip()
        {
            ToolStripMenuItem tMenu = HeaderStrip.Items[2] as ToolStripMenuItem;
            if (tMenu == null) return;
            tMenu.Checked = true;
        }

        /// <summary>
        /// Used to find the list view's header, a child window of its handle, and read its screen
        /// rectangle.
        /// </summary>
        [DllImport("user32.Dll")]
        private static extern int EnumChildWindows(IntPtr hWndParent, EnumWinCallBack callBackFunc, IntPtr lParam);
        private delegate bool EnumWinCallBack(IntPtr hwnd, IntPtr lParam);
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public Int32 Left;
            public Int32 Top;
            public Int32 Right;
            public Int32 Bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Screen rectangle of the child window found by EnumWindowCallBack; Empty when its
        /// rectangle cannot be read.
        /// </summary>
        private Rectangle HeaderRect = Rectangle.Empty;

        /// <summary>
        /// Places columns by DisplayIndex so positions match on-screen order after the user drags
        /// columns around.
        /// </summary>
        private static ColumnHeader[] GetOrderedHeaders(ListView lv)
        {
            ColumnHeader[] colArr = new ColumnHeader[lv.Columns.Count];
            foreach (ColumnHeader c in lv.Columns)
            {
                colArr[c.DisplayIndex] = c;
            }
            return colArr;
        }
        
        private void HandleRightClickOnHeader(ColumnHeader header)
        {
            HeaderStrip.Tag = header;
            HeaderStrip.Show(Control.MousePosition);
        }

        /// <summary>
        /// Records the first child window's rectangle and returns false to stop enumeration there.
        /// </summary>
        private bool EnumWindowCallBack(IntPtr hwnd, IntPtr lParam)
        {
            RECT re;
            if (!GetWindowRect(hwnd, out re))
            {
                HeaderRect = Rectangle.Empty;
                return false;
            }
            HeaderRect = new Rectangle(re.Left, re.Top, re.Right - re.Left, re.Bottom - re.Top);
            return false;
        }

        /// <summary>
        /// Inside the header, the row menu is cancelled and the column under the pointer is found
        /// by summing widths in display order: widths 100, 0, 80 with the pointer 150 px from the
        /// left give sums 100, 100, 180, so the third column is chosen; hidden zero-width columns
        /// never match.
        /// </summary>
        private void CMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            EnumChildWindows(LvRecords.Handle, new EnumWinCallBack(EnumWindowCallBack), IntPtr.Zero);
            if (HeaderRect.Contains(Control.MousePosition))
            {
                e.Cancel = true;
                int pmx = Control.MousePosition.X - HeaderRect.Left;
                int clientx = 0;
                foreach (ColumnHeader header in GetOrderedHeaders(LvRecords))
                {
                    clientx += header.Width;
                    if (clientx > pmx)
                    {
                        HandleRightClickOnHeader(header);
                        return;
                    }
                }
                return;
            }
            // Outside the header the row menu opens only when the selected row has tire data.
            e.Cancel = !TiresAvailable();
            return;
        }

        /// <summary>
        /// True only when the first selected row's Tag is an ITekFrame whose record carries a
        /// non-null tire collection.
        /// </summary>
        private bool TiresAvailable()
        {
            if (LvRecords.SelectedIndices.Count > 0)
            {
                ITekFrame frm = LvRecords.SelectedItems[0].Tag as ITekFrame;
                if (frm != null)
                    if (frm.Record.Tires != null) return true;
            }
            return false;
        }

        private void toolStripMenuConti_Click(object sender, EventArgs e)
        {
            if (TiresAvailable())
            {
                // The dialog receives the tire keys copied into a new list.
                FRMContiPressure frmCp = new FRMContiPressure(new List<byte>(
                    ((ITekFrame)LvRecords.SelectedItems[0].Tag).Record.Tires.Keys));
                frmCp.ShowDialog(this);
            }
        }

        /// <summary>
        /// Exports the list view as displayed through ExportCsv, not the raw bytes, but still
        /// requires a reply; the success message appears only when export did not throw.
        /// </summary>
        private void BtnSaveTxt_Click(object sender, EventArgs e)
        {
            if (mReply == null)
            {
                TorlafenMessageBox.Show("Brak danych do zapisu", "BradeZa");
                return;
            }
            else if (SaveFileDialogTxt.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ExportCsv.ExportToCsv(LvRecords, SaveFileDialogTxt.FileName);
                }
                catch (Exception Ex)
                {
                    Logs.Log(Logs.LogLevel.Error, Ex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.SaveFileError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                TorlafenMessageBox.Show("Zapis ukończony", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Info);
            }
        }
    }
}
