/*
 * Provides a drop-down list from which the user picks one of three move-priority values, each
 * shown under a localized label. The constructor leaves the list empty, so RefreshCombo must be
 * called before anything can be chosen. Each entry is a MovePriorityTypeItem that pairs a label
 * with its enum value. SelectedType translates between the highlighted entry and that value in
 * both directions.
 */
namespace Torlafen.Devices
{
    /// <summary>
    /// Implementuje kontrolkę "Rodzaj prostoju" wykorzystywanej np. w raportach
    /// </summary>
    public class ComboMovePriorityType : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components;

        #region Konstruktory i inicjalizacja

        public ComboMovePriorityType()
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

        /// <summary>
        /// Sorted is on, so entries appear in the order of their shown text (the localized label),
        /// not the order RefreshCombo adds them. DropDownList style keeps the user from typing a
        /// value that is not on the list.
        /// </summary>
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
            this.Sorted = true;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Wypełnia listę dostępnymi rodzajami priorytetu ruchu
        /// </summary>
        public void RefreshCombo()
        {
            // Clearing first means repeated calls leave exactly three entries rather than
            // appending another set.
            Items.Clear();
            Items.Add(new MovePriorityTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MovePriorityTypeEuqality"], Torlafen.FuelAgregationDefs.MovePriorityType.Equality));
            Items.Add(new MovePriorityTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MovePriorityTypeMovePriority"], Torlafen.FuelAgregationDefs.MovePriorityType.MovePrevails));
            Items.Add(new MovePriorityTypeItem(Torlafen.LangTools.LC.Localizer["Devices.MovePriorityTypeNoMovePriority"], Torlafen.FuelAgregationDefs.MovePriorityType.NoMovePrevails));
        }

        #endregion

        #region Metody i właściwości

        /// <summary>
        /// Pobiera / ustawia wybrany rodzaj
        /// </summary>
        public Torlafen.FuelAgregationDefs.MovePriorityType? SelectedType
        {
            get
            {
                // At design time the getter always reports null and the setter does nothing.
                if (DesignMode)
                    return null;

                MovePriorityTypeItem selected = SelectedItem as MovePriorityTypeItem;
                if (selected != null)
                    return selected.MovePriorityType;

                return null;
            }
            set
            {
                if (DesignMode)
                    return;

                if (Items.Count > 0)
                {
                    // A null value, or one with no matching entry, selects nothing and leaves the
                    // current selection as it is. On a match the loop stops at the first equal
                    // entry.
                    foreach (object item in Items)
                    {
                        MovePriorityTypeItem lItem = item as MovePriorityTypeItem;
                        if (lItem != null)
                            if (lItem.MovePriorityType == value)
                            {
                                SelectedItem = item;
                                break;
                            }
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Klasa reprezentująca pozycję listy rodzajów priorytetu ruchu
    /// </summary>
    public class MovePriorityTypeItem
    {
        public Torlafen.FuelAgregationDefs.MovePriorityType MovePriorityType;
        public string Name = "";

        public MovePriorityTypeItem(string name, Torlafen.FuelAgregationDefs.MovePriorityType movePriorityType)
        {
            Name = name;
            MovePriorityType = movePriorityType;
        }

        /// <summary>
        /// The combo box displays and sorts items by this text, so Name is what the user sees.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
