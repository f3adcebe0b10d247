/*
 * Provides a vehicle picker with two modes, switched by the BFind check button: browsing vehicles
 * by an organisation unit chosen in CBTreeUnits, or searching by typed text. Picking a unit
 * reloads ObjectList for that unit, while search mode loads it with unit -1 and narrows it as the
 * text changes. Most public properties pass straight through to ObjectList or CBTreeUnits. A
 * double click on a selected vehicle is raised to the host as VehicleDoubleClick.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Torlafen.DataTypes;
using System.Diagnostics.CodeAnalysis;
using DevComponents.DotNetBar;

namespace Torlafen.CommonComp
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Designer")]
    public partial class FilteredVehiclesList : UserControl ,Torlafen.LangTools.ILocalizable
    {
        [Browsable(false)]
        public int SelectedVehicleId
        {
            get { return ObjectList.SelectedVehicle; }
            set { this.ObjectList.SelectedVehicle = value; }
        }

        [Browsable(false)]
        public int SelectedOrganizationUnitId
        {
            get { return this.CBTreeUnits.SelectedUnitId; }
            set { CBTreeUnits.SelectedUnitId = value; }
        }

        [Description("Tekst wyświetlany przy braku pojazdów na liście")]
        [Browsable(true)]
        public string NoItemOnListText
        {
            get { return ObjectList.NoItemsText; }
            set { ObjectList.NoItemsText = value; }
        }


        public event EventHandler VehicleDoubleClick;

        [Description("Wyświetla pojazdy tylko z ustawionym okresem rozliczenia przebiegu pojazdu do celów służbowych")]
        [Browsable(true)]
        public bool ShowOnlyVehiclesWithEPP
        {
            get { return ObjectList.OnlyEPP; }
            set { ObjectList.OnlyEPP = value; }
        }

        public FilteredVehiclesList()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Runs only when a localizer is set; otherwise the watermark and tooltip keep their
        /// designer text.
        /// </summary>
        public void Localize()
        {
            if (LangTools.LC.Localizer != null)
            {
                TBFind.WatermarkText = LangTools.LC.Localizer["Common.FindVehicle"];
                BFind.Tooltip = LangTools.LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        /// <summary>
        /// Kept separate from the constructor; it sets the button image and loads the unit tree.
        /// </summary>
        public void Initialize()
        {
            BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;
            CBTreeUnits.RefreshTree();
        }

        void BFind_Click(object sender, EventArgs e)
        {
            if ((sender as ButtonX).Checked)
            {
                // The search text is cleared and the list is reloaded with unit -1, so the search
                // starts from an unfiltered list.
                TBFind.Text = string.Empty;
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                FillLViewVehicle(-1);
            }
            else
            {
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                // The selected vehicle is read before the unit combo is moved to its owner unit
                // and is written back afterwards; if nothing was selected, it stays -1 and no
                // selection is restored.
                int oldSelection = -1;
                if (ObjectList.SelectedMOData != null)
                {
                    oldSelection = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                if (oldSelection > -1)
                    ObjectList.SelectedVehicle = oldSelection;
            }

        }

        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            FillLViewVehicle(CBTreeUnits.SelectedUnitId);
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The text is lowercased before it is handed to ObjectList.Filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        private void ObjectList_DblClick(object sender, EventArgs e)
        {
            // Ids of 0 or less, such as the -1 used for no selection, raise nothing.
            if (ObjectList.SelectedVehicle > 0)
                if (VehicleDoubleClick != null)
                    VehicleDoubleClick(this, EventArgs.Empty);
        }

        private void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, Torlafen.DataTypes.MOTypes.Undefined);
        }
    }
}
