using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Torlafen.DBTools;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.TrackAreas
{
  #region BaseTagsAreas

  /// <summary>
  /// Dane tagu obszaru.
  /// </summary>
  public class BaseTagsAreas
  {
    /// <summary>
    /// Indeks tagu.
    /// </summary>
    public SqlInt32 IdAreaTag;

    /// <summary>
    /// Tekst tagu.
    /// </summary>
    public string AreaTag;
  }

  #endregion

  #region BaseTagsAreasWriter


  /// <summary>
  /// DB editor for tags dict
  /// </summary>
  public class BaseTagsAreasWriter : BaseTagsAreas
  {

    /// <summary>
    /// Dodanie rekordu do tabeli.
    /// </summary>
    /// <returns>
    /// Liczba indeksu tagu lub -1 gdy blad.
    /// </returns>
    public int AddRecord()
    {
      SqlStmt sql = null;
      // Only SqlException is handled here, so any other exception goes to the caller.
      try
      {
        sql = new SqlStmt(AGS.SqlConn);
        // The procedure returns the new tag index through the OUTPUT parameter, which is read
        // after execution.
        sql.Query = "EXEC addAreaTags @name, @idAreaTag OUTPUT";

        // The parameter size is taken from the tag text length, so AreaTag must be set and not
        // null before the call.
        sql.AddParameter("@name", SqlDbType.NChar, AreaTag.Length, AreaTag);
        sql.AddParameter("@idAreaTag", SqlDbType.Int, ParameterDirection.Output);

        sql.PrepareQueryAndBeginTransaction();
        sql.ExecuteNonQuery();
                
        // A boxed int must be unboxed as int before it can be converted to SqlInt32.
        IdAreaTag = (SqlInt32)(int) sql.GetValue("@idAreaTag");
        sql.Close();
        sql.Commit();
      }
      catch(SqlException oSqlEx)
      {
        // zamknij
        if (sql != null)
          sql.Close();

        // pokaż co się stało,
        Logs.Log(Logs.LogLevel.Error, oSqlEx);
        // The server message is added after the localized save error text.
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + oSqlEx.Message,
          LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
          MessageBoxIconA.Error);

        // i wycofaj transakcję
        try
        {
          // A failed rollback is logged and shown on its own, and the method still returns the
          // failure value.
          if (sql != null)
            sql.Rollback();
        }
        catch(Exception oEx)
        {
          Logs.Log(Logs.LogLevel.Error, oEx);
          TorlafenMessageBox.Show(oEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
            MessageBoxIconA.Error);
        }

        // Callers check for failure by comparing the result with SqlStmt.NullInt.
        return SqlStmt.NullInt;
      }
      return (int)IdAreaTag;
    }

    /// <summary>
    /// Modyfikacja rekordu w tabeli.
    /// Mozna zmieniac tylko tekst tagu.
    /// </summary>
    /// <returns>
    /// True gdy przeszla modyfikacja rekordu.
    /// </returns>
    public bool ModRecord()
    {
      SqlStmt sql = null;
      // As in AddRecord, only SqlException is caught here.
      try
      {
        sql = new SqlStmt(AGS.SqlConn);
        sql.Query = "EXEC modAreaTags @idAreaTag, @name";

        // Only the text can change, and the index picks the record to change.
        sql.AddParameter("@idAreaTag", SqlDbType.Int, IdAreaTag);
        sql.AddParameter("@name", SqlDbType.NChar, AreaTag.Length, AreaTag);

        sql.PrepareQueryAndBeginTransaction();
        sql.ExecuteNonQuery();
        sql.Close();
        sql.Commit();
      }
      catch(SqlException oSqlEx)
      {
        // zamknij 
        if (sql != null)
          sql.Close();

        // pokaż co się stało,
        Logs.Log(Logs.LogLevel.Error, oSqlEx);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + oSqlEx.Message,
          LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
          MessageBoxIconA.Error);

        // i wycofaj transakcję
        try
        {
          if (sql != null)
            sql.Rollback();
        }
        catch(Exception oEx)
        {
          Logs.Log(Logs.LogLevel.Error, oEx);
          TorlafenMessageBox.Show(oEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
            MessageBoxIconA.Error);
        }

        return false;
      }
      return true;
    }

    /// <summary>
    /// Usuwanie rekordu z tabeli.
    /// </summary>
    /// <returns>
    /// True gdy przeszlo usuniecie rekordu.
    /// </returns>
    public bool DelRecord()
    {
      SqlStmt sql = null;
      try
      {
        sql = new SqlStmt(AGS.SqlConn);
        sql.Query = "EXEC delAreaTags @idAreaTag";

        sql.AddParameter("@idAreaTag", SqlDbType.Int, IdAreaTag);

        sql.PrepareQueryAndBeginTransaction();
        sql.ExecuteNonQuery();
        sql.Close();
        sql.Commit();
      }
      catch(SqlException oSqlEx)
      {
        // zamknij 
        if (sql != null)
          sql.Close();

        // pokaż co się stało,
        Logs.Log(Logs.LogLevel.Error, oSqlEx);
        // The delete error shows a fixed localized message without the server text, unlike add and
        // modify.
        TorlafenMessageBox.Show(LC.Localizer["Messages.DelTagError"],
          LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
          MessageBoxIconA.Error);

        // i wycofaj transakcję
        try
        {
          if (sql != null)
            sql.Rollback();
        }
        catch(Exception oEx)
        {
          Logs.Log(Logs.LogLevel.Error, oEx);
          TorlafenMessageBox.Show(oEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
            MessageBoxIconA.Error);
        }

        return false;
      }
      return true;
    }

  }
  #endregion

  /// <summary>
  /// TrackArea tags dict helper for the Dict Editor.
  /// </summary>
  public class TagsAreasHelper : BaseForms.BaseDictHelper
  {
    /// <summary>
    /// Maxmal length of dict value.
    /// </summary>
    public override int MaxLength
    {
      get
      {
        // This is the upper limit on tag text length for the dictionary editor.
        return 50;
      }
    }

    /// <summary>
    /// Save new value to the base.
    /// </summary>
    /// <param name="value">The new value to save.</param>
    /// <returns>True if saved.</returns>
    public override bool SaveValue(string value)
    {
      // Each call uses a new writer, and success means AddRecord did not return SqlStmt.NullInt.
      return (new BaseTagsAreasWriter() { AreaTag = value }.AddRecord() != SqlStmt.NullInt);
    }

    /// <summary>
    /// Modify value in the base.
    /// </summary>
    /// <param name="id">Id of object.</param>
    /// <param name="value">The new value to save.</param>
    /// <returns>True if value modyfied.</returns>
    public override bool ModValue(int id, string value)
    {
      return new BaseTagsAreasWriter() { IdAreaTag = id, AreaTag = value }.ModRecord();
    }

    /// <summary>
    /// Delete value from the base.
    /// </summary>
    /// <param name="id">Id of object.</param>
    /// <returns>True if deleted.</returns>
    public override bool DelValue(int id)
    {
      // A delete needs only the index, and the tag text stays unset.
      return new BaseTagsAreasWriter() { IdAreaTag = id }.DelRecord();
    }

    /// <summary>
    /// Fill list view with current data.
    /// </summary>
    /// <param name="list"> Dictionary list object.</param>
    public override void FillList(ListView list)
    {
      // If the tag cache is missing or of another type, the list is left as it is.
      AreaTagsCache cc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.AreaTagsDict) as AreaTagsCache;
      if (cc == null)
        return;

      // Row numbers start at 1 and are only for display. The tag index is kept in the item's Tag.
      int i = 1;
      foreach (AreaTagsObj oAType in cc.Items)
      {
        // Items are added to the end, and the list is not cleared first.
        ListViewItem oLvItem = list.Items.Add(new ListViewItem(i.ToString()));
        oLvItem.SubItems.Add(oAType.Name);
        oLvItem.Tag = oAType.Index;
        i++;
      }
    }
  }
}
