/*
 * Saves, removes and inspects owner records through SqlStmt calls on the shared AGS.SqlConn
 * connection. The write class binds the inherited BaseJO fields to stored procedures (modOwner,
 * modOwnerStamp, addOwner) inside a transaction, and AddRecord writes the new key back into
 * IdOwner. The delete class gets its owner id in the constructor; every method after that builds
 * and closes its own SqlStmt, so they can be called in any order. A SqlException never leaves
 * these methods: it is logged, shown in a message box, and reported as false, null or
 * SqlStmt.NullInt.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Sends the owner data held in the inherited BaseJO fields to the database. Each method opens
    /// its own statement and transaction, so a caller fills the fields first and then calls one
    /// method. ModRecordOwner writes only the basic owner row. ModRecordStamp writes only the stamp
    /// data. ModRecordOwnerAndStamp writes both in one transaction, and AddRecord creates a new
    /// owner.
    /// </summary>
    public class BaseJOWrite : BaseJO
    {        
        /// <summary>
        /// Modyfikuje dane podstawowe BaseJO (pole w tabeli Owners)
        /// </summary>
        public bool ModRecordOwner()
        {
            // Calls modOwner with the id, name and parent id. It returns true once the commit is
            // done, and false after a SqlException has been logged and shown.
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.BeginTransaction();

                _SqlStmt.Query = "EXEC modOwner @idOwner, @name,@idOwnerParent"; 
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                // An empty Name is sent as the four-letter text "null", not as a database NULL. A
                // Name made only of spaces has a length above zero, so it is trimmed and sent as
                // an empty string.
                _SqlStmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.LongNameLen,( Name.Length > 0 ? Name.Trim() : "null"));
                _SqlStmt.AddParameter("@idOwnerParent", SqlDbType.Int, IdOwnerParent);

                _SqlStmt.PrepareQuery();
                _SqlStmt.ExecuteNonQuery();

                // The statement is closed first and the transaction is committed after it. Only a
                // SqlException is handled below; any other exception leaves the method without the
                // rollback in the catch block.
                _SqlStmt.Close();
                _SqlStmt.Commit();
            }
            catch (SqlException error)
            {
                // The statement is closed before the rollback, in the same order as the success
                // path. Both calls are guarded because the constructor itself may have thrown,
                // leaving _SqlStmt null.
                if (_SqlStmt != null)
                    _SqlStmt.Close();
                // If the rollback fails, this branch logs and shows only the rollback error and
                // returns false. The original SqlException is then neither logged nor shown.
                try
                {
                    if (_SqlStmt != null)
                        _SqlStmt.Rollback();
                }
                catch (Exception rollerror)
                {
                    Logs.Log(Logs.LogLevel.Error, rollerror);
                    TorlafenMessageBox.Show(rollerror.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                Logs.Log(Logs.LogLevel.Error, error);
                // The message puts the localized save-error prefix before the server's own error
                // text.
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+ error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Modyfikuje główne dane karty (z tabel: Owners, OwnerStamps, OwnerAddresses , OwnerCallNos)
        /// </summary>
        public bool ModRecordOwnerAndStamp()  
        {
            // Runs modOwner and then modOwnerStamp on one statement inside one transaction. Both
            // changes are committed together or rolled back together.
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);

                _SqlStmt.BeginTransaction();

                _SqlStmt.Query = "EXEC modOwner @idOwner, @name,@idOwnerParent"; 
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                _SqlStmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.LongNameLen,( Name.Length > 0 ? Name.Trim() : "null"));
                _SqlStmt.AddParameter("@idOwnerParent", SqlDbType.Int, IdOwnerParent);

                _SqlStmt.PrepareQuery();
                _SqlStmt.ExecuteNonQuery();

                // The same statement object is reused for the second procedure. The owner id is
                // bound again under the separate name @idOwner1, so it does not share the name
                // @idOwner already added for modOwner.
                _SqlStmt.Query = "EXEC modOwnerStamp @idOwner1, @nameL1,@nameL2,@nip,@regon,@idCountry,@idState,@city,@postCode,@post,@streetAddr,@phone,@fax,@email,@url,@registerInfo,@idArea"+",@idExternalSys"+",@idMPK"; 
                _SqlStmt.AddParameter("@idOwner1", SqlDbType.Int, IdOwner);
                // NameL1 is always trimmed and sent, even when it is empty, so it never becomes a
                // database NULL the way the optional fields below do.
                _SqlStmt.AddParameter("@nameL1", SqlDbType.NChar, 60,NameL1.Trim());
                // Optional text fields follow one rule: an empty value goes as SqlString.Null, and
                // any other value is trimmed. For example, " Main St " becomes "Main St", while ""
                // becomes NULL.
                _SqlStmt.AddParameter("@nameL2", SqlDbType.NChar, 60, NameL2.Length>0 ? NameL2.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@nip", SqlDbType.NChar, SqlStmt.ShortNameLen, Nip.Length>0 ? Nip.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@regon", SqlDbType.NChar, SqlStmt.ShortNameLen, Regon.Length>0 ? Regon.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@idCountry", SqlDbType.Int, IdCountry);
                _SqlStmt.AddParameter("@idState", SqlDbType.Int, IdState);
                _SqlStmt.AddParameter("@city", SqlDbType.NChar, SqlStmt.CommonNameLen,  City.Length>0 ? City.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@postCode", SqlDbType.NChar, SqlStmt.ShortStringLen,  PostCode.Length>0 ? PostCode.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@post", SqlDbType.NChar, SqlStmt.CommonNameLen,  Post.Length>0 ? Post.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@streetAddr", SqlDbType.NChar, SqlStmt.LongNameLen,  Street.Length>0 ? Street.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@phone", SqlDbType.NChar, SqlStmt.CommonNameLen,  Phone.Length>0 ? Phone.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@fax", SqlDbType.NChar, SqlStmt.CommonNameLen,  Fax.Length>0 ? Fax.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@email", SqlDbType.NChar, 60,  Email.Length>0 ? Email.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@url", SqlDbType.NChar, 60, Url.Length>0 ? Url.Trim() :SqlString.Null);
                // The declared size of the XML parameter is the text length, with a floor of 1. An
                // empty RegInfo gives size 1, and a 250-character document gives 250. RegInfo
                // itself is passed untrimmed.
                int _RegInfoLen = RegInfo.Length > 0 ? RegInfo.Length : 1;
                _SqlStmt.AddParameter("@registerInfo", SqlDbType.Xml, _RegInfoLen,  RegInfo);
                _SqlStmt.AddParameter("@idArea", SqlDbType.Int, IdArea);
                _SqlStmt.AddParameter("@idExternalSys", SqlDbType.NChar, 20, IdExternalSys.Length > 0 ? IdExternalSys.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@idMPK", SqlDbType.Int, IdMPK);
                

                _SqlStmt.PrepareQuery();
                _SqlStmt.ExecuteNonQuery();

                // Committing here makes both procedure calls permanent at once.
                _SqlStmt.Close();
                _SqlStmt.Commit();
            }
            catch (SqlException error)
            {
                // On failure the rollback also undoes the modOwner call that may already have run
                // earlier in this transaction.
                if (_SqlStmt != null)
                    _SqlStmt.Close();
                try
                {
                    if (_SqlStmt != null)
                        _SqlStmt.Rollback();
                }
                catch (Exception rollerror)
                {
                    Logs.Log(Logs.LogLevel.Error, rollerror);
                    TorlafenMessageBox.Show(rollerror.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+ error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }


        public bool ModRecordStamp()
        {
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.BeginTransaction();

                _SqlStmt.Query = "EXEC modOwnerStamp @idOwner, @nameL1,@nameL2,@nip,@regon,@idCountry,@idState,@city,@postCode,@post,@streetAddr,@phone,@fax,@email,@url,@registerInfo,@idArea"+",@idExternalSys"+",@idMPK"; 
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);
                _SqlStmt.AddParameter("@nameL1", SqlDbType.NChar, 60,NameL1.Trim());
                _SqlStmt.AddParameter("@nameL2", SqlDbType.NChar, 60, NameL2.Length>0 ? NameL2.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@nip", SqlDbType.NChar, SqlStmt.ShortNameLen, Nip.Length>0 ? Nip.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@regon", SqlDbType.NChar, SqlStmt.ShortNameLen, Regon.Length>0 ? Regon.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@idCountry", SqlDbType.Int, IdCountry);
                _SqlStmt.AddParameter("@idState", SqlDbType.Int, IdState);
                _SqlStmt.AddParameter("@city", SqlDbType.NChar, SqlStmt.CommonNameLen,  City.Length>0 ? City.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@postCode", SqlDbType.NChar, SqlStmt.ShortStringLen,  PostCode.Length>0 ? PostCode.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@post", SqlDbType.NChar, SqlStmt.CommonNameLen,  Post.Length>0 ? Post.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@streetAddr", SqlDbType.NChar,SqlStmt.LongNameLen,  Street.Length>0 ? Street.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@phone", SqlDbType.NChar, SqlStmt.CommonNameLen,  Phone.Length>0 ? Phone.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@fax", SqlDbType.NChar, SqlStmt.CommonNameLen,  Fax.Length>0 ? Fax.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@email", SqlDbType.NChar, 60,  Email.Length>0 ? Email.Trim() :SqlString.Null);
                _SqlStmt.AddParameter("@url", SqlDbType.NChar, 60, Url.Length>0 ? Url.Trim() :SqlString.Null);
                int _RegInfoLen = RegInfo.Length > 0 ? RegInfo.Length : 1;
                _SqlStmt.AddParameter("@registerInfo", SqlDbType.Xml, _RegInfoLen,  RegInfo);
                _SqlStmt.AddParameter("@idArea", SqlDbType.Int, IdArea);
                _SqlStmt.AddParameter("@idExternalSys", SqlDbType.NChar, 20, IdExternalSys.Length > 0 ? IdExternalSys.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@idMPK", SqlDbType.Int, IdMPK);


                // Unlike the two methods above, this one calls PrepareQueryAndBeginTransaction
                // after it has already called BeginTransaction when the statement was created.
                _SqlStmt.PrepareQueryAndBeginTransaction();
                _SqlStmt.ExecuteNonQuery();

                _SqlStmt.Close();
                _SqlStmt.Commit();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();
                try
                {
                    if (_SqlStmt != null)
                        _SqlStmt.Rollback();
                }
                catch (Exception rollerror)
                {
                    Logs.Log(Logs.LogLevel.Error, rollerror);
                    TorlafenMessageBox.Show(rollerror.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+ error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }       
        
        
        
        /// <summary>
        /// Creates a new owner through addOwner and returns its id, which is also stored in
        /// IdOwner. If a SqlException occurs, it returns SqlStmt.NullInt, so callers compare the
        /// result against that value.
        /// </summary>
        public int AddRecord()
        {
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);           

                // EXEC maps the arguments by position, so this list must stay in the order the
                // procedure declares. Here @idOwner OUTPUT sits between @registerInfo and @idArea.
                // Extra spaces inside the text have no effect.
                _SqlStmt.Query = "EXEC addOwner @name,@ownerType,@idOwnerParent,@nameL1,@nameL2,@nip,@regon,@idCountry,       @idState,@city,@postCode,@post,@streetAddr,@phone,@fax,@email,@url,@registerInfo,@idOwner OUTPUT,@idArea"+",@idExternalSys"+",@idMPK"; 
                _SqlStmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.LongNameLen,Name.Length > 0 ? Name.Trim() : "null");
                // The owner type is always sent as the constant 1. The caller has no way to set
                // it.
                _SqlStmt.AddParameter("@ownerType", SqlDbType.SmallInt, 1);
                _SqlStmt.AddParameter("@idOwnerParent", SqlDbType.Int, IdOwnerParent);
                _SqlStmt.AddParameter("@nameL1", SqlDbType.NChar, 60, NameL1.Trim());
                _SqlStmt.AddParameter("@nameL2", SqlDbType.NChar, 60, NameL2.Length > 0 ? NameL2.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@nip", SqlDbType.NChar, SqlStmt.ShortNameLen, Nip.Length > 0 ? Nip.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@regon", SqlDbType.NChar, SqlStmt.ShortNameLen, Regon.Length > 0 ? Regon.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@idCountry", SqlDbType.Int, IdCountry);
                _SqlStmt.AddParameter("@idState", SqlDbType.Int, IdState);
                _SqlStmt.AddParameter("@city", SqlDbType.NChar, SqlStmt.CommonNameLen, City.Length > 0 ? City.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@postCode", SqlDbType.NChar, SqlStmt.ShortStringLen, PostCode.Length > 0 ? PostCode.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@post", SqlDbType.NChar, SqlStmt.CommonNameLen, Post.Length > 0 ? Post.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@streetAddr", SqlDbType.NChar, SqlStmt.LongNameLen, Street.Length > 0 ? Street.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@phone", SqlDbType.NChar, SqlStmt.CommonNameLen, Phone.Length > 0 ? Phone.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@fax", SqlDbType.NChar, SqlStmt.CommonNameLen, Fax.Length > 0 ? Fax.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@email", SqlDbType.NChar, 60, Email.Length > 0 ? Email.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@url", SqlDbType.NChar, 60, Url.Length > 0 ? Url.Trim() : SqlString.Null);
                int _RegInfoLen = RegInfo.Length > 0 ? RegInfo.Length : 1;
                _SqlStmt.AddParameter("@registerInfo", SqlDbType.Xml, _RegInfoLen, RegInfo);
                // This parameter carries no input value; it only receives the key that addOwner
                // assigns.
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, ParameterDirection.Output);
                _SqlStmt.AddParameter("@idArea", SqlDbType.Int, IdArea);
                _SqlStmt.AddParameter("@idExternalSys", SqlDbType.NChar, 20, IdExternalSys.Length > 0 ? IdExternalSys.Trim() : SqlString.Null);
                _SqlStmt.AddParameter("@idMPK", SqlDbType.Int, IdMPK);
                

                // This is the only transaction start in this method, because no BeginTransaction
                // call comes earlier here.
                _SqlStmt.PrepareQueryAndBeginTransaction();
                _SqlStmt.ExecuteNonQuery();
                // The output value is read after execution and before Close, and the cast to int
                // assumes the procedure returned a value.
                IdOwner = (int)_SqlStmt.GetValue("@idOwner");

                _SqlStmt.Close();
                _SqlStmt.Commit();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();
                try
                {
                    if (_SqlStmt != null)
                        _SqlStmt.Rollback();
                }
                catch (Exception rollerror)
                {
                    Logs.Log(Logs.LogLevel.Error, rollerror);
                    TorlafenMessageBox.Show(rollerror.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    // Both failure paths return the same sentinel, so a caller cannot tell a
                    // failed rollback from a failed insert.
                    return SqlStmt.NullInt;
                }
                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return SqlStmt.NullInt;
            }

            // IdOwner now holds the key set just above, and it is converted back to a plain int
            // for the caller.
            return (int)IdOwner;
        }        
    }
    
    /// <summary>
    /// Removes, archives or restores a single owner, and checks what still refers to it. Each
    /// method works on the IdOwner set in the constructor, with its own statement and without an
    /// explicit transaction.
    /// </summary>
    public class BaseJODelete : BaseJO
    {
        /// <summary>
        /// The plain int is wrapped as SqlInt32 because that is the type the inherited IdOwner
        /// field uses.
        /// </summary>
        public BaseJODelete(int idOwner)
        {
            IdOwner = (SqlInt32)idOwner;
        }

        /// <summary>
        /// Calls delOwner for the owner. It returns false after a SqlException has been logged and
        /// shown, and true otherwise.
        /// </summary>
        public bool Delete()
        {
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "EXEC delOwner @idOwner";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.ExecuteNonQuery();

                // Close is the only clean-up step here: no BeginTransaction was called, so there
                // is nothing to commit.
                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }
        
        
        /// <summary>
        /// Calls archiveOwner for the owner. It returns false and shows a save error if a
        /// SqlException occurs.
        /// </summary>
        public bool Archive()
        {
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "EXEC archiveOwner @idOwner";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.ExecuteNonQuery();

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }
                
        
        /// <summary>
        /// Calls restoreOwner for the owner, with the same result and error handling as Archive.
        /// </summary>
        public bool Restore()
        {
            SqlStmt _SqlStmt = null;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "EXEC restoreOwner @idOwner";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.ExecuteNonQuery();

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }
                
        
        /// <summary>
        /// Tells whether any measure object, archived or not, points to the owner. A null result
        /// means the read failed and the error was shown, false means none were found, and true
        /// means at least one exists.
        /// </summary>
        public bool? HasMObjects()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "SELECT COUNT(*) FROM MeasureObjects WHERE idOwner = @idOwner";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                // If no row can be read, the result is false. Otherwise the count decides: 0 gives
                // false, and 3 gives true.
                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Returning null keeps a read failure apart from a real "none found" answer.
                return null;
            }

            return _Has;
        }

        
        /// <summary>
        /// Tells whether any worker row, archived or not, points to the owner, using the same
        /// three-way result as HasMObjects.
        /// </summary>
        public bool? HasWorkers()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "SELECT COUNT(*) FROM Workers WHERE idOwner = @idOwner";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }

            return _Has;
        }
                
        
        /// <summary>
        /// Counts rows from the subOwners table function for this owner, using the same three-way
        /// result.
        /// </summary>
        public bool? HasSubOwners()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                // Rows whose lvl is 0 are left out of the count. Only rows with another level make
                // the result true.
                _SqlStmt.Query = "SELECT COUNT(*) FROM dbo.subOwners(@idOwner) WHERE lvl <> 0 ";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }

            return _Has;
        }
        
        /// <summary>
        /// Tells whether any FMOwnerEvents row refers to the owner, using the same three-way
        /// result.
        /// </summary>
        public bool? HasFMEvents()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "SELECT COUNT(*) FROM FMOwnerEvents WHERE idOwner = @idOwner ";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }

            return _Has;

		}

        /// <summary>
        /// Like HasMObjects, but it counts only measure objects that are not archived.
        /// </summary>
        public bool? HasActivMObjects()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                // A row counts as active when archived is NULL or 0, so a NULL flag is treated the
                // same as an explicit 0.
                _SqlStmt.Query = "SELECT COUNT(*) FROM MeasureObjects WHERE idOwner = @idOwner AND (archived IS NULL OR archived = 0)";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }

            return _Has;
        }
        
        /// <summary>
        /// Like HasWorkers, but it counts only workers whose archived flag is NULL or 0.
        /// </summary>
        public bool? HasActivWorkers()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                _SqlStmt.Query = "SELECT COUNT(*) FROM Workers WHERE idOwner = @idOwner AND (archived IS NULL OR archived = 0)";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }

            return _Has;
        }
        
        /// <summary>
        /// Like HasSubOwners, but it counts a sub-owner only if its own Owners row is not archived.
        /// </summary>
        public bool? HasActivSubOwners()
        {
            SqlStmt _SqlStmt = null;

            bool _Has = false;

            try
            {
                _SqlStmt = new SqlStmt(AGS.SqlConn);
                // The join to Owners supplies the archived flag for each row from subOwners. Rows
                // at lvl 0 are still excluded, as in HasSubOwners.
                _SqlStmt.Query = "SELECT COUNT(*) FROM dbo.subOwners(@idOwner) a JOIN Owners b ON a.idOwner = b.idOwner "
                    + " WHERE a.lvl <> 0 "
                    + " AND (b.archived IS NULL OR b.archived = 0)";
                _SqlStmt.AddParameter("@idOwner", SqlDbType.Int, IdOwner);

                _SqlStmt.PrepareQuery();
                _SqlStmt.Execute();

                _Has = (_SqlStmt.Read() && _SqlStmt.GetInt32(0) > 0) ? true : false;

                _SqlStmt.Close();
            }
            catch (SqlException error)
            {
                if (_SqlStmt != null)
                    _SqlStmt.Close();

                Logs.Log(Logs.LogLevel.Error, error);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+error.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }

            // The result is true only when the read succeeded and at least one active sub-owner
            // was counted.
            return _Has;
        }
    }
}
