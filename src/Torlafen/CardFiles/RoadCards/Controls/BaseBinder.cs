using System;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    /// <summary>
    /// Ties a box with a drop-down to the road card's driver finder: the drop-down button (and
    /// entering the box while nothing is chosen) fills the list with the drivers the finder
    /// gives; choosing one writes the driver's name into the box and keeps it as SelectedDriver.
    /// When the list closes the focus leaves the box (ChangeActiveControl).
    /// </summary>
    public abstract class BaseBinder : IDisposable
    {
        protected readonly IRoadCardDriverFinder Finder;

        protected BaseBinder(IRoadCardDriverFinder finder)
        {
            Finder = finder ?? throw new ArgumentNullException("finder");
        }

        protected abstract FinderItemsPanel FinderItemsControl { get; }

        protected abstract MaskedTextBoxAdv DropDownControl { get; }

        protected bool IsInitialized { get; set; }

        public IDriverInfo SelectedDriver { get; private set; }

        public virtual void Initialize()
        {
            if (DropDownControl.DropDownControl == null)
                DropDownControl.DropDownControl = new FinderItemsPanel();
            FinderItemsControl.ItemChosen += OnItemChosen;
        }

        protected abstract void ChangeActiveControl();

        protected void OnButtonDropDownClick()
        {
            Finder.FilterText = "";
            FinderItemsControl.SetItems(Finder.GetDrivers(SelectedDriver != null ? SelectedDriver.Driver : null));
        }

        protected void DropDownControl_Enter(object sender, EventArgs e)
        {
            if (SelectedDriver == null && IsInitialized)
            {
                OnButtonDropDownClick();
                DropDownControl.ShowDropDown();
            }
        }

        protected void DropDownControl_PopupClose(object sender, EventArgs e)
        {
            ChangeActiveControl();
        }

        private void OnItemChosen(object sender, DriverChosenEventArgs e)
        {
            SelectedDriver = e.Driver;
            DropDownControl.Text = e.Driver != null && e.Driver.Driver != null ? e.Driver.Driver.FullName : "";
        }

        public virtual void Dispose()
        {
            if (DropDownControl.DropDownControl is FinderItemsPanel)
                FinderItemsControl.ItemChosen -= OnItemChosen;
        }
    }
}
