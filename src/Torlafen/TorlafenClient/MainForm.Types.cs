using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Status;
using DevComponents.DotNetBar;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// Главное окно приложения
    /// </summary>
    public partial class MainForm : Form, ILocalizable, IContentNotify
    {
        #region Private classes
        /// <summary>
        /// Tracks which child windows are still loading data and runs the main window busy
        /// indicator while at least one of them is.
        /// </summary>
        private class BackgroundWorkWatcher
        {
            /// <summary>
            /// Holds each window at most once, so a window that sends Begin twice is still cleared
            /// by a single finishing message.
            /// </summary>
            List<Form> mWorkingForms;
            LabelItem mStatusLabel;
            /// <summary>
            /// Индикатор, показывающий что обрабатываются загруженные данные, на главном окне
            /// </summary>
            LemniscateIndicator mInd;

            /// <summary>
            /// Главное окно
            /// </summary>
            Form mParent;

            public BackgroundWorkWatcher(Form parentForm, LemniscateIndicator ind, LabelItem label)
            {
                // The label and indicator are used on every notification, so a missing one fails
                // at construction rather than later.
                if ((label == null) || (ind == null))
                {
                    throw new NullReferenceException();
                }

                mInd = ind;
                mWorkingForms = new List<Form>();
                mStatusLabel = label;
                mParent = parentForm;
            }

            /// <summary>
            /// Оборабатывает сообщение о работе с данными
            /// </summary>
            public void OnContentNotify(Form sender, ContentNotifyArgs args)
            {
                // Notification types not listed here leave the set unchanged but still update the
                // label and indicator state below.
                switch (args.NotifyType)
                {
                    case EContentNotifyType.Begin:
                        if (!mWorkingForms.Contains(sender))
                        {
                            mWorkingForms.Add(sender);
                        }
                        break;
                    //Если случилась ошибка, то форма все равно закончила загрузку
                    case EContentNotifyType.Completed:
                    // Error and Fail also count as finished, otherwise the indicator would keep
                    // running for a window that stopped loading.
                    case EContentNotifyType.Error:
                    case EContentNotifyType.Fail:
                        // Removing a window that never sent Begin is a no-op.
                        mWorkingForms.Remove(sender);
                        break;
                    case EContentNotifyType.AbortAll:
                        // AbortAll forgets every window at once, so the indicator stops even if
                        // some never report completion.
                        mWorkingForms.Clear();
                        break;
                }

                mStatusLabel.Text = args.Message;
                // Repaints the main window right away so the new status text shows during a long
                // load.
                mParent.Refresh();

                //Если в списке есть необработанные формы, то индикатор запущен, иначе он остановлен
                if (mWorkingForms.Count > 0)
                {
                    mInd.Active = true;
                }
                else
                {
                    mInd.Active = false;
                }
            }

            /// <summary>
            /// Forgets every window's busy mark at once (the global ClearIconFlag command) and
            /// stops the indicator.
            /// </summary>
            public void ClearIconForAll()
            {
                mWorkingForms.Clear();
                mInd.Active = false;
            }
        }
        #endregion

        #region Public delegates
        /// <summary>Делегат для lamda</summary>
        public delegate void CrashParamRefresh(MOInfo info);

        // ReSharper disable InconsistentNaming
        internal struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }
        #endregion

        #region Private delegates
        private delegate void RefreshFormsDelegate(DataTypes.CardFiles cardFileID, int recID, long token, ModTypes modType);

        private delegate void SMSReplyDelegate(int idUser, string number, string msg);
        private delegate void SetOwnerCallback(Form frm);
        #endregion
    }
}
