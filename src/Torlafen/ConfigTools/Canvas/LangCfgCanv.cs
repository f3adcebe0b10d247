/*
 * Lists the languages the localizer offers and, on save, writes the chosen language's name to
 * /Main/Language in the shared configuration. InitContent or SetContent fills the list and
 * preselects the entry whose LangName equals the current localizer language. GetContent stores the
 * choice, and the setting is written only when it differs from the stored value.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.ConfigTools.Canvas
{
    public partial class LangCfgCanv : UserControl,IConfigCanvas, ILocalizable
    {
        public LangCfgCanv()
        {
            this.InitializeComponent();
            this.Localize();
        }

        #region ILocalizable Members

        /// <summary>
        /// Only the heading is localized; when LC.Localizer is null the designer's default heading
        /// text stays.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.BevelLineActLang.Text = LC.Localizer["ConfigTools.BevelLineActLang"];
                this.BevelLineActLang.Refresh();
            }
        }

        #endregion

        // uzupełnia dostępne języki
        void LangFilesToTab()
        {
            this.ListBoxLang.Items.Clear();
            foreach (TorlafenLocalizer.LocalizeFile lFile in LC.Localizer.LangFiles)
            {
                this.ListBoxLang.Items.Add(lFile);
                // Selecting inside the loop means that if several files share the current language
                // name, the last one stays selected; if none matches, nothing is selected.
                if (lFile.LangName == LC.Localizer.Language)
                    this.ListBoxLang.SelectedIndex = ListBoxLang.Items.Count -1;
            }
        }

        // kod: /Main/Language
        bool LanguageChange()
        {
            // With no selection lang is null, the next line throws, and GetContent reports that as
            // false.
            TorlafenLocalizer.LocalizeFile lang = this.ListBoxLang.SelectedItem as TorlafenLocalizer.LocalizeFile;
            if (AGS.Config.GetValue("/Main/Language") != lang.LangName)
            {
                AGS.Config.PutValue("/Main/Language", lang.LangName);
                return true;
            }
            else
                return false;
        }

        #region IConfigCanvas Members

        public string MenuItemName
        {
            get { return LC.Localizer["ConfigTools.Language"]; }
        }

        public void InitContent()
        {
            // wypełnij zakładkę
            this.LangFilesToTab();
        }

        public void SetContent()
        {
            this.InitContent();
        }

//=========================================================================================
// Nieużywane.
//=========================================================================================
        public bool GetContent(ref object cnt) { return false; }
        public void SetContent(object cnt) { }
//=========================================================================================

        public bool GetContent()
        {
            // The return of LanguageChange is ignored, so true means only that no exception
            // occurred, whether or not the language actually changed.
            try
            {
                this.LanguageChange();
            }
            catch (Exception)
            {
                return false;
            }
           return true;
        }

        #endregion
    }
}
