using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.Kernel
{
    /// <summary>
    /// TorlafenMessageBox
    /// </summary>
    public static class TorlafenMessageBox
    {
        /// <summary>
        /// No show TorlafenMessasBox
        /// </summary>
        public static bool NoShow = false;
        /// <summary>
        /// Form parent for TorlafenMessages
        /// </summary>
        public static Form MsgOwner = null;
        /// <summary>
        /// Holds every message box that is open right now, so that ActivateMsgBoxes can bring them
        /// forward. Each form is added just before its modal loop starts and removed once that loop
        /// returns.
        /// </summary>
        private static readonly List<FormMessage> MsgBoxes = new List<FormMessage>();
        /// <summary>
        /// Activate MsgBoxes
        /// </summary>
        public static void ActivateMsgBoxes()
        {
            // Brings each open message box back to the front, for example after the main window
            // has been activated over it. When no box is open the loop does nothing.
            foreach (FormMessage msgBox in MsgBoxes)
            {
                msgBox.Activate();
            }
        }

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static DialogResult Show(string caption)
        {
            // The single string is the caption, not the message text, so the body is left empty.
            return Show("", caption, null, MessageBoxButtons.OK, MessageBoxIconA.None, 0);
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, null, MessageBoxButtons.OK, MessageBoxIconA.None, 0);
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="msgTitle"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, string msgTitle)
        {
            return Show(text, caption, msgTitle, MessageBoxButtons.OK, MessageBoxIconA.None, 0);
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, null, buttons, MessageBoxIconA.None, 0);
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="msgTitle"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, string msgTitle, MessageBoxButtons buttons)
        {
            return Show(text, caption, msgTitle, buttons, MessageBoxIconA.None, 0);
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIconA icon)
        {
            return Show(text, caption, null, buttons, icon, 0);
        }
        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="selectButton"></param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIconA icon, int selectButton)
        {
            return Show(text, caption, null, buttons, icon, selectButton);
        }

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="msgTitle"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="selectButton">index select button 0, 1, 2</param>
        /// <returns></returns>
        public static DialogResult Show(string text, string caption, string msgTitle, MessageBoxButtons buttons, MessageBoxIconA icon, int selectButton = 0)
        {
            // When NoShow is set, no form is built and the call answers OK whatever buttons were
            // asked for. A caller that tests for Yes or Cancel will therefore take the OK path.
            if (NoShow)
            {
                return DialogResult.OK;
            }

            FormMessage frm = new FormMessage();
            // Both a null and an empty title fall back to "BradeZa" in the window bar.
            frm.Text = msgTitle != null && msgTitle.Length > 0 ? msgTitle : "BradeZa";
            frm.LabelTitle.Text = caption;
            // The text is wrapped in markup so the label shows it in white. Any markup inside the
            // text itself is passed through as part of that markup.
            frm.LabelMessage.Text = string.Format("<font color=\"white\">{0}</font>", text);
            // Resizes the label to fit the message panel after the text is set, so the size comes
            // from the final content.
            frm.LabelMessage.SetNewSize(frm.PanelMsg.Size, frm.PanelMsg.Padding.All, 2000, 1.5);
            frm.LabelMessage.Invalidate();

            switch (icon)
            {
                // Both None and any value outside the listed cases leave the form with no icon.
                case MessageBoxIconA.None:
                    {
                        frm.IconBox.Image = null;
                        break;
                    }
                case MessageBoxIconA.Question:
                    {
                        frm.IconBox.Image = Properties.Resources.ConfirmShield64;
                        break;
                    }
                case MessageBoxIconA.Error:
                    {
                        frm.IconBox.Image = Properties.Resources.ErrorShield64;
                        break;
                    }
                case MessageBoxIconA.Information:
                    {
                        frm.IconBox.Image = Properties.Resources.InfoShield64a;
                        break;
                    }
                case MessageBoxIconA.Correct:
                    {
                        frm.IconBox.Image = Properties.Resources.OKShield64;
                        break;
                    }
                case MessageBoxIconA.Warning:
                    {
                        frm.IconBox.Image = Properties.Resources.WarningShield64;
                        break;
                    }
                default:
                    {
                        frm.IconBox.Image = null;
                        break;
                    }
            }

            //set the buttons on the message box
            frm.LogoButtons.Buttons = buttons;
            // The selectButton value is an index into the chosen buttons: 0, 1 or 2, counted from
            // the first button.
            frm.LogoButtons.SelectButton = selectButton;
            // The form is added before ShowDialog because that call blocks until the user closes
            // the box. Adding it afterwards would hide it from ActivateMsgBoxes for as long as it
            // is shown.
            MsgBoxes.Add(frm);

            //show the message box
            DialogResult ret = frm.ShowDialog(MsgOwner);
            // The form is removed once the dialog has closed, so ActivateMsgBoxes never reaches a
            // form that has already been shut.
            MsgBoxes.Remove(frm);

            return ret;
        }
    }
}
