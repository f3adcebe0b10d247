using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.CardFiles.ETollBalance.AlertList
{
    /// <summary>
    /// The list of e-TOLL balance alert definitions on the left of the alert editor: one row an
    /// alert (its name, and whether it is new, changed or lacks a receiver with a channel).
    /// Choosing a row raises AlertSelected with the alert's id; the delete button raises
    /// AlertDeleted with the chosen row's index (the editor asks and removes it).
    /// </summary>
    internal class ETollBalanceAlertDefinitionList : UserControl
    {
        private readonly ListView LvAlerts = new ListView();
        private readonly Button BtnDelete = new Button();
        private bool mSelecting;

        public event EventHandler<AlertSelectedEventArgs> AlertSelected;
        public event EventHandler<AlertDeletedEventArgs> AlertDeleted;

        public BindingList<ETollBalanceAlertDefinition> Alerts { get; private set; } = new BindingList<ETollBalanceAlertDefinition>();

        public ETollBalanceAlertDefinitionList()
        {
            LvAlerts.Dock = DockStyle.Fill;
            LvAlerts.View = View.Details;
            LvAlerts.FullRowSelect = true;
            LvAlerts.MultiSelect = false;
            LvAlerts.HideSelection = false;
            LvAlerts.HeaderStyle = ColumnHeaderStyle.None;
            LvAlerts.Columns.Add("", 200);
            LvAlerts.Columns.Add("", 80);
            LvAlerts.SelectedIndexChanged += OnSelectedIndexChanged;
            BtnDelete.Dock = DockStyle.Bottom;
            BtnDelete.Text = "Usuń";
            BtnDelete.Click += OnDeleteClick;
            Controls.Add(LvAlerts);
            Controls.Add(BtnDelete);
        }

        public void LoadData(BindingList<ETollBalanceAlertDefinition> alerts)
        {
            Alerts = alerts ?? new BindingList<ETollBalanceAlertDefinition>();
            LoadData();
        }

        /// <summary>Draws the rows again from Alerts; nothing stays chosen.</summary>
        public void LoadData()
        {
            mSelecting = true;
            LvAlerts.BeginUpdate();
            LvAlerts.Items.Clear();
            foreach (ETollBalanceAlertDefinition alert in Alerts)
            {
                ListViewItem li = new ListViewItem(alert.Name.Replace(Environment.NewLine, " "));
                li.SubItems.Add("");
                li.Tag = alert;
                LvAlerts.Items.Add(li);
            }
            LvAlerts.EndUpdate();
            mSelecting = false;
            UpdateAlertStatus();
        }

        public void LoadDataAndSelectItem(int index)
        {
            LoadData();
            SelectAlert(index);
        }

        /// <summary>Chooses the row without raising AlertSelected (the editor shows the alert itself).</summary>
        public void SelectAlert(int index)
        {
            if (index < 0 || index >= LvAlerts.Items.Count)
                return;
            mSelecting = true;
            LvAlerts.Items[index].Selected = true;
            LvAlerts.Items[index].Focused = true;
            mSelecting = false;
        }

        public void UpdateAlertStatus()
        {
            foreach (ListViewItem li in LvAlerts.Items)
            {
                ETollBalanceAlertDefinition alert = (ETollBalanceAlertDefinition)li.Tag;
                li.Text = alert.Name.Replace(Environment.NewLine, " ");
                li.SubItems[1].Text = !alert.IsValid ? "!" : alert.IsNew ? "nowy" : alert.IsUpdated ? "zmieniony" : "";
                li.ForeColor = alert.IsValid ? SystemColors.WindowText : Color.Firebrick;
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (mSelecting || LvAlerts.SelectedItems.Count != 1 || AlertSelected == null)
                return;
            AlertSelected(this, new AlertSelectedEventArgs(((ETollBalanceAlertDefinition)LvAlerts.SelectedItems[0].Tag).IdETollBalanceAlertDefinition));
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            if (LvAlerts.SelectedIndices.Count != 1 || AlertDeleted == null)
                return;
            int index = LvAlerts.SelectedIndices[0];
            AlertDeleted(this, new AlertDeletedEventArgs(index));
            // The editor removed the alert from Alerts (or kept it): the rows follow.
            if (Alerts.Count != LvAlerts.Items.Count)
                LoadDataAndSelectItem(Math.Min(index, Alerts.Count) - 1);
        }
    }
}
