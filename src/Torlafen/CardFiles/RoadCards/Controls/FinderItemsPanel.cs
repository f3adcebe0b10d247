/*
 * Lists drivers in a panel meant to sit inside a ToolStripDropDown. SetItems fills the list. A
 * click or Enter raises ItemChosen with the selected driver and then closes the enclosing
 * drop-down, if there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    /// <summary>The driver chosen in a FinderItemsPanel.</summary>
    public class DriverChosenEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor; the private setter keeps handlers from replacing it.
        /// </summary>
        public IDriverInfo Driver { get; private set; }

        public DriverChosenEventArgs(IDriverInfo driver)
        {
            Driver = driver;
        }
    }

    /// <summary>
    /// The drop-down list of a driver box: one line a driver (name and unit); a click or Enter
    /// chooses it and closes the drop-down.
    /// </summary>
    public class FinderItemsPanel : Panel
    {
        private readonly ListBox ListDrivers = new ListBox();

        public event EventHandler<DriverChosenEventArgs> ItemChosen;

        public FinderItemsPanel()
        {
            Width = 300;
            Height = 200;
            ListDrivers.Dock = DockStyle.Fill;
            // With IntegralHeight off, the list fills the panel exactly instead of shrinking to
            // whole rows.
            ListDrivers.IntegralHeight = false;
            ListDrivers.Format += (s, e) =>
            {
                // Shown as full name plus the unit in brackets, e.g. "Name (Unit)". A null Driver
                // leaves the name empty, and a null unit drops the brackets.
                IDriverInfo d = e.ListItem as IDriverInfo;
                if (d != null)
                    e.Value = (d.Driver != null ? d.Driver.FullName : "") + (d.OrganizationUnit != null ? " (" + d.OrganizationUnit + ")" : "");
            };
            ListDrivers.Click += (s, e) => Choose();
            ListDrivers.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Choose(); };
            Controls.Add(ListDrivers);
        }

        public void SetItems(IEnumerable<IDriverInfo> drivers)
        {
            ListDrivers.BeginUpdate();
            ListDrivers.Items.Clear();
            // Null empties the list.
            ListDrivers.Items.AddRange((drivers ?? new IDriverInfo[0]).Cast<object>().ToArray());
            ListDrivers.EndUpdate();
        }

        private void Choose()
        {
            IDriverInfo d = ListDrivers.SelectedItem as IDriverInfo;
            if (d == null)
                return;
            // The event is raised before the drop-down closes, so handlers run while the panel is
            // still shown.
            if (ItemChosen != null)
                ItemChosen(this, new DriverChosenEventArgs(d));
            Control p = Parent;
            // The parent chain is walked up to the first ToolStripDropDown; when none is found,
            // nothing is closed.
            while (p != null && !(p is ToolStripDropDown))
                p = p.Parent;
            if (p != null)
                ((ToolStripDropDown)p).Close();
        }
    }
}
