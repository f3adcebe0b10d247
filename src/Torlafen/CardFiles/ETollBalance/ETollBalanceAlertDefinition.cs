/*
 * Holds one balance alert, meaning the watched account, the amount threshold and the receivers,
 * and records receiver edits. AddReceiver, UpdateReceiver and DeleteReceiver record each receiver
 * in the matching Added, Updated or Deleted list. AddReceiver and DeleteReceiver also change the
 * live receiver list. The Has* properties report whether those lists hold entries, and IsValid
 * checks only the live list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torlafen.DataTypes;

namespace Torlafen.CardFiles.ETollBalance
{
    public class ETollBalanceAlertDefinition
    {
        /// <summary>
        /// The tracking lists rely on List.Contains, and ETollBalanceAlertReceiver does not
        /// override Equals, so a receiver counts as already tracked only if it is the same object.
        /// </summary>
        internal readonly List<ETollBalanceAlertReceiver> ReceiversAdded;
        internal readonly List<ETollBalanceAlertReceiver> ReceiversUpdated;
        internal readonly List<ETollBalanceAlertReceiver> ReceiversDeleted;

        [Browsable(false)]
        public int IdETollBalanceAlertDefinition { get; set; }
        [Browsable(false)]
        public int? IdETollBalance { get; set; }
        [Browsable(false)]
        public int AlertAmount { get; set; }
        [Browsable(false)]
        public bool Archived { get; set; }
        [Browsable(false)]
        public bool IsDefault { get; set; }
        [Browsable(false)]
        public List<ETollBalanceAlertReceiver> ETollBalanceAlertReceivers { get; set; }
        [Browsable(false)]
        public bool IsNew { get; set; }
        [Browsable(false)]
        public bool IsUpdated { get; set; }

        public ETollBalanceAlertDefinition(int? idETollBalanceAlertDefinition = null)
        {
            this.ETollBalanceAlertReceivers = new List<ETollBalanceAlertReceiver>();
            ReceiversAdded = new List<ETollBalanceAlertReceiver>();
            ReceiversUpdated = new List<ETollBalanceAlertReceiver>();
            ReceiversDeleted = new List<ETollBalanceAlertReceiver>();
            IsNew = false;
            IsUpdated = false;
        }

        public void AddReceiver(ETollBalanceAlertReceiver receiver)
        {
            ETollBalanceAlertReceivers.Add(receiver);
            // The live list accepts the same receiver twice, but the Added list holds it at most
            // once.
            if (!ReceiversAdded.Contains(receiver)) ReceiversAdded.Add(receiver);
        }
        public void UpdateReceiver(ETollBalanceAlertReceiver receiver)
        {
            if (!ReceiversUpdated.Contains(receiver)) ReceiversUpdated.Add(receiver);
        }

        /// <summary>
        /// A receiver that was added and then deleted leaves ReceiversAdded. It goes into
        /// ReceiversDeleted only when addToDeletedList is true; passing false drops it from the
        /// live list without recording a deletion.
        /// </summary>
        public void DeleteReceiver(ETollBalanceAlertReceiver receiver, bool addToDeletedList = true)
        {
            ETollBalanceAlertReceivers.Remove(receiver);
            if (!ReceiversDeleted.Contains(receiver) & addToDeletedList) ReceiversDeleted.Add(receiver);
            if (ReceiversAdded.Contains(receiver)) ReceiversAdded.Remove(receiver);
        }

        public string Name
        {
            // A null IdETollBalance gives the fixed new-alert text; otherwise the text combines
            // the account id and AlertAmount over two lines.
            get => IdETollBalance != null ? $"Powiadomienie o stanie konta {IdETollBalance}{System.Environment.NewLine} poniżej kwoty {AlertAmount}" : "Nowy alert";
        }
        public bool HasReceiversAdded => ReceiversAdded.Any();
        public bool HasReceiversUpdated => ReceiversUpdated.Any();
        public bool HasReceiversDeleted => ReceiversDeleted.Any();
        public bool HasAnyReceiverChanged => HasReceiversAdded | HasReceiversUpdated | HasReceiversDeleted;
        public bool IsValid
        {
            get
            {
                if(ETollBalanceAlertReceivers.Count == 0) return false;
                // An empty receiver list, or any receiver with no message channel
                // (AlarmMsgType.None), makes the definition invalid.
                return !ETollBalanceAlertReceivers.Any(r => r.AlarmMsgTypes == AlarmMsgType.None);
            }
        }

        internal void ClearTrackedChanges()
        {
            ReceiversAdded.Clear();
            ReceiversDeleted.Clear();
            ReceiversUpdated.Clear();
        }
    }
}
