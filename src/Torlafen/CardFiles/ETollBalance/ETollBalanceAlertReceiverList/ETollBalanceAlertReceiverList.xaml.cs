/*
 * Shows alert receivers in a list view and reports row edits to the owner through two events.
 * LoadData binds the caller's own list, which this control then edits. A delete click asks for
 * confirmation, raises the delete event, then removes the row; a checkbox click only raises the
 * update event.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Torlafen.Kernel;
using LC = Torlafen.LangTools.LC;

namespace Torlafen.CardFiles.ETollBalance.ETollBalanceAlertReceiverList
{
    /// <summary>
    /// Lógica de interacción para ETollBalanceAlertReceiverList.xaml
    /// </summary>
    public partial class
        ETollBalanceAlertReceiverList : UserControl
    {
        private BindingList<ETollBalanceAlertReceiver> AlertReceivers;

        public ETollBalanceAlertReceiverList()
        {
            InitializeComponent();

            AlertReceivers = new BindingList<ETollBalanceAlertReceiver>();
            lvAlertReceivers.ItemsSource = AlertReceivers;
        }

        private void OnBtnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the user answers Yes; the row is looked up only after
            // confirmation.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.DeleteETollBalanceAlerteceiver"],
                    LC.Localizer["Messages.Question"],
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    MessageBoxIconA.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                var btnDelete = (Button)sender;
                // The receiver is taken from the button's DataContext; if it is null, no event is
                // raised and nothing is removed.
                var rowToDelete = (ETollBalanceAlertReceiver)btnDelete?.DataContext;
                if (rowToDelete == null) return;

                // The event fires before removal, so handlers still find the row in the list.
                AlertReceiverDeleted?.Invoke(this, new AlertReceiverChangedEventArgs(rowToDelete));

                AlertReceivers.Remove(rowToDelete);
                lvAlertReceivers.ItemsSource = AlertReceivers;
            }
        }

        private void OnCheckboxClick(object sender, RoutedEventArgs e)
        {
            var checkbox = (CheckBox)sender;
            var rowUpdated = (ETollBalanceAlertReceiver)checkbox?.DataContext;
            if (rowUpdated == null) return;

            AlertReceiverUpdated?.Invoke(this, new AlertReceiverChangedEventArgs(rowUpdated));
        }

        internal event EventHandler<AlertReceiverChangedEventArgs> AlertReceiverDeleted;
        internal event EventHandler<AlertReceiverChangedEventArgs> AlertReceiverUpdated;


        internal void LoadData(BindingList<ETollBalanceAlertReceiver> receivers)
        {
            // The caller's list is kept by reference, so later deletions in this control remove
            // items from that same list.
            AlertReceivers = receivers;
            lvAlertReceivers.ItemsSource = AlertReceivers;
        }
    }

    class AlertReceiverChangedEventArgs : EventArgs
    {
        public ETollBalanceAlertReceiver AlertReceiver { get; }
        public AlertReceiverChangedEventArgs(ETollBalanceAlertReceiver alertReceier)
        {
            AlertReceiver = alertReceier;
        }
    }
}
