/*
 * Fills a drop-down with customer notification categories taken from a lazily built static
 * dictionary of shared entries. DictNotifiType.Dict creates one entry per category with a
 * localized name on first access. RefreshCombo appends those entries in a fixed order, and the
 * combo shows each entry's name through ToString. SelectedName and SelectedType read the chosen
 * entry back, and the SelectedType setter selects the first entry whose type matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Unsorted list of customer notification categories, shown in the order RefreshCombo adds
    /// them.
    /// </summary>
    public class ComboCliNotifiType : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components = null;

        public ComboCliNotifiType()
        {
            this.InitializeComponent();
            // InitializeComponent has already turned sorting off, and this line keeps it off once
            // construction ends.
            base.Sorted = false;
        }

        /// <summary>
        /// components is created in InitializeComponent, so it is never null by the time the
        /// control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DropDownList lets the user pick only an existing entry, never type free text; entries
        /// are drawn owner-drawn at a fixed 16-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.Size = new System.Drawing.Size(194, 22);
            this.Sorted = false;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Appends without clearing, so a second call lists each category twice. The entries are
        /// the shared instances from DictNotifiType.
        /// </summary>
        public void RefreshCombo()
        {
            // This lookup can be the first access to Dict, and that first access builds the shared
            // dictionary with localized names.
            CliNotifiObj obj = DictNotifiType.Dict[CliNotifiType.Application];
            base.Items.Add(obj);

            obj = DictNotifiType.Dict[CliNotifiType.Device];
            base.Items.Add(obj);

            obj = DictNotifiType.Dict[CliNotifiType.Fuel];
            base.Items.Add(obj);

            obj = DictNotifiType.Dict[CliNotifiType.Ideas];
            base.Items.Add(obj);

            obj = DictNotifiType.Dict[CliNotifiType.Payment];
            base.Items.Add(obj);            
        }

        public string SelectedName
        {
            get
            {
                // Design mode and an empty selection both give null, so a caller cannot tell the
                // two apart from this value alone.
                if (this.DesignMode)
                {
                    return null;
                }
                else
                {
                    CliNotifiObj obj = this.SelectedItem as CliNotifiObj;
                    if (obj != null)
                    {
                        return obj.Name;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }


        /// <summary>
        /// Nullable, so null stands for either design mode or no selection.
        /// </summary>
        public CliNotifiType? SelectedType
        {
            get
            {
                if (this.DesignMode)
                {
                    return null;
                }
                else
                {
                    CliNotifiObj obj = this.SelectedItem as CliNotifiObj;
                    if (obj != null)
                    {
                        return obj.Type;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            set
            {
                if (this.DesignMode)
                {
                    return;
                }

                // Items that are not CliNotifiObj are skipped, and the loop stops at the first
                // match; for example, setting Fuel after RefreshCombo selects the third entry.
                if (this.Items.Count > 0)
                {
                    foreach (object item in this.Items)
                    {
                        CliNotifiObj obj = item as CliNotifiObj;
                        // A null value matches no item.
                        if ((obj != null) && value.HasValue && (obj.Type == value.Value))
                        {
                            // Setting SelectedItem to a different entry raises the combo's usual
                            // selection-changed events.
                            this.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Immutable category entry. The parameterless constructor leaves the name and address empty.
    /// </summary>
    public class CliNotifiObj
    {
        private CliNotifiType mType;
        private string mName = "";
        private string mEmailAdres = "";

        /// <summary>
        /// mType keeps the enum's default value here, since no type is passed in.
        /// </summary>
        public CliNotifiObj() { }

        /// <summary>
        /// Arguments are stored as given, with no null check, so passing null as the name makes
        /// ToString return null.
        /// </summary>
        public CliNotifiObj(CliNotifiType type, string name, string email) 
        { 
            this.mType = type; 
            this.mName = name; 
            this.mEmailAdres = email; 
        }

        /// <summary>
        /// The combo displays this text.
        /// </summary>
        public override string ToString()
        {
            return (this.mName); 
        }

        public CliNotifiType Type
        {
            get { return this.mType; }
        }
        public string Name
        {
            get { return this.mName; }
        }
        public string EmailAdres
        {
            get { return this.mEmailAdres; }
        }
    }

    /// <summary>
    /// Holds the single shared table of category entries that every ComboCliNotifiType instance
    /// draws from.
    /// </summary>
    public class DictNotifiType
    {
        /// <summary>
        /// Built once, on first access, and never rebuilt.
        /// </summary>
        private static Dictionary<CliNotifiType, CliNotifiObj> mDict = null;

        public static Dictionary<CliNotifiType, CliNotifiObj> Dict
        {
            get
            {
                // Every later call returns this same dictionary, so all combos hold the very same
                // entry objects.
                if (mDict != null)
                {
                    return mDict;
                }
                // Names are localized at the moment of first access, so LC.Localizer must be set
                // by then, and a later language change does not update them. All five categories
                // are added, so lookups by these types find an entry.
                mDict = new Dictionary<CliNotifiType, CliNotifiObj>();
                // Each entry's key equals the type stored in it, which lets SelectedType map an
                // entry back to its key.
                mDict.Add(CliNotifiType.Application, new CliNotifiObj(CliNotifiType.Application, LC.Localizer["Common.NotifiAplication"], "NotifiAplication@notifications.example"));
                mDict.Add(CliNotifiType.Device, new CliNotifiObj(CliNotifiType.Device, LC.Localizer["Common.NotifiDevice"], "NotifiDevice@notifications.example"));
                mDict.Add(CliNotifiType.Fuel, new CliNotifiObj(CliNotifiType.Fuel, LC.Localizer["Common.NotifiFuel"], "NotifiFuel@notifications.example"));
                mDict.Add(CliNotifiType.Ideas, new CliNotifiObj(CliNotifiType.Ideas, LC.Localizer["Common.NotifiIdeas"], "NotifiIdeas@notifications.example"));
                mDict.Add(CliNotifiType.Payment, new CliNotifiObj(CliNotifiType.Payment, LC.Localizer["Common.NotifiPayment"], "NotifiPayment@notifications.example"));
                return mDict;
            }
        }
    }
}
