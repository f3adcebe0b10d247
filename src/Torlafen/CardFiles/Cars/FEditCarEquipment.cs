/*
 * Shows every vehicle equipment entry from the application cache as a checkable list, ticks the
 * ids passed to the constructor, and closes with OK when Save is clicked. The caller then reads
 * the ticked ids through CarEquipment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
namespace Torlafen.CardFiles.Cars
{
   public partial class FEditCarEquipment : Form, ILocalizable
    {
      
        #region Properties
        public List<int> CarEquipment
        {
            // Builds a new list from the items ticked at the moment of the call.
            get { return TagListCarEquipment.CheckedItems().ToList(); }
        }
        #endregion Properties

        #region Constructors
        public FEditCarEquipment()
        {
            InitializeComponent();
            Localize();
        }
        #endregion Constructors

        public FEditCarEquipment(List<int> list)
            : this()
        {
            // A null list is treated as no preselected equipment.
            if (list == null)
                list = new List<int>();
            // Passing null fills the list with every item unticked, so only the ids below end up
            // ticked.
            FillListViewCarEquipment(null);
            TagListCarEquipment.CheckItemsFromDB(list.ToArray(), list.Count);
        }

        #region Methods

        #region Private methods
        private void FillListViewCarEquipment(string[] buf)
        {
            TagListCarEquipment.BeginUpdate();
            TagListCarEquipment.Clear();

            VehicleEquipmentCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.VehicleEquipment) as VehicleEquipmentCache;
            // Without the equipment cache the list stays empty.
            if (cache == null)
                return;

            foreach (VehicleEquipmentObj vehicleEquipment in cache.Items)
            {
                // An item starts ticked only when its TagName appears in buf.
                if (buf != null)
                    TagListCarEquipment.Add(vehicleEquipment, Array.IndexOf(buf, vehicleEquipment.TagName) >= 0);
                else
                    TagListCarEquipment.Add(vehicleEquipment, false);
            }

            TagListCarEquipment.EndUpdate();
        }
        #endregion Private methods
        #endregion Methods

        #region Control event handlers

        private void SaveCancel_ClickSave(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal form and returns OK to ShowDialog.
            DialogResult = DialogResult.OK;
        }

        #endregion Control event handlers

        public void Localize()
        {
            // Without a localizer the designer title is kept.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["CardFiles.FEditCarEquipment"];
            }
        }

       
    }

}
