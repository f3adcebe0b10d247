/*
 * Holds a worker's personal record in nullable SQL-typed fields and moves it between the object
 * and the database. BasePersonal is the shared data holder. BasePersonalRead fills it from the
 * worker, person and lookup tables plus the worker's RFID identifiers, and adds static helpers
 * that load a person's photo as a Bitmap. BasePersonalSave writes a new worker, its person row and
 * each identifier through three stored procedures in one transaction, chaining them by the id the
 * first procedure returns. SQL errors are logged, usually shown in a localized message box, and
 * then reported through the return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.LangTools;


using Torlafen.Kernel;
using FentaTo.SqlRelatedExtension;


using Torlafen.DBTools;

namespace Torlafen.CardFiles
{
    public class BasePersonal
    {
        /// <summary>
        /// Read fills this list and Save writes it one row per entry. The setter is private, so
        /// callers change the list's contents, not the list itself.
        /// </summary>
        public List<WorkerRfid> WorkerIdentifiers { get; private set; }

        /// <summary>
        /// The SqlInt32 and SqlString fields let a missing database value be held as Null rather
        /// than as zero or an empty string.
        /// </summary>
        public SqlInt32 IdUser;

        public string Name;

        public string LastName;

        public SqlString GlobalID;

        public SqlString Acronym;

        public SqlInt32 IdCountry;

        public SqlString Country;

        public SqlInt32 IdState;

        public SqlString State;

        public SqlString City;

        public SqlString PostCode;

        public SqlString Post;

        public SqlString StreetAddr;

        public SqlString Phone;

        public SqlString Email;

        public SqlString CellPhone;

        public SqlByte Archived;

        public SqlInt32 IdOwner;

        public SqlString OwnerName;

        public SqlInt32 IdAppointment;

        public SqlString Appointment;

        public SqlString IdCard;

        public SqlString DriverLic;

        public SqlString Pesel;

        /// <summary>
        /// Raw image bytes. Null means no photo, which Save sends as SqlBinary.Null.
        /// </summary>
        public byte[] Photo;

        public SqlBoolean PrivRoutesPermission;

        public SqlInt32 IdMPK;

        public SqlDateTime DateOfBirth;

        public BasePersonal()
        {
            WorkerIdentifiers = new List<WorkerRfid>();
        }
    }

    public class BasePersonalRead : BasePersonal
    {
        /// <summary>
        /// Sets IdUser first, then loads one row. It uses inner joins to WorkersNew, Persons and
        /// Appointments and left joins for owner, country and region, so a missing owner, country
        /// or region leaves only those name fields Null. If no row matches, the fields keep their
        /// earlier values and the method still returns true. A SQL error in this query or in
        /// ReadRfids returns false after logging and a message box.
        /// </summary>
        public bool Read(int idUser)
        {
            IdUser = idUser;

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT a.idOwner, a.idAppointment, a.archived, ");
                stmt.Append("       RTRIM(b.name), RTRIM(b.lastName), a.globalID, RTRIM(b.acronym), ");
                stmt.Append("       b.idCountry, b.idState, RTRIM(b.city), RTRIM(b.postCode), RTRIM(b.post), ");
                stmt.Append("       RTRIM(b.streetAddr), RTRIM(b.phone), RTRIM(b.cellPhone), RTRIM(e.name), ");
                stmt.Append("       RTRIM(c.name), RTRIM(d.name), RTRIM(f.name), RTRIM(b.idCard), RTRIM(b.driverLic), RTRIM(b.email), RTRIM(b.pesel), b.photo, a.PrivRoutesPermission, a.IdMPK, cast(b.DateOfBirth as DateTime) DateOfBirth ");
                stmt.Append("FROM WorkersNew a JOIN Persons b ON a.idUser = b.idUser ");
                stmt.Append("JOIN Appointments f ON f.idAppointment = a.idAppointment ");
                stmt.Append("LEFT JOIN Owners e ON e.idOwner = a.idOwner ");
                stmt.Append("LEFT JOIN Countries c ON b.idCountry = c.idCountry ");
                stmt.Append("LEFT JOIN Regions d ON b.idState = d.idState ");
                stmt.Append("WHERE a.idUser = @idUser ");

                stmt.AddParameter("@idUser", SqlDbType.Int);

                stmt.PrepareQuery();
                // The parameter is declared without a value and filled by index after
                // PrepareQuery. Index 0 is @idUser, the only parameter.
                stmt.SetValue(0, idUser);
                stmt.Execute();

                if (stmt.Read())
                {
                    // Each read goes by column position, so every index here must match the select
                    // list above. Inserting a column in the query shifts every later index.
                    IdOwner = stmt.GetSqlInt32(0);
                    IdAppointment = stmt.GetSqlInt32(1);
                    Archived = stmt.GetSqlByte(2);

                    // Name and LastName are plain strings read with GetString, unlike the
                    // Sql-typed fields around them.
                    Name = stmt.GetString(3);
                    LastName = stmt.GetString(4);
                    GlobalID = stmt.GetSqlString(5);
                    Acronym = stmt.GetSqlString(6);

                    IdCountry = stmt.GetSqlInt32(7);
                    IdState = stmt.GetSqlInt32(8);
                    City = stmt.GetSqlString(9);
                    PostCode = stmt.GetSqlString(10);
                    Post = stmt.GetSqlString(11);
                    StreetAddr = stmt.GetSqlString(12);
                    Phone = stmt.GetSqlString(13);
                    CellPhone = stmt.GetSqlString(14);
                    OwnerName = stmt.GetSqlString(15);
                    Country = stmt.GetSqlString(16);
                    State = stmt.GetSqlString(17);
                    Appointment = stmt.GetSqlString(18);
                    IdCard = stmt.GetSqlString(19);
                    DriverLic = stmt.GetSqlString(20);
                    Email = stmt.GetSqlString(21);
                    Pesel = stmt.GetSqlString(22);

                    Photo = stmt.GetBinary(23, null);
                    PrivRoutesPermission = stmt.GetBoolean(24, false);

                    IdMPK = stmt.GetSqlInt32(25);
                    // DateOfBirth is cast to DateTime in the query, which is why it can be read
                    // here with GetSqlDateTime.
                    DateOfBirth = stmt.GetSqlDateTime(26);
                }

                stmt.Close();

                // This runs after the statement is closed but inside the same try, so an error
                // while loading identifiers also makes Read return false.
                ReadRfids(idUser);
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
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

        /// <summary>
        /// Uses a plain SqlCommand on the connection from AGS.SqlConn rather than SqlStmt. The
        /// connection goes to AGS.SqlConnMgr.Unlock in finally, whether or not reading throws.
        /// Identifiers are appended to WorkerIdentifiers without clearing it first. SqlException is
        /// not caught here and reaches the caller.
        /// </summary>
        private void ReadRfids(int idWorker)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT [idWorker],[rfid],RTRIM([rfidText]) as rfidText,[idRFIDType],[applyDate],[expireDate], [idCountry] FROM [WorkersRFID] WHERE [idWorker] = @idWorker";
                cmd.Parameters.Add("@idWorker", SqlDbType.Int).Value = idWorker;
                using (SqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read()) {
                        var workerRfid = new WorkerRfid();
                        workerRfid.IdWorker = reader.GetInt32(0);
                        workerRfid.Rfid = reader.GetInt64(1);
                        workerRfid.RfidText = reader.GetString(2);
                        // The stored integer is cast straight to the enum, so a value with no
                        // named member still converts.
                        workerRfid.RfidType = (DataTypes.RfidType)reader.GetInt32(3);
                        workerRfid.ApplyDate = reader.GetDateTimeUtc(4);
                        // ExpireDate and IdCountry are nullable on the object, matching Save,
                        // which writes DBNull for them when they are null.
                        workerRfid.ExpireDate = reader.GetNullableDateTimeUtc(5);
                        workerRfid.IdCountry = reader.GetNullableInt32(6);

                        WorkerIdentifiers.Add(workerRfid);
                    }
            }
            finally {
                if (conn != null)
                    AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Returns an empty string for a Null value, and otherwise the value's own ToString.
        /// </summary>
        public string ToString(INullable obj)
        {
            if (obj.IsNull)
                return "";

            return obj.ToString();
        }

        /// <summary>
        /// Falls back to FEditPerson.GetDefaultImg(name) when no Persons row matches or the stored
        /// bytes yield no image. In that case name stays empty if no row was found. A SQL error
        /// returns null after logging, without a message box.
        /// </summary>
        public static Bitmap GetImagePersonPhoto(int idwo)
        {
            string name = "";
            Bitmap image = null;
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT pe.photo, pe.name ");
                stmt.Append("FROM Persons pe ");
                stmt.Append("WHERE pe.idUser = @idWO ");
                stmt.AddParameter("@idWO", SqlDbType.Int, idwo);

                stmt.PrepareQuery();
                stmt.Execute();

                if (stmt.Read())
                {
                    byte[] bytes = stmt.GetBinary(0, null);
                    name = stmt.GetString(1, "");
                    image = FEditPerson.GetImage(bytes);
                    if (image == null)
                    {
                        image = FEditPerson.GetDefaultImg(name);
                    }
                }
                stmt.Close();
                // Clearing stmt here keeps the catch and finally blocks from closing it a second
                // time.
                stmt = null;
                if (image == null)
                {
                    image = FEditPerson.GetDefaultImg(name);
                }
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    // Rollback is tried after Close. If it throws, that second exception is logged
                    // and the original one is not.
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                    return null;
                }
                Logs.Log(Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }

            return image;
        }

        /// <summary>
        /// Unlike GetImagePersonPhoto, this returns null when no row matches or the bytes give no
        /// image, and on a SQL error it shows a localized message box as well as logging. The
        /// finally block closes the statement even after the return inside try.
        /// </summary>
        public static Bitmap GetWorkerImage(Int32 idWorker)
        {
            Bitmap res = null;
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                if (stmt == null)
                {
                    return null;
                }

                stmt.InitQuery();
                stmt.Append("SELECT photo ");
                stmt.Append("FROM Persons ");
                stmt.Append("WHERE idUser = @idWorker ");
                stmt.AddParameter("@idWorker", SqlDbType.Int, idWorker);

                stmt.PrepareQuery();
                stmt.Execute();

                if (stmt.Read())
                {
                    res = FEditPerson.GetImage(stmt.GetBinary(0, null));
                }
                return res;
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return null;
                }
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();

                }
                stmt = null;
            }
        }
    }

    public class BasePersonalSave : BasePersonal
    {
        public int Save()
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();

                stmt.Query = "EXEC addWorkerNew @idOwner, @idAppointment, @globalID, "
                                              + "@PrivRoutesPermission, @IdMPK, @idUser OUTPUT ";

                stmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                stmt.AddParameter("@idAppointment", SqlDbType.Int, IdAppointment);
                stmt.AddParameter("@globalID", SqlDbType.NChar, SqlStmt.ShortNameLen, GlobalID);
                stmt.AddParameter("@idUser", SqlDbType.Int, ParameterDirection.Output);
                stmt.AddParameter("@PrivRoutesPermission", SqlDbType.Bit, PrivRoutesPermission);
                stmt.AddParameter("@IdMPK", SqlDbType.Int, IdMPK);

                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                // IdUser is overwritten with the id produced by addWorkerNew; @idUser is
                // output-only, so any value set before Save is not sent.
                IdUser = (int)stmt.GetValue("@idUser");
                stmt.Reset();

                stmt.Query = "EXEC addPerson @idPerson, @name, @lastName, @acronym, @idCountry, @idState, @city, "
                                          + "@postCode, @post, @streetAddr, @phone, @cellPhone, @idCard, @driverLic, @email, @pesel, @photo, @dateOfBirth ";

                stmt.AddParameter("@idPerson", SqlDbType.Int, IdUser);
                // Name and LastName are trimmed, so they must not be null here; a null would throw
                // an exception that the SqlException handler does not catch. The other strings are
                // passed as they are.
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
                stmt.AddParameter("@idCard", SqlDbType.NChar, SqlStmt.ShortNameLen, IdCard);
                stmt.AddParameter("@driverLic", SqlDbType.NChar, SqlStmt.ShortNameLen, DriverLic);
                stmt.AddParameter("@email", SqlDbType.NChar, SqlStmt.LongNameLen, Email);
                stmt.AddParameter("@pesel", SqlDbType.NChar, 11, Pesel);
                // A null photo is sent as SqlBinary.Null with a size of 1. Otherwise the size is
                // the byte count, for example 2048 for a 2048-byte image.
                int length = Photo != null ? Photo.Length : 1;
                stmt.AddParameter("@photo", SqlDbType.Image, length, Photo != null ? (SqlBinary)Photo : SqlBinary.Null);
                stmt.AddParameter("@dateOfbirth", SqlDbType.Date, DateOfBirth);
                
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Reset();

                // The statement is prepared once with typed parameters that have no values. Each
                // loop pass sets the values and executes it, so an empty WorkerIdentifiers list
                // means the procedure is never called.
                stmt.Query =
                    "EXEC addWorkerRfidNew @idWorker, @rfid, @rfidText, @idRfidType, @applyDate, @expireDate, @idCountry";
                stmt.AddParameter("@idWorker", SqlDbType.Int, IdUser);
                stmt.AddParameter("@rfid", SqlDbType.BigInt);
                stmt.AddParameter("@rfidText", SqlDbType.NChar, SqlStmt.CommonNameLen);
                stmt.AddParameter("@idRfidType", SqlDbType.Int);
                stmt.AddParameter("@applyDate", SqlDbType.DateTime);
                stmt.AddParameter("@expireDate", SqlDbType.DateTime);
                stmt.AddParameter("@idCountry", SqlDbType.Int);
                stmt.PrepareQuery();

                foreach (var rfid in WorkerIdentifiers) {
                    stmt.SetValue("@rfid", rfid.Rfid);
                    stmt.SetValue("@rfidText", rfid.RfidText);
                    stmt.SetValue("@idRfidType", (int)rfid.RfidType);
                    stmt.SetValue("@applyDate", rfid.ApplyDate);
                    // A null expiry or country is sent as DBNull.Value. The object cast lets both
                    // branches of the conditional share one type.
                    stmt.SetValue("@expireDate", rfid.ExpireDate != null ? (object)rfid.ExpireDate.Value : DBNull.Value);
                    stmt.SetValue("@idCountry", rfid.IdCountry != null ? (object)rfid.IdCountry.Value : DBNull.Value);
                    stmt.ExecuteNonQuery();
                }

                stmt.Close();
                stmt.Commit();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex2)
                {
                    // If rollback throws, only that exception is logged and shown, and the
                    // original error is dropped.
                    Logs.Log(Logs.LogLevel.Error, ex2);
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return SqlStmt.NullInt;
                }
                Logs.Log(Logs.LogLevel.Error, ex);
                // Error 2627 is SQL Server's unique key violation and is reported with the
                // CardFiles.UniqueAcronimErr message. Other errors show the generic save message
                // followed by the server text.
                if (ex.Number == 2627)
                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.UniqueAcronimErr"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                else
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);

                return SqlStmt.NullInt;
            }

            return (int)IdUser;
        }
    }
}
