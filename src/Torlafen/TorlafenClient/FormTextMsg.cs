/*
 * Shows one stored message in a dialog: the message type picks the icon, and a positive show time
 * starts a one-second countdown that keeps the close button disabled until it ends. The timer
 * tick, the closing handler and the close button share the remaining seconds and the blocking
 * flag. For Info messages that came from the database, the hide checkbox writes the user's choice
 * through a stored procedure. Links in the message text open through the shell.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo.Log;
using System.Data.SqlClient;
using System.Diagnostics;

namespace Torlafen.TorlafenClient
{
    public partial class FormTextMsg : Form, ILocalizable
    {
        /// <summary>
        /// Kept so the hide checkbox can send the message id after construction.
        /// </summary>
        private Message mMessageInfo;
        /// <summary>
        /// True while the countdown runs; the closing handler reads it.
        /// </summary>
        private bool mBlock = false;
        /// <summary>
        /// Seconds left before the dialog may be closed; the timer counts it down.
        /// </summary>
        private int mShowTime;

        public FormTextMsg(Message msg)
        {
            mMessageInfo = msg;

            InitializeComponent();
            // Runs before the lines below, so the countdown title and button text set later
            // replace the localized defaults.
            Localize();

            LabelMsg.BackColor = AGS.Const.TextBoxBgColor;
            LabelMsg.Text = msg.MsgText;
            Torlafen.DataTypes.MessageTypes msgType =
                (Torlafen.DataTypes.MessageTypes)msg.IdMessageType.Value;
            switch (msgType)
            {
                case Torlafen.DataTypes.MessageTypes.Error:
                    IconBox.Image = Torlafen.CommonComp.Properties.Resources.WarningShield64;
                    break;
                case Torlafen.DataTypes.MessageTypes.Info:
                    IconBox.Image = Torlafen.CommonComp.Properties.Resources.InfoShield64a;
                    break;
                case Torlafen.DataTypes.MessageTypes.Ok:
                    IconBox.Image = Torlafen.CommonComp.Properties.Resources.OKShield64;
                    break;
                // Payment messages reuse the OK icon; a type with no case here shows no icon.
                case Torlafen.DataTypes.MessageTypes.Payment:
                    IconBox.Image = Torlafen.CommonComp.Properties.Resources.OKShield64;
                    break;
                default:
                    IconBox.Image = null;
                    break;
            }

            // Hiding is stored per message id, so the option appears only for Info messages that
            // came from the database.
            if (msgType == DataTypes.MessageTypes.Info && !msg.OutSideDB)
            {
                ChBoxNoShow.Visible = true;
            }
            else
            {
                ChBoxNoShow.Visible = false;
            }

            mShowTime = msg.ShowTime.Value;
            // A show time of zero or less skips the countdown and enables the close button at
            // once.
            if (mShowTime > 0)
            {
                Text = string.Format(LC.Localizer["TorlafenClient.MsgShowTime"], mShowTime);
                TimerShowTime.Start();
                mBlock = true;
                ButtonClose.Text = mShowTime.ToString();
                ButtonClose.Enabled = false;
            }
            else
            {
                Text = LC.Localizer["TorlafenClient.Msg"];
                TimerShowTime.Stop();
                mBlock = false;
                ButtonClose.Text = LC.Localizer["TorlafenClient.ButtonClose"];
                ButtonClose.Enabled = true;
            }
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabelTitle.Text = LC.Localizer["TorlafenClient.MessageText"];
                Text = LC.Localizer["TorlafenClient.Msg"];
                ButtonClose.Text = LC.Localizer["TorlafenClient.ButtonClose"];
            }
        }

        private void TimerShowTime_Tick(object sender, EventArgs e)
        {
            // Each tick, one second apart, lowers the count while it is above 1. With a show time
            // of 3, the ticks show 2, then 1, and the third tick lands here with 1, stops the
            // timer and enables Close, about three seconds after opening.
            if (mShowTime > 1)
            {
                Text = string.Format(LC.Localizer["TorlafenClient.MsgShowTime"], --mShowTime);
                TimerShowTime.Start();
                mBlock = true;
                ButtonClose.Text = mShowTime.ToString();
                ButtonClose.Enabled = false;
            }
            else
            {
                Text = LC.Localizer["TorlafenClient.Msg"];
                TimerShowTime.Stop();
                mBlock = false;
                ButtonClose.Text = LC.Localizer["TorlafenClient.ButtonClose"];
                ButtonClose.Enabled = true;
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormPaymentMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the countdown runs, the dialog result is cleared to None; once it has ended,
            // the timer is stopped so no tick fires after closing.
            if (mBlock)
                DialogResult = DialogResult.None;
            else
                TimerShowTime.Stop();
        }

        private void ChBoxNoShow_CheckedChanged(object sender, EventArgs e)
        {
            // Each change of the box sends one call, so unchecking it sends false with the same
            // message and user.
            bool add = ChBoxNoShow.Checked;
            if (mMessageInfo.IdMessage.IsNull) return;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "modMessageHide";
                cmd.Parameters.Add("@idMsg", System.Data.SqlDbType.Int).Value = mMessageInfo.IdMessage.Value;
                cmd.Parameters.Add("@idUser", System.Data.SqlDbType.Int).Value = AGS.Glob.User.IdDbUser;
                cmd.Parameters.Add("@add", System.Data.SqlDbType.Bit).Value = add;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Database errors are only logged; the checkbox keeps the state the user set.
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                // Runs on success and on failure, so the shared connection is handed back after
                // every attempt.
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        private void LabelMsg_MarkupLinkClick(object sender, DevComponents.DotNetBar.MarkupLinkClickEventArgs e)
        {
            string url = string.Format(new CultureInfo("en-US", false).NumberFormat, e.HRef);
            // Shell execution opens the link with whatever the system has registered for it; a
            // failure to start is only logged.
            ProcessStartInfo psi = new ProcessStartInfo(url);
            psi.UseShellExecute = true;
            try
            {
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }
    }
}
