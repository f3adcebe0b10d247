/*
 * Offers a fixed drop-down of the five decision matrix types, shown in the order they are added,
 * with each item pairing its looked-up text with a MatrixType value. RefreshCombo has to run
 * first, because SelectedType's setter searches only existing items. The getter returns the
 * selected item's MatrixType, or null when nothing is selected or the control is in the designer.
 */
namespace Torlafen.Devices
{
    /// <summary>
    /// Lista rodzajów macierzy decyzyjnej oceny zmian paliwa (GradeSummaryParams), jak
    /// ComboMovePriorityType dla priorytetu ruchu.
    /// </summary>
    public class ComboMatrixType : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components;

        public ComboMatrixType()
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
        /// Wypełnia listę rodzajami macierzy
        /// </summary>
        public void RefreshCombo()
        {
            // Clearing lets the method run again without duplicating entries. The selection is
            // lost together with the items.
            Items.Clear();
            Items.Add(new MatrixTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MatrixTypeUserDefined"], Torlafen.FuelAgregationDefs.MatrixType.mttUserDefined));
            Items.Add(new MatrixTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MatrixTypeSymetric"], Torlafen.FuelAgregationDefs.MatrixType.mttSymetric));
            Items.Add(new MatrixTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MatrixTypeSymetricPrecise"], Torlafen.FuelAgregationDefs.MatrixType.mttSymetricPrecise));
            Items.Add(new MatrixTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MatrixTypeMoveDiscardPrior"], Torlafen.FuelAgregationDefs.MatrixType.mttMoveDiscardPrior));
            Items.Add(new MatrixTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MatrixTypeMoveDiscardPriorPrec"], Torlafen.FuelAgregationDefs.MatrixType.mttMoveDiscardPriorPrecise));
        }

        /// <summary>
        /// Pobiera / ustawia wybrany rodzaj; null gdy nic nie wybrano
        /// </summary>
        public Torlafen.FuelAgregationDefs.MatrixType? SelectedType
        {
            get
            {
                // The designer always sees null here, and the setter ignores writes there.
                if (DesignMode)
                    return null;
                MatrixTypeItem selected = SelectedItem as MatrixTypeItem;
                if (selected != null)
                    return selected.MatrixType;
                return null;
            }
            set
            {
                if (DesignMode)
                    return;
                // Linear search by value, where the first match becomes SelectedItem. With a null
                // value the lifted comparison is false for every item, and an unknown value
                // matches nothing, so in both cases the previous selection is kept.
                foreach (object item in Items)
                {
                    MatrixTypeItem lItem = item as MatrixTypeItem;
                    if (lItem != null && lItem.MatrixType == value)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pozycja listy rodzajów macierzy
    /// </summary>
    public class MatrixTypeItem
    {
        public Torlafen.FuelAgregationDefs.MatrixType MatrixType;
        public string Name = "";

        public MatrixTypeItem(string name, Torlafen.FuelAgregationDefs.MatrixType matrixType)
        {
            Name = name;
            MatrixType = matrixType;
        }

        public override string ToString()
        {
            // The combo draws ToString, so Name is the text shown for the item.
            return Name;
        }
    }
}
