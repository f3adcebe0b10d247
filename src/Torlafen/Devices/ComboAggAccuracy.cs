/*
 * Offers a fixed drop-down of three fuel aggregation accuracy levels, each shown by its text from
 * the localizer and carrying its AggAccuracy value. RefreshCombo must be called before
 * SelectedType can select anything, because the setter searches only the items already added. The
 * getter reads the value back from the selected AggAccuracyItem.
 */
namespace Torlafen.Devices
{
    /// <summary>
    /// Lista dokładności parametrów agregacji paliwowej (AdvancedParams, GradeParams), jak
    /// ComboMatrixType dla rodzaju macierzy.
    /// </summary>
    public class ComboAggAccuracy : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components;

        public ComboAggAccuracy()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.Size = new System.Drawing.Size(194, 22);
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wypełnia listę dokładnościami
        /// </summary>
        public void RefreshCombo()
        {
            // Clearing first lets repeated calls rebuild the list instead of appending copies. It
            // also drops the selection, so SelectedType reads null until it is set again.
            Items.Clear();
            Items.Add(new AggAccuracyItem(Torlafen.LangTools.LC.Localizer["Devices.AggAccuracyLow"], Torlafen.FuelAgregationDefs.AggAccuracy.LowAccuracy));
            Items.Add(new AggAccuracyItem(Torlafen.LangTools.LC.Localizer["Devices.AggAccuracyNormal"], Torlafen.FuelAgregationDefs.AggAccuracy.NormalAccuracy));
            Items.Add(new AggAccuracyItem(Torlafen.LangTools.LC.Localizer["Devices.AggAccuracyHigh"], Torlafen.FuelAgregationDefs.AggAccuracy.High));
        }

        /// <summary>
        /// Pobiera / ustawia wybraną dokładność; null gdy nic nie wybrano
        /// </summary>
        public Torlafen.FuelAgregationDefs.AggAccuracy? SelectedType
        {
            get
            {
                // In the designer no value is reported, and the setter below ignores writes.
                if (DesignMode)
                    return null;
                AggAccuracyItem selected = SelectedItem as AggAccuracyItem;
                if (selected != null)
                    return selected.Accuracy;
                return null;
            }
            set
            {
                if (DesignMode)
                    return;
                // Picks the first item whose Accuracy equals value. A null value equals no item,
                // because the lifted comparison is false, and a value missing from the list
                // matches nothing. In both cases the current selection stays as it was.
                foreach (object item in Items)
                {
                    AggAccuracyItem lItem = item as AggAccuracyItem;
                    if (lItem != null && lItem.Accuracy == value)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pozycja listy dokładności
    /// </summary>
    public class AggAccuracyItem
    {
        public Torlafen.FuelAgregationDefs.AggAccuracy Accuracy;
        public string Name = "";

        public AggAccuracyItem(string name, Torlafen.FuelAgregationDefs.AggAccuracy accuracy)
        {
            Name = name;
            Accuracy = accuracy;
        }

        public override string ToString()
        {
            // The combo displays ToString, so Name is the text the user sees for this item.
            return Name;
        }
    }
}
