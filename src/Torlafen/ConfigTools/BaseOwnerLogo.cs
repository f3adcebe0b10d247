/*
 * Holds an owner's report header, made of three text lines, an alignment and a logo image, and
 * moves it to and from the database. The reader fills the shared fields from the OwnersLogo row of
 * one owner. The writer sends the same fields to the addOwnerLogo or modOwnerLogo stored procedure
 * inside a transaction. Both subclasses start from the same defaults: no owner, empty lines,
 * centred alignment and no image. After a read, IdOwner is nonzero only if a row was found.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using GFramework;
using FentaTo;
using Logs=FentaTo.Log.Logs;



namespace Torlafen.ConfigTools
{
  // ------------------------------
  // базовый класс для хранения контекста 
  // на чтение/запись логотипа владельца
  // ------------------------------
  public class BaseOwnerLogo  
  {
    /// <summary>
    /// In a reader this is 0 until ReadRecord finds a row. In a writer it identifies the owner to
    /// be stored.
    /// </summary>
    public int       IdOwner;
    public string    HdrLine1;
    public string    HdrLine2;
    public string    HdrLine3;
    public GFramework.ParagraphAlign HdrAlign;
    /// <summary>
    /// Raw logo bytes as stored in the database; null means there is no logo.
    /// </summary>
    public byte[]    Image;
  }

  public class BaseOLReader : BaseOwnerLogo
  {
    public BaseOLReader()
    { // параметры по умолчанию
      IdOwner   = 0;
      HdrLine1  = "";
      HdrLine2  = "";
      HdrLine3  = "";
      HdrAlign  = GFramework.ParagraphAlign.Center;
      Image     = null;
    }

    /// <summary>
    /// Returns nothing, so callers test IdOwner to see whether a row was read. When no row is found
    /// or an SQL error occurs, IdOwner stays 0 and the other fields keep their previous values.
    /// </summary>
    public void ReadRecord(int id)
    {
      IdOwner = 0;
      SqlStmt stmt = null;

      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        
        stmt.InitQuery();
        stmt.Append("SELECT hdrLine1, hdrLine2, hdrLine3, hdrAlign, logo ");
        stmt.Append("  FROM OwnersLogo l");
        stmt.Append(" WHERE l.idOwner = @ownerID ");
        // The parameter is declared without a value. SetValue fills it by position, and index 0 is
        // valid because it is the only parameter.
        stmt.AddParameter("@ownerID", SqlDbType.Int);

        stmt.PrepareQuery();
        stmt.SetValue(0, id);
        stmt.Execute();

        if (stmt.Read())
        {
          HdrLine1  = stmt.GetString(0, "").Trim();
          HdrLine2  = stmt.GetString(1, "").Trim();
          HdrLine3  = stmt.GetString(2, "").Trim();
          // A NULL alignment column becomes the raw enum value 1. Otherwise the stored integer is
          // cast to the enum unchecked.
          HdrAlign  = (GFramework.ParagraphAlign) (stmt.IsNull(3) ? 1 : stmt.GetInt32(3));
          Image      = stmt.GetBinary(4, null);
          // Set last, so IdOwner becomes nonzero only after every column has been read.
          IdOwner = id;
        }

        stmt.Close(); 
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.FatalError, ex);
        TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
      }
      finally
      { 
        if (stmt != null) stmt.Close();
      }
    }
  }

  //--------------------------
  // класс добавления и изменения

  public class BaseOLWriter : BaseOwnerLogo
  {
    public BaseOLWriter()
    { // параметры по умолчанию
      IdOwner = 0;
      HdrLine1 = "";
      HdrLine2 = "";
      HdrLine3 = "";
      HdrAlign = GFramework.ParagraphAlign.Center;
      Image = null;
    }


    // ------------------------
    public bool AddRecord()
    { // запись на СУБД
      SqlStmt stmt = null;
      
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        
        stmt.BeginTransaction();

        // The query text is assigned directly here, with no InitQuery/Append as the readers use.
        stmt.Query = "EXEC addOwnerLogo @idOwner, @hdrLine1, @hdrLine2, @hdrLine3, @hdrAlign, @logo";
        
        stmt.AddParameter("@idOwner",  SqlDbType.Int, IdOwner);
        // An empty string is sent as SQL NULL; any other string is trimmed first. A
        // whitespace-only line such as "  " has a nonzero Length, so it is sent as an empty
        // string, not NULL.
        stmt.AddParameter("@hdrLine1", SqlDbType.VarChar, 256, (HdrLine1.Length > 0) ? HdrLine1.Trim() : SqlString.Null);
        stmt.AddParameter("@hdrLine2", SqlDbType.VarChar, 256, (HdrLine2.Length > 0) ? HdrLine2.Trim() : SqlString.Null);
        stmt.AddParameter("@hdrLine3", SqlDbType.VarChar, 256, (HdrLine3.Length > 0) ? HdrLine3.Trim() : SqlString.Null);
        stmt.AddParameter("@hdrAlign", SqlDbType.Int, (int) HdrAlign);
        // The parameter size is the image length, for example 2048 for a 2048-byte logo. Without
        // an image the size is 1 and the value is SqlBinary.Null.
        int hlen = (Image != null) ? Image.Length : 1;
        stmt.AddParameter("@logo", SqlDbType.Image, hlen, (Image != null) ? (byte[])Image : SqlBinary.Null);

        stmt.PrepareQuery();
        stmt.ExecuteNonQuery(); 
        
        stmt.Close();
        stmt.Commit();
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        if (stmt != null)
          stmt.Close();
        // A failed rollback is logged and shown on its own. The original save error is still
        // reported afterwards, and false is returned.
        try { if (stmt != null) stmt.Rollback(); }
        catch (Exception ex2) 
        {
          Logs.Log(Logs.LogLevel.FatalError, ex2);
          TorlafenMessageBox.Show(ex2.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        }
        Logs.Log(Logs.LogLevel.FatalError, ex);
        TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Matches AddRecord step for step but calls modOwnerLogo, and it passes IdOwner as SqlInt32
    /// instead of int.
    /// </summary>
    public bool ModRecord()
    { // запись на СУБД
      SqlStmt stmt = null;
      
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        
        stmt.BeginTransaction();

        stmt.Query = "EXEC modOwnerLogo @idOwner, @hdrLine1, @hdrLine2, @hdrLine3, @hdrAlign, @logo";
        
        stmt.AddParameter("@idOwner",  SqlDbType.Int, (SqlInt32) IdOwner);
        stmt.AddParameter("@hdrLine1", SqlDbType.VarChar, 256, (HdrLine1.Length > 0) ? HdrLine1.Trim() : SqlString.Null);
        stmt.AddParameter("@hdrLine2", SqlDbType.VarChar, 256, (HdrLine2.Length > 0) ? HdrLine2.Trim() : SqlString.Null);
        stmt.AddParameter("@hdrLine3", SqlDbType.VarChar, 256, (HdrLine3.Length > 0) ? HdrLine3.Trim() : SqlString.Null);
        stmt.AddParameter("@hdrAlign", SqlDbType.Int, (int) HdrAlign);
        int hlen = (Image != null) ? Image.Length : 1;
        stmt.AddParameter("@logo", SqlDbType.Image, hlen, (Image != null) ? (byte[])Image : SqlBinary.Null);

        stmt.PrepareQuery();
        stmt.ExecuteNonQuery(); 
        
        stmt.Close();
        stmt.Commit();
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        if (stmt != null)
          stmt.Close();
        try { if (stmt != null) stmt.Rollback(); }
        catch (Exception ex2) 
        {
          Logs.Log(Logs.LogLevel.FatalError, ex2);
          TorlafenMessageBox.Show(ex2.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        }
        Logs.Log(Logs.LogLevel.FatalError, ex);
        TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }

      return true;
    }
  }
}   
