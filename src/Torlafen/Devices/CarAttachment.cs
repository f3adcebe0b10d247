/*
 * Saves, deletes and lists file attachments tied to an IdMO value, using SQL Server stored
 * procedures and a direct query. Each operation borrows AGS.SqlConn and hands it back through
 * AGS.SqlConnMgr.Unlock in a finally block. Failures are logged and shown in a message box, and
 * the method then returns a sentinel: -1, false or null. Add and delete write an AuditTrail entry
 * only after the database call has succeeded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    /// <summary>
    /// The public fields act as inputs and outputs. AddAttFile reads IdMO, FileName, FileAddDate
    /// and FileSize and sets Id, while DelAttFile reads Id, IdMO and FileName.
    /// </summary>
    public class CarAttachment
    {
        public Int32 Id;
        public Int32 IdMO;
        public String FileName;
        public DateTime FileAddDate;
        public Int64 FileSize;


        /// <summary>
        /// Zapisuje załącznik do tabeli z załącznikami.
        /// </summary>
        /// <param name="ms">Wskaźnik na buffor zawierający plik.</param>
        /// <returns>Przypisany identyfikator pliku.</returns>
        public int AddAttFile(MemoryStream ms)
        {
            // Declared outside the try block so the finally block can hand the connection back.
            SqlConnection Conn = null;
            try
            {
                Conn = AGS.SqlConn;
                SqlCommand ccp = Conn.CreateCommand();
                ccp.CommandType = CommandType.StoredProcedure;
                ccp.CommandText = "[dbo].[addAttFileVehicle]";

                // The output parameter is added first because its value is later read back through
                // Parameters[0]. Inserting another parameter before it would change what that
                // index returns.
                SqlParameter ss = ccp.Parameters.Add("@id", SqlDbType.Int);
                ss.Direction = ParameterDirection.Output;

                ccp.Parameters.Add("@idMO", SqlDbType.Int).Value = IdMO;
                // The parameter size is the exact length of FileName, so FileName must be
                // non-null. A null here throws, is caught below and makes the method return -1.
                ccp.Parameters.Add("@fileName", SqlDbType.NVarChar, FileName.Length).Value = FileName;
                ccp.Parameters.Add("@fileDate", SqlDbType.DateTime).Value = FileAddDate;
                ccp.Parameters.Add("@fileSize", SqlDbType.BigInt).Value = FileSize;
                // ToArray copies the whole buffer no matter where the stream's Position is.
                ccp.Parameters.Add("@fileData", SqlDbType.VarBinary).Value = ms.ToArray();

                ccp.ExecuteNonQuery();
                Id = (int)ccp.Parameters[0].Value;

                // Recorded with an empty old value and the file name as the new value, the reverse
                // of the entry DelAttFile writes.
                AuditTrail trail = new AuditTrail(IdMO, new List<AuditTrailParam>() { new AuditTrailParam("Załącznik", "", FileName) });
                trail.AddAuditTrail();
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return -1;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(Conn);
            }

            return Id;
        }

        /// <summary>
        /// Usuwa załącznik.
        /// </summary>
        public bool DelAttFile()
        {
            SqlConnection Conn = null;
            try
            {
                Conn = AGS.SqlConn;
                SqlCommand ccp = Conn.CreateCommand();
                ccp.CommandType = CommandType.StoredProcedure;
                ccp.CommandText = "[dbo].[delAttFileVehicle]";
                ccp.Parameters.Add("@id", SqlDbType.Int).Value = Id;
                ccp.ExecuteNonQuery();

                // Old value is the file name and new value is empty, mirroring the entry
                // AddAttFile writes.
                AuditTrail trail = new AuditTrail(IdMO, new List<AuditTrailParam>() { new AuditTrailParam("Załącznik", this.FileName, "") });
                trail.AddAuditTrail();
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(Conn);
            }
            return true;
        }

        /// <summary>
        /// Pobiera listę pikow
        /// </summary>
        public List<CarAttachment> GetFilesList(int idmo)
        {
            List<CarAttachment> ve = new List<CarAttachment>();
            SqlDataReader dta = null;
            SqlConnection Conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(" SELECT idAttachment, idMO, fileName, fileSize, fileDate ");
                sb.Append(" FROM VehicleAttachments ");
                sb.Append(" WHERE IdMO = @idMO ");
                sb.Append(" ORDER BY fileDate DESC ");

                Conn = AGS.SqlConn;
                SqlCommand cmd = Conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idmo;
                dta = cmd.ExecuteReader();
                while (dta.Read())
                {
                    CarAttachment att = new CarAttachment();
                    att = new CarAttachment();
                    att.Id = (int)dta["idAttachment"];
                    att.IdMO = (int)dta["idMO"];
                    att.FileName = dta["fileName"].ToString().Trim();
                    // The direct casts need fileSize to come back as bigint and fileDate as a
                    // non-null datetime.
                    att.FileSize = (Int64)dta["fileSize"];
                    att.FileAddDate = (DateTime)dta["fileDate"];
                    ve.Add(att);
                }
                return ve;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] +
                    ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                // The reader is closed before the connection is unlocked, because the connection
                // cannot serve another command while a reader is open on it.
                if (dta != null)
                {
                    dta.Close();
                    dta.Dispose();
                }
                dta = null;
                AGS.SqlConnMgr.Unlock(Conn);
            }
        }
    }
}
