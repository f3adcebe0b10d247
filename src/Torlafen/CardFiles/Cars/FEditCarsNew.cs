using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Devices;

namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// Vehicle editor opened from the vehicle grid of FCardCars: a vehicle is edited in FEditCars;
    /// with no vehicle (SetContent(null)) the vehicle is added through FWizCars instead.
    /// </summary>
    public class FEditCarsNew : FEditCars
    {
        private bool mAddNew;

        /// <summary>
        /// Prepares the editor. The grid's caches and visible columns are taken as the grid passes
        /// them (FCardCars.FCardCaches); FEditCars reads its own data, so none of the three is used here.
        /// </summary>
        public void InitContent(object caches, HashSet<string> visibleColumns, bool accessToEdit)
        {
            InitContent();
        }

        /// <summary>Vehicle to edit; null adds a new vehicle.</summary>
        public void SetContent(BaseVehicleEx vehicle)
        {
            mAddNew = vehicle == null;
            if (!mAddNew)
            {
                IdVehicle = vehicle.IdMeasureObject.Value;
                IdOwner = vehicle.IdOwner;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!mAddNew)
                return;
            // Adding runs the wizard; this dialog ends with the wizard's result.
            var wiz = new FWizCars();
            wiz.InitContent();
            if (IdOwner >= 0)
                wiz.ActOrgUnit = IdOwner;
            DialogResult = wiz.ShowDialog(this);
            if (DialogResult == DialogResult.OK)
                IdVehicle = wiz.NewVehicle;
            Close();
        }
    }
}
