/*
 * Fills a drop-down with aggregate values from the application's card-file cache and reports the
 * selected one's id and name. Each refresh method clears the list first and leaves it empty when
 * its cache is missing; they differ in which entries they include and how they are ordered.
 * Entries are AggregateValueObj items whose Index serves as the id, and both getters return null
 * at design time.
 */
using System;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class ComboAggregationValues : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components = null;

        public ComboAggregationValues()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Odświeża Combobox
        /// </summary>
        public void RefreshCombo()
        {
            // The control starts sorted, so entries appear in ToString order unless an earlier
            // RefreshCombo(bool) call has turned sorting off.
            base.Items.Clear();
            AggregationValuesCache values = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as AggregationValuesCache;
            if (values == null)
            {
                return;
            }
            foreach (AggregateValueObj item in values.Items)
            {
                base.Items.Add(item);
            }
        }

        /// <summary>
        /// Odświeża Combobox, z domyślnym 'All' dodawanym na początek
        /// </summary>
        public void RefreshCombo(bool withAll)
        {
            base.Items.Clear();
            // Sorting is on while cache entries are added and switched off afterwards, so the All
            // entry inserted at position 0 stays first; sorting then stays off for later
            // refreshes.
            base.Sorted = true;
            AggregationValuesCache values = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as AggregationValuesCache;
            if (values == null)
            {
                return;
            }
            foreach (AggregateValueObj item in values.Items)
            {
                base.Items.Add(item);
            }
            base.Sorted = false;
            if (withAll)
            {
                // The All entry has Index 0, so SelectedID reports 0 when it is chosen.
                AggregateValueObj all = new AggregateValueObj();
                all.Index = 0;
                all.IsUserDefined = false;
                all.Name = LC.Localizer["CardFiles.AllAggregations"];
                base.Items.Insert(0, all);
            }
        }
        /// <summary>
        /// Odświeża Combobox, zawierając wyłacznie wartości definiowane urzytkownika
        /// </summary>
        public void RefreshUserDef()
        {
            base.Items.Clear();
            AggregationValuesCache values = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as AggregationValuesCache;
            if (values == null)
            {
                return;
            }
            foreach (AggregateValueObj item in values.Items)
            {
                // Keeps only user-defined aggregate values.
                if (item.IsUserDefined)
                {
                    base.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Lists one entry per non-archived event condition of measure object idMo. userDef true
        /// keeps user-defined conditions and false keeps the others, while a condition whose
        /// aggregate id equals addAgg is kept either way. Example: userDef false and addAgg 7 keep
        /// a user-defined condition with aggregate 7 but skip one with aggregate 5.
        /// </summary>
        public void RefreshForMO(int idMo, bool userDef, int addAgg)
        {
            base.Items.Clear();
            EventConditionsCache ecc = AGS.CacheMgr.GetCache(CardFiles.EventConditions) as EventConditionsCache;
            if (ecc == null)
            {
                return;
            }
            foreach (EventConditionObj item in ecc.Items)
            {
                if ((item.IdMeasureObject == idMo)&&(!item.IsArchived))
                {
                    if (userDef)
                    {
                        if ((!item.IsUserDefined)&&(item.IdAggregateValue != addAgg))
                        { 
                            continue; 
                        }
                    }
                    else
                    {
                        if ((item.IsUserDefined)&&(item.IdAggregateValue != addAgg))
                        {
                            continue;
                        }
                    }
                    // Entries are built from the condition's own aggregate id and name, not looked
                    // up in the aggregation cache.
                    AggregateValueObj avo = new AggregateValueObj();
                    avo.Index = item.IdAggregateValue;
                    avo.Name = item.AggregateName;
                    avo.IsUserDefined = item.IsUserDefined;
                    base.Items.Add(avo);
                }
            }
        }

        public string SelectedAggName
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                AggregateValueObj avo = this.SelectedItem as AggregateValueObj;
                if (avo != null)
                {
                    return avo.Name;
                }
                // Returns an empty string, not null, when nothing or a non-aggregate item is
                // selected.
                return "";
            }
        }

        public int? SelectedID
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                AggregateValueObj aa = this.SelectedItem as AggregateValueObj;
                if (aa != null)
                {
                    return aa.Index;
                }
                return null;
            }
            set
            {
                if (DesignMode)
                {
                    return;
                }
                if (base.Items.Count > 0)
                {
                    foreach (object item in base.Items)
                    {
                        AggregateValueObj ar = item as AggregateValueObj;
                        // Selects the first entry whose Index equals value; a null value or an id
                        // not in the list leaves the selection unchanged.
                        if ((ar != null)&&(ar.Index == value))
                        {
                            base.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reports whether any entry has the given Index.
        /// </summary>
        private bool ContaindItems(int id)
        {
            foreach (object item in this.Items)
            {
                AggregateValueObj _item = item as AggregateValueObj;
                if ((_item != null)&&(_item.Index == id))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DropDownList forbids typed text and Sorted starts true; entries are owner-drawn at a
        /// fixed 16-pixel height.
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
            this.Sorted = true;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }
    }
}
