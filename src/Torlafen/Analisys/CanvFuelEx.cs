/*
 * Provides the fuel-specific part of an expense editor: a fuel type list, an odometer reading and
 * a full-tank flag. The constructor fills the fuel type list before loading the given
 * FuelExpenceParams, so the stored type can be selected. Callers check input with CheckData and
 * then copy the control values into a params object with SetupExtraParams.
 */
using System;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Dodatkowe paraetry pali w Analecie
    /// </summary>
    public partial class CanvFuelEx : UserControl, ILocalizable, ICanvasExpense
    {
        public CanvFuelEx(Torlafen.Utils.CommonClasses.Expences.FuelExpenceParams fuelParams)
        {
            InitializeComponent();
            Localize();
            CBFuelType.RefreshCombo();
            FillCtrls(fuelParams);
        }

        /// <summary>
        /// A null fuelParams clears the counter and the fuel type but leaves the full-tank box at
        /// its designer default of checked. A stored counter is shown with one decimal; a missing
        /// counter is shown as empty text.
        /// </summary>
        private void FillCtrls(Torlafen.Utils.CommonClasses.Expences.FuelExpenceParams fuelParams)
        {
            if (fuelParams == null)
            {
                TBCounter.Text = "";
                CBFuelType.SelectedType = null;
                return;
            }

            TBCounter.Text = fuelParams.Counter != null ? fuelParams.Counter.Value.ToString("F1") : string.Empty;
            CBFuelType.SelectedType = fuelParams.FuelType;
            CHBFullTank.Checked = fuelParams.Full;
        }

        #region ILocalizable Members

        public void Localize()
        {
        }
        #endregion

        #region ICanvasExpense Members

        /// <summary>
        /// Zero or negative readings clear the field, while 12345.67 is shown as 12345.7.
        /// </summary>
        public void SetOdometer(double value)
        {
            if (value <= 0)
            {
                TBCounter.Text = "";
                return;
            }
            TBCounter.Text = value.ToString("F1");
        }

        public void CanvasVisible(bool isVisible)
        {
            this.Visible = isVisible;
        }

        /// <summary>
        /// An empty counter is accepted. Otherwise the trimmed text must convert to a double in the
        /// current culture, or the user sees an error and false is returned.
        /// </summary>
        public bool CheckData()
        {
            if (string.IsNullOrEmpty(TBCounter.Text.Trim()))
                return true;

            //kontrola licznika
            try
            {
                Convert.ToDouble(TBCounter.Text.Trim());
            }
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(LC.Localizer["Analisys.CouterError"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// extraParams must be a FuelExpenceParams, otherwise the cast throws. SelectedType is read
        /// through .Value, so a fuel type is expected to be selected. An empty counter becomes
        /// null.
        /// </summary>
        public void SetupExtraParams(Torlafen.Utils.CommonClasses.Expences.ExtraExpenseParams extraParams)
        {
            Torlafen.Utils.CommonClasses.Expences.FuelExpenceParams fuelParams = (Torlafen.Utils.CommonClasses.Expences.FuelExpenceParams)extraParams;
            fuelParams.Full = CHBFullTank.Checked;
            fuelParams.FuelType = CBFuelType.SelectedType.Value;
            fuelParams.Counter = string.IsNullOrEmpty(TBCounter.Text.Trim()) ? (double?)null : double.Parse(TBCounter.Text);
        }

        #endregion
    }
}
