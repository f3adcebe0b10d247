/*
 * Lets the user choose a new send state for a list of delivery documents and writes it to the
 * database. The constructor fills the combo from the supplied states and preselects the first
 * document's current state. On OK, the IDs of documents not already in the chosen state are joined
 * into a comma list, cut into chunks, and each chunk is passed to a stored procedure inside one
 * transaction. After the dialog closes, NewDocumentState gives the caller the chosen item.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using Torlafen.Kernel;
using System.Text;

namespace Torlafen.RoutePlanning
{
    public partial class FChangeDocState : Form
    {
        private List<BaseDelivDoc> mDocLst;
        private List<DDSendStatesItem> mStates;
       
        /// <summary>
        /// Both lists are stored as given. The combo is filled here so the default selection exists
        /// before the form is shown.
        /// </summary>
        public FChangeDocState(List<BaseDelivDoc> docLst, List<DDSendStatesItem> states)
        {
            InitializeComponent();
            mDocLst = docLst;
            mStates = states;
            FillComboDocSendState();
        }

        private void FillComboDocSendState()
        {
            foreach (DDSendStatesItem state in mStates)
            {
                ComboDocSendState.Items.Add(state);
            }
            // With no documents there is nothing to preselect, and indexing mDocLst[0] below would
            // throw.
            if (mDocLst.Count == 0)
            {
                return;
            }
            // Only the first document's state sets the default, even when the documents' states
            // differ.
            Torlafen.DataTypes.DeliveryDocSendStates stateNowOfSelectedDoc = (Torlafen.DataTypes.DeliveryDocSendStates)mDocLst[0].IdSendState.Value;

            foreach (object item in ComboDocSendState.Items)
            {
                DDSendStatesItem state = item as DDSendStatesItem;
                // The first matching item wins. If none matches, the combo stays unselected and OK
                // keeps the dialog open.
                if (state != null && stateNowOfSelectedDoc == state.State)
                {
                    ComboDocSendState.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the comma-separated ID list and skips documents already in the chosen state. For
        /// example, documents 5, 8 and 9 with states 1, 2 and 1 and a new state of 1 give "8". An
        /// empty result means nothing to update. A selected item is required because newState is
        /// dereferenced.
        /// </summary>
        private string DelivDocsIDs()
        {
            DDSendStatesItem newState = ComboDocSendState.SelectedItem as DDSendStatesItem;
            StringBuilder IDs = new StringBuilder();
            foreach (BaseDelivDoc doc in mDocLst)
            {
                if (doc.IdSendState.Value != (int)newState.State)
                {
                    if (IDs.Length > 0)
                    {
                        IDs.AppendFormat(",{0}", doc.IdDeliveryDocument.Value);
                    }
                    else
                    {
                        IDs.Append( doc.IdDeliveryDocument.Value.ToString());
                    }
                }
            }
            return IDs.ToString();
        }

        private bool UpdateState(string docs)
        {
            if (string.IsNullOrEmpty(docs))
            {
                return true;
            }
            List<string> lstOrderList = new List<string>();
            // Cuts each chunk at the first comma at or after position 950, so no ID is split. For
            // a 2100-character list with a comma at 960, the first chunk is characters 0 to 959
            // and the loop continues from 961. If no comma follows position 950, the rest stays as
            // one chunk. Each chunk is wrapped in parentheses.
            while (docs.Length > 1000)
            {
                int end = docs.IndexOf(',', 950);
                if (end < 0)
                {
                    break;
                }
                string items = docs.Substring(0, end);
                lstOrderList.Add(string.Format("({0})", items));
                docs = docs.Substring(end + 1);
            }
            lstOrderList.Add(string.Format("({0})", docs));

            Torlafen.DBTools.SqlStmt stmt = null;
            DDSendStatesItem newState = ComboDocSendState.SelectedItem as DDSendStatesItem;
            try
            {
                stmt = new Torlafen.DBTools.SqlStmt(AGS.SqlConn);
                stmt.Query = "Exec modDDocsLstSendState @idSendState, @OrderList ";
                stmt.AddParameter("@idSendState", System.Data.SqlDbType.Int, (System.Data.SqlTypes.SqlInt32)(int)newState.State);
                stmt.AddParameter("@OrderList", System.Data.SqlDbType.NChar, Torlafen.DBTools.SqlStmt.XmlLongLen);
                // Every chunk uses the same prepared statement; only parameter 1, @OrderList,
                // changes. Commit comes only after every chunk has run.
                stmt.PrepareQueryAndBeginTransaction();
                foreach (string orderlist in lstOrderList)
                {
                    stmt.SetValue(1, orderlist);
                    stmt.ExecuteNonQuery();
                }
                stmt.Close();
                stmt.Commit();
                // Clearing stmt keeps the finally block from closing it again.
                stmt = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                // Only SqlException is handled here. The error is logged and shown, then a
                // rollback is tried, and a rollback failure is reported the same way. Both paths
                // return false.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.SqlError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Stop);
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (System.Exception ex1)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex1);
                    TorlafenMessageBox.Show(ex1.Message, LangTools.LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    return false;
                }
                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
            return true;
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // With no selection, DialogResult.None keeps the form open.
            if (ComboDocSendState.SelectedIndex < 0 )
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            UpdateState(DelivDocsIDs());
           // The result is set to OK whatever UpdateState returned.
           this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        public DDSendStatesItem NewDocumentState
        {
            // Null when nothing is selected.
            get { return ComboDocSendState.SelectedItem as DDSendStatesItem; }
        }
    }
}
