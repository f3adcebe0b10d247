/*
 * Rewrites a database user's organisational-unit links and form rights in one transaction through
 * stored procedures. For a positive IdDbUser, SaveRel first deletes the existing rows. It then
 * inserts one RelUserOwner link per OrgUnits entry and one form-rights row per FormRights entry.
 * On a SqlException everything is rolled back, the error is logged and shown, and false is
 * returned.
 */
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

using FentaTo.Log;


namespace Torlafen.CardFiles
{
    public class BaseUsersSave : BaseUsers
    {
        #region Public methods

        /// <summary>
        /// Replaces IdDbUser with the given id before any statement runs, so the instance keeps
        /// that id afterwards, even on failure.
        /// </summary>
        public bool SaveRel(int idDbUser)
        {
            IdDbUser = idDbUser;

            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.BeginTransaction();

                // Deletion is skipped for ids of 0 or below, so in that case only the inserts run.
                if(IdDbUser.Value > 0)
                {
                    stmt.Query = "delRelUserOwner";
                    stmt.CommandType = CommandType.StoredProcedure;
                    stmt.AddParameter("@idDbUser", SqlDbType.Int, IdDbUser);

                    stmt.PrepareQuery();
                    stmt.ExecuteNonQuery();

                    stmt.Reset();
                }

                // OrgUnitsCnt decides whether the block runs, but the loop walks OrgUnits.Count
                // entries.
                if (OrgUnitsCnt > 0)
                {
                    stmt.Query = "addRelUserOwner";
                    stmt.CommandType = CommandType.StoredProcedure;
                    stmt.AddParameter("@idDbUser", SqlDbType.Int, IdDbUser);
                    stmt.AddParameter("@idOwner", SqlDbType.Int);


                    stmt.PrepareQuery();

                    for (int i = 0; i < OrgUnits.Count; i++)
                    {
                        // The user's own owner, IdOwner, is not written to RelUserOwner. With
                        // IdOwner 5 and OrgUnits {5, 8, 12}, only 8 and 12 are inserted.
                        // ReadOrgUnits picks that owner up from Workers instead.
                        if (IdOwner.Value != OrgUnits[i])
                        {
                            stmt.SetValue("@idOwner", OrgUnits[i]);
                            stmt.ExecuteNonQuery();
                        }
                    }

                    stmt.Reset();
                }

                if (IdDbUser.Value > 0)
                {
                    stmt.Query = "delFormRightsUser";
                    stmt.CommandType = CommandType.StoredProcedure;
                    stmt.AddParameter("@idDbUser", SqlDbType.Int, IdDbUser);

                    stmt.PrepareQuery();
                    stmt.ExecuteNonQuery();

                    stmt.Reset();
                }

                // FormRights.Count is read without a null check. Each key becomes a row whose
                // @symbol stays DBNull and whose rights are the enum's byte value.
                if (FormRights.Count > 0)
                {
                    stmt.Query = "addFormRights";
                    stmt.CommandType = CommandType.StoredProcedure;
                    stmt.AddParameter("@idDbUser", SqlDbType.Int, IdDbUser);
                    stmt.AddParameter("@idForm", SqlDbType.Int);
                    stmt.AddParameter("@symbol", SqlDbType.NVarChar, SqlStmt.LongNameLen, System.DBNull.Value);
                    stmt.AddParameter("@rights", SqlDbType.TinyInt);
                    stmt.PrepareQuery();

                    foreach (int idForm in FormRights.Keys)
                    {
                        stmt.SetValue("@idForm", idForm);
                        stmt.SetValue("@rights", (byte)FormRights[idForm]);

                        stmt.ExecuteNonQuery();
                    }
                    stmt.Reset();
                }


                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();

                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch(System.Exception ex)
                {
                    Logs.Log(Logs.LogLevel.FatalError, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    return false;
                }

                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                return false;
            }

            return true;
        }

        #endregion
    }
}
