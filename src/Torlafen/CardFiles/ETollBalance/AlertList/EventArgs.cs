/*
 * Event argument types that each carry one integer: an alert definition id for a selection, and an
 * index for a deletion.
 */
using System;


namespace Torlafen.CardFiles.ETollBalance.AlertList
{
    class AlertSelectedEventArgs : EventArgs
    {
        public int IdETollBalanceAlertDefinition { get; }
        public AlertSelectedEventArgs(int idETollBalanceAlertDefinition)
        {
            IdETollBalanceAlertDefinition = idETollBalanceAlertDefinition;
        }
    }

    class AlertDeletedEventArgs : EventArgs
    {
        public int Index { get; }

        public AlertDeletedEventArgs(int index)
        {
            Index = index;
        }
    }
}
