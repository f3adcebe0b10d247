/*
 * Changes the database login password in one of two ways, chosen by whether the password has
 * expired. With a known old password it issues ALTER LOGIN on the shared connection and hands that
 * connection back to AGS.SqlConnMgr. With an expired password it calls
 * SqlConnection.ChangePassword with the manager's connection string. Both paths log and show
 * failures and return false rather than throwing.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.CardFiles
{
    public class BaseUsersEdit : BaseUsers
    {
        #region Public fields

        /// <summary>
        /// The current password, sent as OLD_PASSWORD by the ALTER LOGIN path.
        /// </summary>
        public System.Data.SqlTypes.SqlString OldPassword;
        public SecureString SecOldPassword;

        #endregion

        #region Public methods

        /// <summary>
        /// When isPasswordExpired is true, the old password is not sent at all.
        /// </summary>
        public bool ChangePassword(bool isPasswordExpired)
        {
            if (isPasswordExpired)
            {
                return ChangePasswordNoOldPassword();
            }
            return ChangePassword();
        }

        #endregion

        #region Private methods

        private bool ChangePassword()
        {
            SqlConnection conn = null;

            try
            {
                conn = AGS.SqlConn;

                SqlCommand cmd;
                cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                // The login is wrapped in brackets with any ] doubled, and both passwords are
                // quoted with any ' doubled, so a password it's becomes 'it''s'.
                cmd.CommandText = @" ALTER LOGIN [" + Login.Value.Replace("]", "]]") + @"] WITH PASSWORD = '" + Password.Value.Replace("'", "''") + "' OLD_PASSWORD = '" + OldPassword.Value.Replace("'", "''") + @"' ";
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                return false;
            }
            finally
            {
                // The connection from AGS.SqlConn is unlocked in finally, so it is released on
                // both success and failure.
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }

            return true;
        }

        private bool ChangePasswordNoOldPassword()
        {
            try
            {
                // SqlConnection.ChangePassword opens its own connection from the connection
                // string, which works for a login whose password has expired and so cannot log in
                // normally.
                SqlConnection.ChangePassword(AGS.SqlConnMgr.ConnectionString, Password.Value);
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.FatalError, e);
                // Shows the first SqlError's message when the collection is non-empty, and falls
                // back to the exception message otherwise.
                string sqlMessage = (e.Errors.Count > 0) ? e.Errors[0].Message : e.Message;
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqlMessage, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                return false;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                return false;
            }

            return true;
        }

        #endregion
    }
}
