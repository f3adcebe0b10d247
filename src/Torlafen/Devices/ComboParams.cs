/*
 * Provides a drop-down list of the parameters defined for one mobile object, read from the
 * database through BaseMORead. Three refresh methods fill it: one adds every parameter, and the
 * other two add only parameters whose type id is in a fixed set. Each of them ends by adding a
 * 'brak' entry with id 0. SelectedType, SelectedParam and SelectedID read the highlighted
 * BaseParameter, and the SelectedType and SelectedID setters pick the first item whose type or id
 * matches.
 */
using System.Drawing;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    /// <summary>
    /// Implementuje kontrolkę "parametry obiektu mobilnego"
    /// </summary>
    public class ComboParams : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components;

        #region Konstruktory i inicjalizacja

        public ComboParams()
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
        /// Sorted is on, so items are ordered by their shown text, and the 'brak' entry lands
        /// wherever its text sorts, not necessarily last.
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
        /// Odświeża zawartość listy na podstawie bazy danych
        /// </summary>
        public void RefreshCombo(int idMO)
        {
            Items.Clear();
            BaseMORead baseMO = new BaseMORead();
            
            // If the read fails the list holds only the 'brak' entry, so it is never empty after a
            // refresh.
            if (baseMO.Read(idMO) == ReturnType.retOk)
            {
                foreach (BaseParameter item in baseMO.ParamList)
                {
                    Items.Add(item);
                }
            }
            // The id 0 entry lets the user pick 'no parameter'; when it is selected, SelectedID
            // returns 0 rather than null.
            BaseParameter zeroEntry = new BaseParameter();
            zeroEntry.IdParameter = 0;
            zeroEntry.ParamName = "brak";
            Items.Add(zeroEntry);
        }

        public void RefreshComboVoltage(int idMO)
        {
            Items.Clear();
            BaseMORead baseMO = new BaseMORead();

            if (baseMO.Read(idMO) == ReturnType.retOk)
            {
                foreach (BaseParameter item in baseMO.ParamList)
                {
                    // Only parameters whose type id is exactly 7 are kept. For example, a
                    // parameter of type 2 is skipped here but listed by RefreshComboMove.
                    if (item.IdParamType.Value == 7)
                    {
                        Items.Add(item);
                    }
                }
            }
            BaseParameter zeroEntry = new BaseParameter();
            zeroEntry.IdParameter = 0;
            zeroEntry.ParamName = "brak";
            Items.Add(zeroEntry);
        }

        public void RefreshComboMove(int idMO)
        {
            Items.Clear();
            BaseMORead baseMO = new BaseMORead();
            if (baseMO.Read(idMO) == ReturnType.retOk)
            {
                foreach (BaseParameter item in baseMO.ParamList)
                {
                    // Keeps parameters whose type id is one of 2, 5, 16, 18 or 19; every other
                    // type is left out.
                    if (item.IdParamType.Value == 18 || item.IdParamType.Value == 19 || item.IdParamType.Value == 16 || item.IdParamType.Value == 5 || item.IdParamType.Value == 2)
                    {
                        Items.Add(item);
                    }
                }
            }
            BaseParameter zeroEntry = new BaseParameter();
            zeroEntry.IdParameter = 0;
            zeroEntry.ParamName = "brak";
            Items.Add(zeroEntry);
        }

        #endregion

        #region Metody i właściwości

        /// <summary>
        /// Pobiera / ustawia wybrany rodzaj parametru
        /// </summary>
        public ParamTypes SelectedType
        {
            get
            {
                // ptFixed is also the answer at design time, with no selection, and for an item
                // with a null IdParamType, so callers cannot tell these cases from a real ptFixed
                // parameter.
                if (DesignMode)
                    return ParamTypes.ptFixed;

                BaseParameter selected = SelectedItem as BaseParameter;
                if ((selected != null) && (!selected.IdParamType.IsNull))
                    return (ParamTypes)selected.IdParamType.Value;

                return ParamTypes.ptFixed;
            }
            set
            {
                if (DesignMode)
                    return;

                if (Items.Count > 0)
                {
                    // Several parameters can share a type, so the first match in the list's sorted
                    // order is selected. With no match the selection is unchanged.
                    foreach (object item in Items)
                    {
                        BaseParameter lItem = item as BaseParameter;
                        if ((lItem != null) && (!lItem.IdParamType.IsNull))
                            if (lItem.IdParamType.Value == (int)value)
                            {
                                SelectedItem = item;
                                break;
                            }
                    }
                }
            }
        }

        public BaseParameter SelectedParam
        {
            get
            {
                // Returns the highlighted item itself, so changes made through it affect the
                // object held by the list.
                if (DesignMode)
                    return null;

                BaseParameter selected = SelectedItem as BaseParameter;
                if (selected != null)
                    return selected;

                return null;
            }
        }

        /// <summary>
        /// Pobiera / ustawia id wybranego parametru
        /// </summary>
        public int? SelectedID
        {
            get
            {
                if (DesignMode)
                    return null;

                BaseParameter selected = SelectedItem as BaseParameter;
                if (selected != null)
                    return selected.IdParameter.Value;

                return null;
            }
            set
            {
                if (DesignMode)
                    return;

                if (Items.Count > 0)
                {
                    // A null value never equals an id, so it leaves the selection as it is.
                    // Passing 0 selects the 'brak' entry.
                    foreach (object item in Items)
                    {
                        BaseParameter BaseI = item as BaseParameter;
                        if (BaseI != null)
                            if (BaseI.IdParameter.Value == value)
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
}
