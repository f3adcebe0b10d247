/*
 * Reads and updates delivery documents and their links between contractors and areas, all through
 * SqlStmt statements on AGS.SqlConn. LoadDocuments builds one BaseDelivDoc per row of a
 * three-table query, filling the document fields, part of its Contractor and a combined area
 * label. ChangeDocState and ChangeDocAnnotation write through stored procedures and copy the new
 * values into the object only after the database call succeeds. ContrAreasFromDB and
 * UpdadeDestAreas both work on a document list: the first returns the area ids related to the
 * documents' contractors, and the second moves the documents to an area, checking a list of that
 * kind to decide whether new contractor-area relations are needed. Every method catches
 * SqlException, logs it, shows a message box and returns a failure value (false, 0 or null).
 */
namespace Torlafen.RoutePlanning {
  //Baza danych generalna - formatki
  using System;         // Exceptions
  using System.Collections.Generic;
  using System.Data.SqlTypes;
  using FentaTo.Log;    // Logs

  // Kernel specyfic
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.MapControl;
  using Torlafen.DBTools;

  // klasa dokumentu dostawy
  public class BaseDelivDoc {
    // klas przechowuje dane bazowe dokumentu dostawy

    public System.Data.SqlTypes.SqlInt32 IdDeliveryDocument = -1;
    public System.Data.SqlTypes.SqlDateTime Date;
    public int IdGlobalType;
    public string Number;
    public System.Data.SqlTypes.SqlDecimal Value;
    public System.Data.SqlTypes.SqlInt32 BoxesCnt = 0;
    public System.Data.SqlTypes.SqlDateTime SendDate;
    public System.Data.SqlTypes.SqlInt32 IdSendState = 0;
    public System.Data.SqlTypes.SqlInt32 IdRoutePlannerPoint;
    public System.Data.SqlTypes.SqlInt64 IdDocumentForeignDB;
    public string Destination;
    public System.Data.SqlTypes.SqlInt32 IdArea;
    /// <summary>
    /// Stays empty unless the document has an area; LoadDocuments then sets it to "name; info",
    /// e.g. "North; ring 2".
    /// </summary>
    public string DestinationArea = "";
    public string Annotation = "";
    public string Wzl = "";    // wzl
    /// <summary>
    /// Filled only by LoadDocuments, with the annotation text that follows a "PL:" marker.
    /// </summary>
    public string PaymentInfo = "";
    /// <summary>
    /// Starts as Null, so a document not read from the database carries a database NULL order type
    /// rather than 0.
    /// </summary>
    public System.Data.SqlTypes.SqlInt32 IdOrderType = System.Data.SqlTypes.SqlInt32.Null;

    /// <summary>
    /// Each document owns its own contractor object; LoadDocuments fills only the fields it
    /// selects, so Nip, Regon, IdCountry and IdState keep their defaults.
    /// </summary>
    public BaseContractor Contractor = new BaseContractor();

    /// <summary>
    /// Counts the contractor's RelContractors rows inside a transaction; returns 0 when no row is
    /// read, when the count is NULL and on any SQL error, so 0 alone does not tell an error apart
    /// from a contractor with no areas.
    /// </summary>
    public static int ContractorAreasCnt(int idContractor) {
      SqlStmt SE = null;
      int cnt = 0;
      try {
        // inicjalizacja zapytania 
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@" SELECT COUNT(*) FROM RelContractors WHERE idContractor = @IdContractor ");
        SE.AddParameter("@IdContractor", System.Data.SqlDbType.Int, idContractor);

        // query preparation
        SE.PrepareQueryAndBeginTransaction();

        // wykonujemy zapytanie 
        SE.Execute();


        // czy czytanie się powiodło
        if (SE.Read() && !SE.IsNull(0)) {
          cnt = SE.GetInt32(0);
        }

        // zamknij zapytanie 
        SE.Close();
        // The reader is closed before Commit; the commit then ends the transaction opened with the
        // query.
        SE.Commit();
      } catch (System.Data.SqlClient.SqlException e) {
        if (SE != null)
          SE.Close();
        // error obsluga
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        // A failed Rollback is logged and shown separately, and the method still returns 0.
        try {
          if (SE != null)
            SE.Rollback();
        } catch (Exception ex) {
          Logs.Log(Logs.LogLevel.Warning, ex);
          TorlafenMessageBox.Show(ex.Message,
                  LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                   MessageBoxIconA.WARNING);
          return 0;
        }
        return 0;
      }
      return cnt;
    }



    /// <summary>
    /// Selects documents whose idSendState equals ddi.State; with future false it keeps dates on or
    /// after dt, with future true dates on or before dt. No rows gives an empty list, and an SQL
    /// error gives null.
    /// </summary>
    public static List<BaseDelivDoc> LoadDocuments(DDSendStatesItem ddi, DateTime dt, bool future) {
      List<BaseDelivDoc> ret = new List<BaseDelivDoc>();

      // statement
      SqlStmt SE = null;
      try {
        // inicjalizacja zapytania 
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@"SELECT dd.IdDeliveryDocument, dd.IdContractor, dd.Date, dd.IdGlobalType, ");
        SE.Append(
@"       RTRIM(dd.Number), dd.Value, dd.BoxesCnt, dd.SendDate, dd.IdSendState, dd.IdRoutePlannerPoint, ");
        SE.Append(
@"       dd.IdDocumentForeignDB, dd.Destination, dd.IdArea, dd.Annotation, dd.idOrderType, ");
        // areaCCnt is a subquery counting every area relation of the contractor, later stored in
        // Contractor.AreasCnt.
        SE.Append(
@"       c.idclientForeignDB, RTRIM(c.nameP1), (select count(*) from RelContractors where idContractor = c.idContractor) as areaCCnt, ");
        SE.Append(
@"       c.info, RTRIM(c.city), RTRIM(c.postCode), RTRIM(c.streetAddr), RTRIM(c.phone), c.info, ");
        SE.Append(
@"       RTRIM(a.name), a.info, RTRIM(dd.wzl), ");
        SE.Append(
@"       RTRIM(c.nameP2), RTRIM(c.streetNumber), RTRIM(c.localNumber) ");
        SE.Append(
@"  FROM DeliveryDocuments dd ");
        SE.Append(
@"  JOIN Contractors c ON c.idContractor = dd.idContractor ");
        // LEFT OUTER JOIN keeps documents with no area; for them a.name and a.info come back NULL.
        SE.Append(
@"  LEFT OUTER JOIN Areas a ON a.idArea = dd.IdArea ");

        SE.Append(@" WHERE idSendState = @idSs");
        if (!future)
          SE.Append(@"   AND date >= @days ");
        else
          SE.Append(@"   AND date <= @days ");
        SE.AddParameter("@days", System.Data.SqlDbType.DateTime, dt);
        SE.AddParameter("@idSs", System.Data.SqlDbType.Int, (int)ddi.State);
        // query preparation
        SE.PrepareQuery();

        // wykonujemy zapytanie 
        SE.Execute();


        // czy czytanie się powiodło
        while (SE.Read()) {
          BaseDelivDoc bc = new BaseDelivDoc();
          bc.IdDeliveryDocument = SE.GetSqlInt32(0);
          bc.Contractor.IdContractor = SE.GetSqlInt32(1);
          bc.Date = SE.GetSqlDateTime(2);
          // A NULL global type becomes 0; Value below likewise falls back to 0 when NULL.
          bc.IdGlobalType = SE.GetSqlInt32(3).IsNull ? 0 : SE.GetSqlInt32(3).Value;
          bc.Number = SE.GetString(4, "");
          bc.Value = SE.IsNull(5) ? 0 : SE.GetDecimal(5);
          bc.BoxesCnt = SE.GetSqlInt32(6);
          bc.SendDate = SE.GetSqlDateTime(7);
          bc.IdSendState = SE.GetSqlInt32(8);
          bc.IdRoutePlannerPoint = SE.GetSqlInt32(9);
          bc.IdDocumentForeignDB = SE.GetSqlInt64(10);
          // Ordinals 26 to 29 (wzl, nameP2, streetNumber, localNumber) sit at the end of the
          // select list, so any column inserted earlier shifts these indices as well as the lower
          // ones.
          bc.Wzl = SE.GetString(26, "");
          bc.Destination = SE.GetString(11, "");
          bc.IdArea = SE.GetSqlInt32(12);
          bc.Annotation = SE.GetString(13, "");
          bc.IdOrderType = SE.GetSqlInt32(14);
          bc.Contractor.IdClientForeignDB = SE.GetSqlInt64(15);
          bc.Contractor.NameP1 = SE.GetString(16, "");
          bc.Contractor.NameP2 = SE.GetString(27, "");
          bc.Contractor.AreasCnt = SE.GetSqlInt32(17);
          // Ordinals 18 and 23 both select c.info, so the value read at 23 is the one Info keeps.
          bc.Contractor.Info = SE.GetString(18, "");
          bc.Contractor.City = SE.GetString(19, "");
          bc.Contractor.PostCode = SE.GetString(20, "");
          bc.Contractor.StreetAdr = SE.GetString(21, "");
          bc.Contractor.StreetNumber = SE.GetString(28, "");
          bc.Contractor.LocalNumber = SE.GetString(29, "");
          bc.Contractor.Phone = SE.GetString(22, "");
          bc.Contractor.Info = SE.GetString(23, "");
          // Tests dd.IdArea (ordinal 12), not the joined name, so the label is built only when the
          // document has an area.
          if (!SE.IsNull(12)) {
            bc.DestinationArea = String.Format("{0}; {1}", SE.GetString(24, ""), SE.GetString(25, ""));
          }

          // Splits at the first "PL:" only. Example: "Call first PL: cash" gives ind 11,
          // PaymentInfo " cash" with its leading space, and Annotation "Call first ". GetString's
          // "" default keeps Annotation non-null here.
          int ind = bc.Annotation.IndexOf("PL:");
          if (ind >= 0) {
            bc.PaymentInfo = bc.Annotation.Substring(ind + 3);
            bc.Annotation = bc.Annotation.Remove(ind);
          }

          ret.Add(bc);
        }
        // zamknij zapytanie 
        SE.Close();
      } catch (System.Data.SqlClient.SqlException e) {
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        ret = null;
      } finally {
        if (SE != null) {
          // zamknij zapytanie 
          SE.Close();
        }
      }
      return ret;
    }

    /// <summary>
    /// Sends the one document id as a list "(57)" to modDDocsLstSend with a NULL route planner
    /// point, and with changeAnn also stores the current Annotation, both in one transaction. If
    /// IdDeliveryDocument is Null, .Value throws SqlNullValueException, which the SqlException
    /// handler does not catch.
    /// </summary>
    public bool ChangeDocState(Torlafen.DataTypes.DeliveryDocSendStates state, SqlDateTime date, bool changeAnn) {
      bool ret = true;
      SqlStmt SE = null;
      try {
        string ids = string.Format("({0})", IdDeliveryDocument.Value);
        SE = new SqlStmt(AGS.SqlConn);
        SE.BeginTransaction();
        SE.CommandType = System.Data.CommandType.StoredProcedure;
        SE.Query = "modDDocsLstSend";
        SE.AddParameter("@idSendState", System.Data.SqlDbType.Int, (int)state);
        SE.AddParameter("@sendDate", System.Data.SqlDbType.DateTime, date);
        SE.AddParameter("@idRPP", System.Data.SqlDbType.Int, System.Data.SqlTypes.SqlInt32.Null);
        SE.AddParameter("@orderList", System.Data.SqlDbType.NChar, SqlStmt.XmlLongLen, ids);
        SE.PrepareQuery();
        SE.ExecuteNonQuery();

        if (changeAnn) {
          int len = this.Annotation.Length;

          SE.Reset();
          SE.CommandType = System.Data.CommandType.StoredProcedure;
          SE.Query = "modDDocAnnotation";
          SE.AddParameter("@idDeliverydocument", System.Data.SqlDbType.Int, IdDeliveryDocument);
          // The parameter length is the annotation's own length, e.g. 11 for "Call first ".
          SE.AddParameter("@annotation", System.Data.SqlDbType.NChar, len, Annotation);
          SE.PrepareQuery();
          SE.ExecuteNonQuery();
        }
        SE.Commit();
        SE.Close();
        // Clearing SE marks success, so the finally block neither rolls back nor closes a second
        // time.
        SE = null;

        // The object changes only after Commit, so on failure it still shows the old state and
        // date.
        SendDate = date;
        IdSendState = (int)state;



      } catch (System.Data.SqlClient.SqlException e) {
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        ret = false;
      } finally {
        // SE is still set here only when an exception left the work uncommitted, so it is rolled
        // back before closing.
        if (SE != null) {
          SE.Rollback();
          // zamknij zapytanie 
          SE.Close();
        }
      }
      return ret;
    }


    /// <summary>
    /// Runs modDDocAnnotation without a transaction; the Annotation field takes the new text only
    /// if the call succeeds. A null annot throws at annot.Length before any database work.
    /// </summary>
    public bool ChangeDocAnnotation(string annot) {
      bool ret = true;
      SqlStmt SE = null;
      try {
        int len = annot.Length;
        SE = new SqlStmt(AGS.SqlConn);
        SE.CommandType = System.Data.CommandType.StoredProcedure;
        SE.Query = "modDDocAnnotation";
        SE.AddParameter("@idDeliverydocument", System.Data.SqlDbType.Int, IdDeliveryDocument);
        SE.AddParameter("@annotation", System.Data.SqlDbType.NChar, len, annot);
        SE.PrepareQuery();
        SE.ExecuteNonQuery();

        Annotation = annot;
      } catch (System.Data.SqlClient.SqlException e) {
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        ret = false;
      } finally {
        if (SE != null) {
          // zamknij zapytanie 
          SE.Close();
        }
      }
      return ret;
    }

    /// <summary>
    /// Gathers distinct non-null contractor ids in list order into an IN list, e.g. contractors 3,
    /// 7, 3 give "(3,7) ", and returns the distinct area ids related to them, or null on an SQL
    /// error. The ids are written into the SQL text, not passed as parameters.
    /// </summary>
    public static List<int> ContrAreasFromDB(List<BaseDelivDoc> docLst) {
      System.Text.StringBuilder ids = new System.Text.StringBuilder("(");
      List<int> contrLst = new List<int>();
      foreach (BaseDelivDoc d in docLst) {
        if (!d.Contractor.IdContractor.IsNull && !contrLst.Contains(d.Contractor.IdContractor.Value)) {
          if (contrLst.Count > 0)
            ids.AppendFormat(",{0}", d.Contractor.IdContractor.Value);
          else
            ids.AppendFormat("{0}", d.Contractor.IdContractor.Value);

          contrLst.Add(d.Contractor.IdContractor.Value);
        }
      }
      // With no usable contractor the text is "() ", which leaves the IN clause with no values.
      ids.Append(") ");

      string contrIds = ids.ToString();
      List<int> ret = new List<int>();
      SqlStmt SE = null;
      try {
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();
        SE.Append(" SELECT DISTINCT idArea from RelContractors where idContractor in ");
        SE.Append(contrIds);
        SE.PrepareQuery();
        SE.Execute();
        while (SE.Read()) {
          int id = SE.GetSqlInt32(0).Value;
          ret.Add(id);
        }
        SE.Close();
      } catch (System.Data.SqlClient.SqlException e) {
        if (SE != null)
          SE.Close();
        // error obsluga
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        return null;
      } finally {
        if (SE != null) {
          // zamknij zapytanie 
          SE.Close();
        }
      }
      return ret;
    }

    /// <summary>
    /// Moves all listed documents to idArea through modDDocsLstArea and, when idArea is not already
    /// in areaContr, relates every distinct contractor of the list to it; both steps share one
    /// transaction.
    /// </summary>
    public static bool UpdadeDestAreas(List<BaseDelivDoc> docLst, List<int> areaContr, int idArea) {
      System.Text.StringBuilder ids = new System.Text.StringBuilder("(");
      List<int> contrLst = new List<int>();

      int cnt = docLst.Count;
      for (int i = 0; i < cnt; i++) {
        // The closing ") " is written only with the last id, e.g. "(57, 58) "; an empty docLst
        // leaves just "(".
        if (i == cnt - 1) {
          ids.Append(docLst[i].IdDeliveryDocument.Value);
          ids.Append(") ");
        } else {
          ids.Append(docLst[i].IdDeliveryDocument.Value);
          ids.Append(", ");
        }
        if (!docLst[i].Contractor.IdContractor.IsNull &&
                                                 !contrLst.Contains(docLst[i].Contractor.IdContractor.Value)) {
          contrLst.Add(docLst[i].Contractor.IdContractor.Value);
        }
      }

      string ids2 = ids.ToString();
      SqlStmt SE = null;
      try {
        SE = new SqlStmt(AGS.SqlConn);
        SE.BeginTransaction();
        SE.Query = " EXEC modDDocsLstArea @idArea, @OrderList ";
        SE.AddParameter("@idArea", System.Data.SqlDbType.Int, (System.Data.SqlTypes.SqlInt32)idArea);
        SE.AddParameter("@OrderList", System.Data.SqlDbType.NChar, ids2.Length, ids2);
        SE.PrepareQuery();
        SE.ExecuteNonQuery();
        SE.Close();
        SE.ClearParams();

        // The check covers the whole list: with areaContr [4, 9] and idArea 9 no relation is added
        // for any contractor, while idArea 12 adds one for each contractor collected above.
        if (!areaContr.Contains(idArea)) {
          SE.InitQuery();
          SE.Append(" EXEC addAreaContractorRel @idContractor, @idArea, @idContrAreaType ");
          // Added without a value and prepared once; the loop below sets the contractor id before
          // each execution.
          SE.AddParameter("@idContractor", System.Data.SqlDbType.Int);
          SE.AddParameter("@idArea", System.Data.SqlDbType.Int, (System.Data.SqlTypes.SqlInt32)idArea);
          SE.AddParameter("@idContrAreaType", System.Data.SqlDbType.Int, (System.Data.SqlTypes.SqlInt32)99);
          SE.PrepareQuery();
          foreach (int i in contrLst) {
            SE.SetValue("@idContractor", (System.Data.SqlTypes.SqlInt32)i);
            SE.ExecuteNonQuery();
          }
        }
        SE.Close();
        SE.Commit();
        SE = null;
      } catch (System.Data.SqlClient.SqlException e) {
        if (SE != null)
          SE.Close();
        // error obsluga
        Logs.Log(Logs.LogLevel.Warning, e);
        // When Rollback itself fails, the method returns false after logging, without showing the
        // message box.
        try {
          if (SE != null)
            SE.Rollback();
        } catch (Exception ex) {
          Logs.Log(Logs.LogLevel.Warning, ex);
          return false;
        }
        TorlafenMessageBox.Show(LC.Localizer["Messages.SqlError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        return false;
      } finally {
        if (SE != null) {
          // zamknij zapytanie 
          SE.Close();
        }
      }
      return true;
    }
  }
}
