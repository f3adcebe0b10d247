/*
 * Dialog that lets the user pick objects and their alarm relations through an embedded
 * AlarmObjects control and returns the edited list through CurrentObjects; nothing is stored here.
 * The embedded control's own Save and Cancel are hidden, and InitContent must run before
 * SetContent because it prepares that control.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.DataTypes;
#endregion

namespace Torlafen.Alarms
{
    public partial class FAlarmObjects : Form, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FAlarmObjects ()
        {
            InitializeComponent ();
            Localize ();
        }
        /// <summary>
        /// Localizer
        /// </summary>
        public void Localize ()
        {
            if (LC.Localizer != null) {
                this.Text = LC.Localizer["AlarmMod.FAlarmObjectsTitle"];
                saveCancelLogo1.SetSaveLabel (LC.Localizer["Common.Button_OK"]);
            }       
        }

        public bool InitContent ()
        {
            // Starts read-only; SetContent then passes true, so editing becomes possible once a
            // list is loaded.
            AlarmObjectsTree.InitContent (false);
            AlarmObjectsTree.HideSaveBtns ();
            return true;
        }
        public void SetContent (List<AlarmObject> objs)
        {
            // Заполняем список
            AlarmObjectsTree.SetContent (objs, true);
        }
        private bool CheskData ()
        {
            // Same check as the embedded control's Save: when no object has a relation other than
            // Deny, the user must confirm.
            if (!AlarmObjectsTree.AnyObjects) {
                if (TorlafenMessageBox.Show (LC.Localizer["AlarmMod.NoObjectsQuestion"],
                                         LC.Localizer["AlarmMod.AlarmsMObjTitle"],
                                         MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
                    return false;
            }
            return true;
        }
        private void OnBtnSaveClick (object sender, EventArgs e)
        {
            // DialogResult None keeps the dialog open after a declined confirmation.
            if (CheskData ()) {
                DialogResult = DialogResult.OK;
            }
            else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Вывод справки
        /// </summary>
        private void OnBtnHelpClick (object sender, EventArgs e)
        {
            AGS.ShowHelp (this, "FGetAlarm");
        }

        #region public properties
        public List<AlarmObject> CurrentObjects
        {
            get { 
                return AlarmObjectsTree.CurrentObjects; 
            }
        }
        #endregion
    }
}
