/*
 * Saves a worker's card in one transaction. The order is the worker row, then the personal data
 * row, then the removed, changed and added RFID identifiers queued in three lists. Callers fill
 * the inherited fields and the lists before calling Save, which reads them but does not clear
 * them. Each identifier group declares its parameters once, prepares the command, and then only
 * changes values for each row. A SqlException rolls everything back and yields SqlStmt.NullInt;
 * success yields IdUser.Value.
 */
using System.Data;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    public class BasePersonalEdit : BasePersonal
    {
        #region Properties

        /// <summary>
        /// Identifiers whose type, dates or country were edited. Each entry carries the current
        /// Rfid and ApplyDate that locate the stored row, plus the new values.
        /// </summary>
        internal System.Collections.Generic.List<UpdatedWorkerRfid> UpdatedIdentifiers { get; private set; }
        /// <summary>
        /// Identifiers to insert for this worker when Save runs.
        /// </summary>
        internal System.Collections.Generic.List<WorkerRfid> NewIdentifiers { get; private set; }
        /// <summary>
        /// Identifiers to remove; Rfid and ApplyDate together select the row.
        /// </summary>
        internal System.Collections.Generic.List<WorkerRfid> DeletedIdentifiers { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// All three lists start empty, so Save can test Count without null checks.
        /// </summary>
        public BasePersonalEdit()
        {
            UpdatedIdentifiers = new System.Collections.Generic.List<UpdatedWorkerRfid>();
            NewIdentifiers = new System.Collections.Generic.List<WorkerRfid>();
            DeletedIdentifiers = new System.Collections.Generic.List<WorkerRfid>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns IdUser.Value after commit, or SqlStmt.NullInt after a SqlException. Exceptions
        /// of other types are not caught here and propagate to the caller.
        /// </summary>
        public int Save()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                // The transaction opens before the first statement, so both procedure calls and
                // every identifier change commit or roll back together.
                stmt.BeginTransaction();

                stmt.Query = "EXEC modWorkerNew @idUser, @idOwner, @idAppointment, @globalID, @archived, @PrivRoutesPermission, @IdMPK ";
                stmt.AddParameter("@idUser", SqlDbType.Int, IdUser);
                stmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                stmt.AddParameter("@idAppointment", SqlDbType.Int, IdAppointment);
                stmt.AddParameter("@globalID", SqlDbType.NChar, SqlStmt.ShortNameLen, GlobalID);
                stmt.AddParameter("@archived", SqlDbType.TinyInt, Archived);
                stmt.AddParameter("@PrivRoutesPermission", SqlDbType.Bit, PrivRoutesPermission);
                stmt.AddParameter("@IdMPK", SqlDbType.Int, IdMPK);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                // No Reset precedes this command, unlike the identifier blocks below. IdUser and
                // Archived are bound again under the fresh names @idUserP and @archivedDup.
                stmt.Query = "EXEC modPerson @idUserP, @name, @lastName, @acronym, @idCountry, @idState, @city, \r\n" +
                                      "                                      @postCode, @post, @streetAddr, @phone, @cellPhone, @archivedDup, @idCard, @driverLic, @email, @pesel, @photo , @dateOfBirth ";
                stmt.AddParameter("@idUserP", SqlDbType.Int, IdUser);
                // Only Name and LastName are trimmed before saving; the other strings are passed
                // as they stand.
                stmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.CommonNameLen, Name.Trim());
                stmt.AddParameter("@lastName", SqlDbType.NChar, SqlStmt.LongNameLen, LastName.Trim());
                stmt.AddParameter("@acronym", SqlDbType.NChar, SqlStmt.ShortNameLen, Acronym);
                stmt.AddParameter("@idCountry", SqlDbType.Int, IdCountry);
                stmt.AddParameter("@idState", SqlDbType.Int, IdState);
                stmt.AddParameter("@city", SqlDbType.NChar, SqlStmt.CommonNameLen, City);
                stmt.AddParameter("@postCode", SqlDbType.NChar, SqlStmt.ShortStringLen, PostCode);
                stmt.AddParameter("@post", SqlDbType.NChar, SqlStmt.CommonNameLen, Post);
                stmt.AddParameter("@streetAddr", SqlDbType.NChar, SqlStmt.LongNameLen, StreetAddr);
                stmt.AddParameter("@phone", SqlDbType.NChar, SqlStmt.CommonNameLen, Phone);
                stmt.AddParameter("@cellPhone", SqlDbType.NChar, SqlStmt.CommonNameLen, CellPhone);
                stmt.AddParameter("@archivedDup", SqlDbType.TinyInt, Archived);
                stmt.AddParameter("@idCard", SqlDbType.NChar, SqlStmt.ShortNameLen, IdCard);
                stmt.AddParameter("@driverLic", SqlDbType.NChar, SqlStmt.ShortNameLen, DriverLic);
                stmt.AddParameter("@email", SqlDbType.NChar, SqlStmt.LongNameLen, Email);
                // PESEL is bound with a fixed length of 11 characters rather than one of the
                // SqlStmt length constants.
                stmt.AddParameter("@pesel", SqlDbType.NChar, 11, Pesel);
                stmt.AddParameter("@dateOfBirth", SqlDbType.DateTime, DateOfBirth);

                // The size is the photo's byte count, for example 2048 for a 2048-byte image. With
                // no photo the size is 1 and the value is SqlBinary.Null.
                int paramLen = Photo != null ? Photo.Length : 1;
                stmt.AddParameter("@photo", SqlDbType.Image, paramLen, Photo != null ? (System.Data.SqlTypes.SqlBinary)Photo : System.Data.SqlTypes.SqlBinary.Null);

                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                if (DeletedIdentifiers.Count > 0)
                {
                    // Deletions run before updates and inserts, so an identifier removed and then
                    // added again in the same edit is gone before addWorkerRfidNew runs.
                    stmt.Reset();
                    stmt.Query = "EXEC delWorkerRfidNew @idWorker, @rfid, @currentApplyDate";
                    stmt.AddParameter("@idWorker", SqlDbType.Int, IdUser);
                    // @rfid and @currentApplyDate are declared without values; the loop sets them
                    // for each identifier before each execution.
                    stmt.AddParameter("@rfid", SqlDbType.BigInt);
                    stmt.AddParameter("@currentApplyDate", SqlDbType.DateTime);

                    stmt.PrepareQuery();

                    foreach (var identifier in DeletedIdentifiers)
                    {
                        stmt.SetValue("@rfid", identifier.Rfid);
                        stmt.SetValue("@currentApplyDate", identifier.ApplyDate);

                        stmt.ExecuteNonQuery();
                    }
                }

                // Each update locates its row by the current Rfid and ApplyDate, then writes the
                // new type, dates and country.
                if (UpdatedIdentifiers.Count > 0)
                {
                    stmt.Reset();
                    stmt.Query = "EXEC modWorkerRfidNew @idWorker, @rfid, @currentApplyDate, @idRfidType, @newApplyDate, @newExpireDate, @idCountry";
                    stmt.AddParameter("@idWorker", SqlDbType.Int, IdUser);
                    stmt.AddParameter("@rfid", SqlDbType.BigInt);
                    stmt.AddParameter("@currentApplyDate", SqlDbType.DateTime);
                    stmt.AddParameter("@idRfidType", SqlDbType.Int);
                    stmt.AddParameter("@newApplyDate", SqlDbType.DateTime);
                    stmt.AddParameter("@newExpireDate", SqlDbType.DateTime);
                    stmt.AddParameter("@idCountry", SqlDbType.Int);

                    stmt.PrepareQuery();

                    foreach (var identifier in UpdatedIdentifiers)
                    {
                        stmt.SetValue("@rfid", identifier.Rfid);
                        stmt.SetValue("@currentApplyDate", identifier.ApplyDate);
                        stmt.SetValue("@idRfidType", (int)identifier.NewRfidType);
                        stmt.SetValue("@newApplyDate", identifier.NewApplyDate);
                        // A missing expiry date or country becomes DBNull, which stores NULL. The
                        // object cast gives both branches of the conditional one type.
                        stmt.SetValue("@newExpireDate", identifier.NewExpireDate.HasValue ? (object)identifier.NewExpireDate.Value : System.DBNull.Value);
                        stmt.SetValue("@idCountry", identifier.IdCountry.HasValue ? (object)identifier.IdCountry.Value : System.DBNull.Value);

                        stmt.ExecuteNonQuery();
                    }
                }

                // New identifiers are inserted last, inside the same transaction as the deletions
                // and updates.
                if (NewIdentifiers.Count > 0)
                {
                    stmt.Reset();
                    stmt.Query = "EXEC addWorkerRfidNew @idWorker, @rfid, @rfidText, @idRfidType, @applyDate, @expireDate, @idCountry";
                    stmt.AddParameter("@idWorker", SqlDbType.Int, IdUser);
                    stmt.AddParameter("@rfid", SqlDbType.BigInt);
                    stmt.AddParameter("@rfidText", SqlDbType.NChar, SqlStmt.CommonNameLen);
                    stmt.AddParameter("@idRfidType", SqlDbType.Int);
                    stmt.AddParameter("@applyDate", SqlDbType.DateTime);
                    stmt.AddParameter("@expireDate", SqlDbType.DateTime);
                    stmt.AddParameter("@idCountry", SqlDbType.Int);

                    stmt.PrepareQuery();

                    foreach (WorkerRfid identifier in NewIdentifiers)
                    {
                        stmt.SetValue("@rfid", identifier.Rfid);
                        stmt.SetValue("@rfidText", identifier.RfidText);
                        // RfidType is an enum and is sent as its int value.
                        stmt.SetValue("@idRfidType", (int)identifier.RfidType);
                        stmt.SetValue("@applyDate", identifier.ApplyDate);
                        stmt.SetValue("@expireDate", identifier.ExpireDate.HasValue ? (object)identifier.ExpireDate.Value : System.DBNull.Value);
                        stmt.SetValue("@idCountry", identifier.IdCountry.HasValue ? (object)identifier.IdCountry.Value : System.DBNull.Value);

                        stmt.ExecuteNonQuery();
                    }
                }

                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Unlike Delete, this shows the error message before attempting the rollback, so a
                // failing rollback produces a second message box.
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (System.Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, ex);
                    TorlafenMessageBox.Show(ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    return SqlStmt.NullInt;
                }

                return SqlStmt.NullInt;
            }

            // Success is reported as the worker id and failure as SqlStmt.NullInt.
            return IdUser.Value;
        }

        #endregion
    }
}
