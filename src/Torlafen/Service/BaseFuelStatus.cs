/*
 * Reads the off flag of a single fuel aggregation by id, returning a nullable bool so callers can
 * tell a value read from the database apart from an unknown one.
 */
namespace Torlafen.Service
{
    using System.Windows.Forms;
    using Torlafen.DBTools;
    using Torlafen.Kernel;
    using static Torlafen.Kernel.AGS;
    using System.Data;
    using Torlafen.LangTools;
    using System.Data.SqlClient;
    using FentaTo.Log;

    static class BaseFuelStatus
    {
        public static bool? GetFuelAggregationFlag(int idAgg)
        {
            bool? lResult = null;
            SqlStmt lStmt = null;
            try
            {
                lStmt = new SqlStmt(AGS.SqlConn);
                lStmt.InitQuery();
                lStmt.Append("SELECT f.offFlag FROM FuelAgregation f WHERE f.idFuelAgregation = @idFuelAgregation");
                lStmt.AddParameter("@idFuelAgregation", SqlDbType.Int, idAgg);

                lStmt.PrepareQuery();
                // The as bool? conversion yields null for any result that is not a boxed bool,
                // such as null or DBNull, instead of throwing.
                lResult = lStmt.ExecuteScalar() as bool?;
                lStmt.Close();
            }
            catch (SqlException ex)
            {
                // On a SqlException the error is logged and shown, and lResult is returned; it is
                // null when the failure happened before the scalar was read.
                if (lStmt != null)
                    lStmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return lResult;
            }
            finally
            {
                if (lStmt != null)
                    lStmt.Close();
            }
            return lResult;
        }
    }
}
