/*
 * Writes imported order records into SQL Server as contractors, circular areas, contractor–area
 * links and delivery documents, and can rewrite an existing delivery document from a corrected
 * record. Each instance builds its SqlCommand objects once; before every execution a method binds
 * them to the caller's connection and transaction, so all writes of one call commit or roll back
 * together. SaveAllRecord runs SaveRecord for each record with status Ok in one transaction.
 * ModRecord either edits the document's own contractor and area in place or finds or creates ones
 * that match the new address. Text values are trimmed and truncated to parameter sizes, so lookups
 * compare the same forms that inserts stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml;

namespace Torlafen.RoutePlanning.Privibex
{
   /// <summary>
   /// Zapis do bazy danych systemu Sprzedaż pomyślnie zaimportowanych rekordów Privibex
   /// </summary>
   public class PrivibexSaveDb
   {
      /// <summary>
      /// Separator used in the area info text and in the document destination text.
      /// </summary>
      private const string sep = "; ";
      /// <summary>
      /// Serves two roles: the size of the short text parameters (post code, street number, flat
      /// number) and the value passed as the area tolerance parameter.
      /// </summary>
      private const int tolerance = 10;


      /// <summary>
      /// Commands prepared once in the constructor and reused by every call on this instance;
      /// values set in the builders persist, and each caller sets Connection and Transaction before
      /// executing.
      /// </summary>
      private SqlCommand mFindContrCmd;
      private SqlCommand mFindContrAreaCmd;
      private SqlCommand mAddContrCmd;
      private SqlCommand mModContrCmd;
      private SqlCommand mAddAreaContrRelCmd;
      private SqlCommand mAddAreaCmd;
      private SqlCommand mModAreaCmd;
      private SqlCommand mAddDelDocCmd;
      private SqlCommand mModDelDocCmd;
      private SqlCommand mCntContrDelDocCmd;
      /// <summary>
      /// Written as the "sorce" element of every annotation XML, so that element is always present.
      /// </summary>
      private string mSorce = "IxdeTo";

      /// <summary>
      /// Builds the commands without a connection; they can only run after a method binds them to
      /// an open connection and its transaction.
      /// </summary>
      public PrivibexSaveDb()
      {
         mFindContrCmd = FindContrCmd();
         mFindContrAreaCmd = FindContrAreaCmd();
         mAddContrCmd = AddContrCmd();
         mAddAreaContrRelCmd = AddAreaContrRelCmd();
         mAddAreaCmd = AddAreaCmd();
         mAddDelDocCmd = AddDelDocCmd();
         mModAreaCmd = ModAreaCmd();
         mModDelDocCmd = ModDelDocCmd();
         mModContrCmd = ModContrCmd();
         mCntContrDelDocCmd = CntContrDelDocCmd();
      }

      #region Przygotowanie Poleceń SQL

      private SqlCommand FindContrCmd()
      {
         // ISNULL on both sides makes an empty string match a NULL column for street, street
         // number and flat number; city and post code are compared directly, so a NULL stored
         // there never matches.
         string cmd = @" SELECT idContractor 
                           FROM [dbo].[Contractors] 
                          WHERE city = @city
                            AND postCode = @postCode
                            AND (ISNULL(streetAddr,'') = ISNULL(@streetAddr,''))
                            AND (ISNULL(streetNumber,'') = ISNULL( @streetNumber,'')) 
                            AND (ISNULL(localNumber,'') =  ISNULL(@localNumber,'')); ";

         return new SqlCommand
         {
            CommandType = CommandType.Text,
            CommandText = cmd,
            Parameters = {
                        { "@city", SqlDbType.NChar, 40},
                        { "@postCode",SqlDbType.NChar, tolerance},
                        { "@streetAddr",SqlDbType.NChar, 100},
                        { "@streetNumber",SqlDbType.NChar, tolerance},
                        { "@localNumber", SqlDbType.NChar, tolerance} }
         };
      }

      private SqlCommand FindContrAreaCmd()
      {
         // TOP 1 without ORDER BY returns one arbitrary area when a contractor has several links
         // of the type.
         string cmd = @" SELECT TOP 1 idArea from RelContractors where idContractor = @idContractor and idContrAreaType = @areaType ";

         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.Text,
            CommandText = cmd,
            Parameters = {
                        { "@idContractor", SqlDbType.Int }
                        }
         };

         ret.Parameters.Add("@areaType", SqlDbType.Int).Value = 1; // adresowy
         return ret;
      }

      private SqlCommand AddContrCmd()
      {
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "addContractor"
         };
         // Added first, so AddContr reads the new id as Parameters[0] after the procedure runs.
         ret.Parameters.Add("idContractor", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
         ret.Parameters.Add("idClientForeignDB", SqlDbType.BigInt);
         ret.Parameters.Add("nameP1", SqlDbType.NChar, 60);  // firma
         ret.Parameters.Add("nameP2", SqlDbType.NChar, 256);  // pełny adres
         // nip, regon, idCountry and idState are set to NULL once here and never changed by
         // AddContr, so every added contractor gets NULL for them.
         ret.Parameters.Add("nip", SqlDbType.NChar, 20).Value = SqlString.Null;
         ret.Parameters.Add("regon", SqlDbType.NChar, 20).Value = SqlString.Null;
         ret.Parameters.Add("city", SqlDbType.NChar, 40);
         ret.Parameters.Add("postCode", SqlDbType.NChar, tolerance);
         ret.Parameters.Add("streetAddr", SqlDbType.NChar, 100);
         ret.Parameters.Add("streetNumber", SqlDbType.NChar, tolerance);
         ret.Parameters.Add("localNumber", SqlDbType.NChar, tolerance);
         ret.Parameters.Add("phone", SqlDbType.NChar, 30);
         ret.Parameters.Add("idCountry", SqlDbType.Int).Value = SqlInt32.Null;
         ret.Parameters.Add("idState", SqlDbType.Int).Value = SqlInt32.Null;
         ret.Parameters.Add("info", SqlDbType.Text);

         return ret;
      }

      private SqlCommand ModContrCmd()
      {
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "[dbo].[modContractor]",
            Parameters = {  { "idContractor", SqlDbType.Int },
                            { "idClientForeignDB", SqlDbType.BigInt },
                            { "nameP1", SqlDbType.NChar, 60 },  // firma
                            { "nameP2", SqlDbType.NChar, 256 } }
         };

         ret.Parameters.Add("nip", SqlDbType.NChar, 20).Value = SqlString.Null;
         ret.Parameters.Add("regon", SqlDbType.NChar, 20).Value = SqlString.Null;
         ret.Parameters.Add("city", SqlDbType.NChar, 40);
         ret.Parameters.Add("postCode", SqlDbType.NChar, tolerance);
         ret.Parameters.Add("streetAddr", SqlDbType.NChar, 100);
         ret.Parameters.Add("streetNumber", SqlDbType.NChar, tolerance);
         ret.Parameters.Add("localNumber", SqlDbType.NChar, tolerance);
         ret.Parameters.Add("phone", SqlDbType.NChar, 30);
         ret.Parameters.Add("idCountry", SqlDbType.Int).Value = SqlInt32.Null;
         ret.Parameters.Add("idState", SqlDbType.Int).Value = SqlInt32.Null;
         ret.Parameters.Add("info", SqlDbType.Text);

         return ret;
      }

      private SqlCommand AddAreaContrRelCmd()
      {
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "addAreaContractorRel",
            Parameters = {
                        { "idContractor", SqlDbType.Int },
                        { "idArea", SqlDbType.Int }
                        }
         };

         // The link type stays fixed at 1, the same value FindContrArea searches for, so links
         // added here are the ones later lookups find.
         ret.Parameters.Add("idContrAreaType", SqlDbType.Int).Value = 1; // adresowy
         return ret;
      }

      private SqlCommand AddAreaCmd()
      {
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "addCircleArea"
         };

         // Must stay the first parameter because AddArea reads the new area id as Parameters[0].
         ret.Parameters.Add("idArea", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
         ret.Parameters.Add("tolerance", SqlDbType.Float).Value = tolerance;
         ret.Parameters.Add("name", SqlDbType.NChar, 50);
         ret.Parameters.Add("info", SqlDbType.NChar, 256);
         ret.Parameters.Add("centerLon", SqlDbType.Float);
         ret.Parameters.Add("centerLat", SqlDbType.Float);
         ret.Parameters.Add("radiusLon", SqlDbType.Float);
         ret.Parameters.Add("radiusLat", SqlDbType.Float);
         ret.Parameters.Add("idAreaTag", SqlDbType.Int).Value = SqlInt32.Null;

         return ret;
      }

      private SqlCommand ModAreaCmd()
      {
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "[dbo].[modCircleArea]",
            Parameters = {  { "idArea", SqlDbType.Int }}
         };

         ret.Parameters.Add("tolerance", SqlDbType.Float).Value = tolerance;
         ret.Parameters.Add("name", SqlDbType.NChar, 50);
         ret.Parameters.Add("info", SqlDbType.NChar, 256);
         ret.Parameters.Add("centerLon", SqlDbType.Float);
         ret.Parameters.Add("centerLat", SqlDbType.Float);
         ret.Parameters.Add("radiusLon", SqlDbType.Float);
         ret.Parameters.Add("radiusLat", SqlDbType.Float);

         return ret;
      }

      private SqlCommand AddDelDocCmd()
      {
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "[dbo].[addDeliveryDocument]"
         };
         // The procedure's return value carries the new document id; AddDelDoc does not read it.
         ret.Parameters.Add("idDeliveryDocument", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
         ret.Parameters.Add("idDocumentForeignDB", SqlDbType.Int);
         ret.Parameters.Add("idContractor", SqlDbType.Int);
         ret.Parameters.Add("date", SqlDbType.DateTime);
         // idGlobalType, value and wzl are fixed here; AddDelDoc never changes them.
         ret.Parameters.Add("idGlobalType", SqlDbType.Int).Value = 1;
         ret.Parameters.Add("number", SqlDbType.NChar, 60); 
         ret.Parameters.Add("value", SqlDbType.Decimal).Value = SqlDecimal.Null;
         ret.Parameters.Add("boxesCnt", SqlDbType.Int);
         ret.Parameters.Add("destination", SqlDbType.Text);
         ret.Parameters.Add("idArea", SqlDbType.Int);
         ret.Parameters.Add("annotation", SqlDbType.Text);
         ret.Parameters.Add("wzl", SqlDbType.NChar, 60).Value = SqlChars.Null;

         return ret;
      }

      private SqlCommand ModDelDocCmd()
      {
         // Every parameter is reassigned in ModDelDoc, so no value from an earlier call carries
         // over.
         SqlCommand ret = new SqlCommand
         {
            CommandType = CommandType.StoredProcedure,
            CommandText = "[dbo].[modDeliveryDocumentFull]",
            Parameters = {
                        { "idDeliveryDocument", SqlDbType.Int },
                        { "idDocumentForeignDB", SqlDbType.Int },
                        { "idContractor", SqlDbType.Int },
                        { "date", SqlDbType.DateTime },
                        { "idGlobalType", SqlDbType.Int },
                        { "number", SqlDbType.NChar, 60 },
                        { "value", SqlDbType.Decimal },
                        { "boxesCnt", SqlDbType.Int },
                        { "idOrderType", SqlDbType.Int },
                        { "sendDate", SqlDbType.DateTime },
                        { "idSendState", SqlDbType.Int },
                        { "idRoutePlannerPoint", SqlDbType.Int },
                        { "destination", SqlDbType.Text },
                        { "idArea", SqlDbType.Int },
                        { "annotation", SqlDbType.Text }
            }
         };

         return ret;
      }


      private SqlCommand CntContrDelDocCmd()
      {
         // Excludes the document being edited, so 0 means no other document refers to the
         // contractor.
         string cmd = @" SELECT COUNT(*) 
                           FROM DeliveryDocuments 
                          WHERE idContractor = @idContractor
                            AND idDeliveryDocument <> @idDeliveryDocument;";
         return new SqlCommand
         {
            CommandType = CommandType.Text,
            CommandText = cmd,
            Parameters = {
                        { "@idContractor", SqlDbType.Int},
                        { "@idDeliveryDocument",SqlDbType.Int }
                        }
         };
      }



      #endregion

      #region Zapis wszystkich poprawnie zaimportowanych rekordów

      /// <summary>
      /// Zapis wszytskich rekordów oznaczonych jako Done
      /// </summary>
      /// <param name="records"></param>
      public bool SaveAllRecord(List<BaseImportRecord> records, out int cnt, out string numer)
      {
         // cnt stays -1 only for a null or empty list; otherwise it counts saved records.
         numer = "";
         cnt = -1;
         if (records == null || records.Count <= 0)
         {
            return false;
         }

         // Declared outside try so the finally block can roll back and release the connection.
         SqlTransaction transaction = null;
         SqlConnection conn = null;
         cnt = 0;
         try
         {
            // The same connection and transaction are passed to every SaveRecord call, so one
            // failing record undoes the records saved before it.
            conn = Torlafen.Kernel.AGS.SqlConn;
            transaction = conn.BeginTransaction();

            foreach (BaseImportRecord rec in records)
            {
               // Records in other states are skipped and not counted.
               if (rec.State == ImportRecordStatus.Ok)
               {
                  // Set before saving, so if SaveRecord throws, numer names the failing record and
                  // cnt equals the number of Ok records saved before it; for example a failure on
                  // the third Ok record logs row 2.
                  numer = rec.NumberZIO;
                  SaveRecord(conn, transaction, rec);
                  cnt++;
               }
            }
            transaction.Commit();
            // Clearing the reference marks the commit as done, so the finally block does not roll
            // back.
            transaction = null;
            return true;
         }
         catch(Exception ex)
         {
            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            // Logs the position and number of the failing record; the method then returns false
            // while cnt and numer keep those values for the caller.
            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Błąd w wierszu: " + cnt.ToString() + ", numer zlecenia: " + numer);
            return false;
         }
         finally
         {
            // A transaction still set here means the commit was not reached, so every write made
            // so far is undone, unless the server has already ended it.
            if (transaction != null && transaction.Connection != null)
            {
               transaction.Rollback();
            }

            // Runs on success and on failure, handing the connection back to the shared manager.
            Torlafen.Kernel.AGS.SqlConnMgr.Unlock(conn);
         }
      }


      #endregion


      /// <summary>
      /// Needs an open connection and its transaction from the caller; rec.Address must have an
      /// Area with at least two points whenever an area has to be added.
      /// </summary>
      public void SaveRecord(SqlConnection conn, SqlTransaction trans, BaseImportRecord rec)
      {
         int idContr = 0;
         int idContrArea = 0;

         // Matches only on the address, so two records with the same address share one contractor
         // even if their names differ.
         idContr = FindContr(conn, trans, rec.Address);
         string placeZSEE = GetDbStr(rec.PlaceZSEE, 50);

         // A result of 0 means no match, since FindContr returns 0 when the query has no row.
         if (idContr <= 0)
         {
            idContr = AddContr(conn, trans, rec);
            idContrArea = AddArea(conn, trans, rec.Address, placeZSEE);
            AddContrRel(conn, trans, idContr, idContrArea);
         }
         else
         {
            // An existing contractor's area is reused unchanged; unlike ModRecord, its coordinates
            // and name are not updated here.
            idContrArea = FindContrArea(conn, trans, idContr);
            if (idContrArea <= 0)
            {
               idContrArea = AddArea(conn, trans, rec.Address, placeZSEE);
               AddContrRel(conn, trans, idContr, idContrArea);
            }
         }

         // The document is always added, linked to the contractor and to the area found or created
         // above.
         AddDelDoc(conn, trans, idContrArea, rec, idContr);
      }


      /// <summary>
      /// Returns true after commit and false after any exception, which is logged and rolled back;
      /// doc must carry non-null contractor and document ids.
      /// </summary>
      public bool ModRecord(BaseImportRecord rec, BaseDelivDoc doc)
      {


         SqlTransaction transaction = null;
         SqlConnection conn = null;
         try
         {
            conn = Torlafen.Kernel.AGS.SqlConn;
            transaction = conn.BeginTransaction();

            //jeżeli wykorzystywany kontakt DoD jest jedynym wykorzystującym kontakt to zmień dane kontaktu
            int cntContrDelDoc = CntContrDelDoc(conn, transaction, doc.Contractor.IdContractor.Value, doc.IdDeliveryDocument.Value);
            // 0 means only this document uses the contractor, so its data can be rewritten in
            // place without affecting other documents.
            if (cntContrDelDoc == 0)
            {
               // Rewrites the existing contractor row with the record's address and phone, keeping
               // its id.
               ModContr(conn, transaction, rec, doc);
               //moze nalezy zmenic Area ??? oczywiscie tylko jezeli powiazana z Kontaktem

               string placeZSEE = GetDbStr(rec.PlaceZSEE, 50);

               if (rec.Address.Area != null)
               {
                  // The area is rewritten when the address is flagged as changed or the place name
                  // differs from the area name, e.g. "Depot A" versus a stored "Depot"; a null
                  // area name is compared as "".
                  if (rec.Address.Chenged ||  !string.Equals(placeZSEE, rec.Address.Area.Name ?? ""))
                  {
                     // Uses the area stored on the document, not one looked up through the
                     // contractor.
                     ModArea(conn, transaction, doc.IdArea.Value, rec.Address, placeZSEE);
                  }
               }

               // The document keeps its original contractor and area ids in this branch.
               ModDelDoc(conn, transaction, doc.Contractor.IdContractor.Value, doc.IdArea.Value, rec, doc);
            }
            else
            {
               // The contractor is shared with other documents, so it is left untouched and the
               // document is moved to a contractor matching the new address.
               int idContr = 0;
               int idContrArea = 0;

               idContr = FindContr(conn, transaction, rec.Address);
               string placeZSEE = GetDbStr(rec.PlaceZSEE, 50);

               if (idContr <= 0)
               {
                  //jezeli kontakt nie instnieje dodaj
                  idContr = AddContr(conn, transaction, rec);
                  idContrArea = AddArea(conn, transaction, rec.Address, placeZSEE);
                  AddContrRel(conn, transaction, idContr, idContrArea);
               }
               else
               {
                  //jezeli kontakt instnieje sprawdz czy istnieje przypisane Area
                  idContrArea = FindContrArea(conn, transaction, idContr);

                  // Unlike SaveRecord, an existing area is rewritten with the new coordinates and
                  // name.
                  if (idContrArea > 0)
                  {
                     //jeżeli istenije przypisane Area zmień parametry
                     ModArea(conn, transaction, idContrArea, rec.Address, placeZSEE);
                  }
                  else
                  {
                     //jeżeli nie istenije przypisane Area dodaj i powiąż z kontaktem
                     idContrArea = AddArea(conn, transaction, rec.Address, placeZSEE);
                     AddContrRel(conn, transaction, idContr, idContrArea);
                  }
               }
               // Points the document at the contractor and area chosen in this branch.
               ModDelDoc(conn, transaction, idContr, idContrArea, rec, doc);
            }
            transaction.Commit();
            transaction = null;
            return true;
         }
         catch(Exception ex)
         {
            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            return false;
         }
         finally
         {
            // Same cleanup as SaveAllRecord: a non-null transaction means commit was not reached.
            if (transaction != null && transaction.Connection != null)
            {
               transaction.Rollback();
            }

            Torlafen.Kernel.AGS.SqlConnMgr.Unlock(conn);
         }

      }


      #region Wyszukwanie Odczyt


      /// <summary>
      /// Returns the id of the first contractor whose address matches after trimming and truncation
      /// to column sizes, or 0 when none matches.
      /// </summary>
      private int FindContr(SqlConnection conn, SqlTransaction trans, BaseAddress addr)
      {
         int result = 0;

         SqlCommand cmd = mFindContrCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         // GetDbStr turns null into an empty string, which matches NULL street fields through
         // ISNULL but never a NULL city or post code.
         cmd.Parameters["@city"].Value = GetDbStr(addr.City, 40);
         cmd.Parameters["@postCode"].Value = GetDbStr(addr.PostCode, tolerance);
         cmd.Parameters["@streetAddr"].Value = GetDbStr(addr.Street, 100);
         cmd.Parameters["@streetNumber"].Value = GetDbStr(addr.StreetNumber, tolerance);
         cmd.Parameters["@localNumber"].Value = GetDbStr(addr.FlatNumber, tolerance);

         using (SqlDataReader dr = cmd.ExecuteReader())
         {
            // Only the first row is read; with duplicates the returned contractor depends on the
            // row order the server chooses.
            if (dr.Read() && !dr.IsDBNull(0))
            {
               result = dr.GetInt32(0);
            }
         }

         return result;
      }

      /// <summary>
      /// Returns the area linked to the contractor with link type 1, or 0 if there is none.
      /// </summary>
      private int FindContrArea(SqlConnection conn, SqlTransaction trans, int idContr)
      {
         int result = 0;

         SqlCommand cmd = mFindContrAreaCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         cmd.Parameters["@idContractor"].Value = idContr;

         using (SqlDataReader dr = cmd.ExecuteReader())
         {
            if (dr.Read() && !dr.IsDBNull(0))
            {
               result = dr.GetInt32(0);
            }
         }

         return result;
      }


      #endregion

      #region Dodawanie Zmiana

      /// <summary>
      /// Inserts a circular area and returns its new id from the procedure's return value.
      /// </summary>
      private int AddArea(SqlConnection conn, SqlTransaction trans, BaseAddress addr, string name)
      {
         SqlCommand cmd = mAddAreaCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;
         // Each non-empty part is followed by "; ", e.g. "Kraków; 30-001; Długa; 5; "; Trim then
         // removes the trailing space, giving "Kraków; 30-001; Długa; 5;".
         string strInfo = GetSeparateStr(sep, addr.City, addr.PostCode, addr.Street, addr.StreetNumber, addr.FlatNumber);

         cmd.Parameters["name"].Value = name;
         // Point 0 supplies the center and point 1 the radius coordinates, so the area needs at
         // least two points.
         cmd.Parameters["centerLon"].Value = addr.Area.Points[0].Longitude;
         cmd.Parameters["centerLat"].Value = addr.Area.Points[0].Latitude;
         cmd.Parameters["radiusLon"].Value = addr.Area.Points[1].Longitude;
         cmd.Parameters["radiusLat"].Value = addr.Area.Points[1].Latitude;
         cmd.Parameters["info"].Value = Trim(strInfo, 256);

         cmd.ExecuteNonQuery();
         // Index 0 is the ReturnValue parameter added first in AddAreaCmd.
         return (int)cmd.Parameters[0].Value;
      }

      /// <summary>
      /// Overwrites name, info and coordinates of the given area with the address's current values;
      /// tolerance keeps the value set in ModAreaCmd.
      /// </summary>
      private void ModArea(SqlConnection conn, SqlTransaction trans, int idArea,  BaseAddress addr, string name)
      {
         SqlCommand cmd = mModAreaCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;
         string strInfo = GetSeparateStr(sep, addr.City, addr.PostCode, addr.Street, addr.StreetNumber, addr.FlatNumber);


         cmd.Parameters["idArea"].Value = idArea;
         cmd.Parameters["name"].Value = name;
         cmd.Parameters["centerLon"].Value = addr.Area.Points[0].Longitude;
         cmd.Parameters["centerLat"].Value = addr.Area.Points[0].Latitude;
         cmd.Parameters["radiusLon"].Value = addr.Area.Points[1].Longitude;
         cmd.Parameters["radiusLat"].Value = addr.Area.Points[1].Latitude;
         cmd.Parameters["info"].Value = Trim(strInfo, 256);

         cmd.ExecuteNonQuery();
      }





      /// <summary>
      /// Inserts a contractor built from the record and returns the new id read from the return
      /// value parameter.
      /// </summary>
      private int AddContr(SqlConnection conn, SqlTransaction trans, BaseImportRecord rec)
      {
         SqlCommand cmd = mAddContrCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         // Digits of the phone become the foreign client id, or 0 when there are none or they
         // exceed the int range.
         cmd.Parameters["idClientForeignDB"].Value = GetClientForeginDB(rec.Phone);
         cmd.Parameters["nameP1"].Value = GetDbStr(rec.PlaceZSEE, 60);
         cmd.Parameters["nameP2"].Value = GetNameP2(rec.Address);

         BaseAddress baddr = rec.Address;
         cmd.Parameters["city"].Value = GetDbStr(baddr.City, 40);
         cmd.Parameters["postCode"].Value = GetDbStr(baddr.PostCode, tolerance);
         cmd.Parameters["streetAddr"].Value = GetDbStr(baddr.Street, 100);
         cmd.Parameters["streetNumber"].Value = GetDbStr(baddr.StreetNumber, tolerance);
         cmd.Parameters["localNumber"].Value = GetDbStr(baddr.FlatNumber, tolerance);
         cmd.Parameters["phone"].Value = GetDbStr(rec.Phone, 30);


         // District is written inside a small XML fragment; without a district the info column
         // gets NULL.
         if (!string.IsNullOrEmpty(baddr.District))
         {
            cmd.Parameters["info"].Value = string.Format("<info>\n<district>{0}</district>\n</info>", baddr.District);
         }
         else
         {
            cmd.Parameters["info"].Value = SqlString.Null;
         }

         cmd.ExecuteNonQuery();
         return (int)cmd.Parameters[0].Value;
      }


      /// <summary>
      /// Updates the document's current contractor from the record; doc.Contractor.IdContractor
      /// must be set.
      /// </summary>
      private void ModContr(SqlConnection conn, SqlTransaction trans, BaseImportRecord rec, BaseDelivDoc doc)
      {
         SqlCommand cmd = mModContrCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         cmd.Parameters["idContractor"].Value = doc.Contractor.IdContractor;
         cmd.Parameters["idClientForeignDB"].Value = GetClientForeginDB(rec.Phone);
         cmd.Parameters["nameP1"].Value = GetDbStr(rec.PlaceZSEE, 60);
         cmd.Parameters["nameP2"].Value = GetNameP2(rec.Address);

         BaseAddress baddr = rec.Address;
         cmd.Parameters["city"].Value = GetDbStr(baddr.City, 40);
         cmd.Parameters["postCode"].Value = GetDbStr(baddr.PostCode, tolerance);
         cmd.Parameters["streetAddr"].Value = GetDbStr(baddr.Street, 100);
         cmd.Parameters["streetNumber"].Value = GetDbStr(baddr.StreetNumber, tolerance);
         cmd.Parameters["localNumber"].Value = GetDbStr(baddr.FlatNumber, tolerance);
         cmd.Parameters["phone"].Value = GetDbStr(rec.Phone, 30);

         if (!string.IsNullOrEmpty(baddr.District))
         {
            cmd.Parameters["info"].Value = string.Format("<info>\n<district>{0}</district>\n</info>", baddr.District);
         }
         else
         {
            cmd.Parameters["info"].Value = SqlString.Null;
         }


         // Country, state, nip, regon and nameP2 come from the stored contractor rather than the
         // record, with empty strings or non-positive ids sent as NULL.
         cmd.Parameters["idCountry"].Value = doc.Contractor.IdCountry.IsNull || doc.Contractor.IdCountry.Value <= 0 ? SqlInt32.Null : (SqlInt32)doc.Contractor.IdCountry.Value;
         cmd.Parameters["idState"].Value = doc.Contractor.IdState.IsNull || doc.Contractor.IdState.Value <= 0 ? SqlInt32.Null : (SqlInt32)doc.Contractor.IdState.Value;
         // This replaces the nameP2 value built from the address a few lines above.
         cmd.Parameters["nameP2"].Value = string.IsNullOrEmpty( doc.Contractor.NameP2 )? SqlString.Null : (SqlString)doc.Contractor.NameP2;
         cmd.Parameters["nip"].Value = string.IsNullOrEmpty(doc.Contractor.Nip) ? SqlString.Null : (SqlString)doc.Contractor.Nip;
         cmd.Parameters["regon"].Value = string.IsNullOrEmpty(doc.Contractor.Regon) ? SqlString.Null : (SqlString)doc.Contractor.Regon;

         cmd.ExecuteNonQuery();

      }




      /// <summary>
      /// Links a contractor to an area with the fixed link type 1.
      /// </summary>
      private void AddContrRel(SqlConnection conn, SqlTransaction trans, int idContr, int idContrArea)
      {
         SqlCommand cmd = mAddAreaContrRelCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         cmd.Parameters["idContractor"].Value = idContr;
         cmd.Parameters["idArea"].Value = idContrArea;

         cmd.ExecuteNonQuery();
      }


      // Dodanie dokumentu
      private void AddDelDoc(SqlConnection conn, SqlTransaction trans, int idArea, BaseImportRecord rec, int idContr)
      {
         // The caller supplies the contractor and area ids, so both must already exist in the
         // transaction.
         SqlCommand cmd = mAddDelDocCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         cmd.Parameters["idDocumentForeignDB"].Value = GetDocumentForeginDB(rec.NumberZIO);
         cmd.Parameters["idContractor"].Value = idContr;

         // CreatDate equal to the failure marker means the date could not be read, and NULL is
         // sent instead.
         if (rec.CreatDate != BaseImportRecord.DateFailValue)
         {
            cmd.Parameters["date"].Value = rec.CreatDate;
         }
         else
         {
            cmd.Parameters["date"].Value = SqlInt32.Null;
         }

         cmd.Parameters["number"].Value = GetDbStr(rec.NumberZIO, 60);
         cmd.Parameters["boxesCnt"].Value = rec.Count;

         BaseAddress baddr = rec.Address;
         // All five parts are joined even when empty, e.g. a null flat number gives "30-001;
         // Kraków; Długa; 5; "; the post code comes first here, unlike the area info.
         cmd.Parameters["destination"].Value = baddr.PostCode + sep + baddr.City + sep + baddr.Street + sep +
             baddr.StreetNumber + sep + baddr.FlatNumber;
         cmd.Parameters["idArea"].Value = idArea;
         cmd.Parameters["annotation"].Value = GetAnnotationXML(rec);

         cmd.ExecuteNonQuery();
      }


      /// <summary>
      /// Rewrites every column of the document: fields from the import come from rec, the rest are
      /// carried over from doc unchanged.
      /// </summary>
      private void ModDelDoc(SqlConnection conn, SqlTransaction trans, int idContr, int idArea, BaseImportRecord rec, BaseDelivDoc doc)
      {
         SqlCommand cmd = mModDelDocCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         cmd.Parameters["idContractor"].Value = idContr;
         cmd.Parameters["idDeliveryDocument"].Value = doc.IdDeliveryDocument;

         cmd.Parameters["idDocumentForeignDB"].Value = GetDocumentForeginDB(rec.NumberZIO);

         if (rec.CreatDate != BaseImportRecord.DateFailValue)
         {
            cmd.Parameters["date"].Value = rec.CreatDate;
         }
         else
         {
            cmd.Parameters["date"].Value = SqlInt32.Null;
         }

         cmd.Parameters["number"].Value = GetDbStr(rec.NumberZIO, 60);
         cmd.Parameters["boxesCnt"].Value = rec.Count;

         BaseAddress baddr = rec.Address;
         cmd.Parameters["destination"].Value = baddr.PostCode + sep + baddr.City + sep + baddr.Street + sep + baddr.StreetNumber + sep + baddr.FlatNumber;

         cmd.Parameters["idArea"].Value = idArea;
         cmd.Parameters["annotation"].Value = GetAnnotationXML(rec);


         cmd.Parameters["idGlobalType"].Value = doc.IdGlobalType;
         cmd.Parameters["value"].Value = doc.Value.IsNull ? SqlDecimal.Null : (SqlDecimal)doc.Value.Value;
         // Non-positive ids are treated as absent and sent as NULL.
         cmd.Parameters["idOrderType"].Value = doc.IdOrderType.IsNull || doc.IdOrderType.Value <= 0 ? SqlInt32.Null : (SqlInt32)doc.IdOrderType.Value;
         cmd.Parameters["sendDate"].Value = doc.SendDate.IsNull ? SqlDateTime.Null : (SqlDateTime)doc.SendDate.Value;
         cmd.Parameters["idSendState"].Value = doc.IdSendState.IsNull || doc.IdSendState.Value <= 0 ? SqlInt32.Null : (SqlInt32)doc.IdSendState.Value;
         cmd.Parameters["idRoutePlannerPoint"].Value = doc.IdRoutePlannerPoint.IsNull || doc.IdRoutePlannerPoint.Value <= 0 ? SqlInt32.Null : (SqlInt32)doc.IdRoutePlannerPoint.Value;

         cmd.ExecuteNonQuery();
      }


      #endregion

      #region Pomocnicze

      /// <summary>
      /// Counts the contractor's documents other than idDelDoc; ModRecord uses 0 to decide whether
      /// the contractor can be edited in place.
      /// </summary>
      private int CntContrDelDoc(SqlConnection conn, SqlTransaction trans, int idContr, int idDelDoc)
      {
         int result = 0;

         SqlCommand cmd = mCntContrDelDocCmd;
         cmd.Connection = conn;
         cmd.Transaction = trans;

         cmd.Parameters["@idContractor"].Value = idContr;
         cmd.Parameters["@idDeliveryDocument"].Value = idDelDoc;

         using (SqlDataReader dr = cmd.ExecuteReader())
         {
            if (dr.Read() && !dr.IsDBNull(0))
            {
               result = dr.GetInt32(0);
            }
         }

         return result;
      }


      /// <summary>
      /// Z lancucha wydobywam liczbe i traktuje ja jako ClientForeginDB
      /// </summary>
      /// <param name="phone"></param>
      /// <returns></returns>
      private int GetClientForeginDB(string phone)
      {
         if (string.IsNullOrEmpty(phone))
         {
            return 0;
         }

         // Removes every non-digit, e.g. "123 456 789" becomes 123456789, while "+48 123 456 789"
         // gives 48123456789, which is above int.MaxValue, so TryParse fails and 0 is returned.
         string buf = System.Text.RegularExpressions.Regex.Replace(phone, @"[^\d]", "");
         int result;

         if (int.TryParse(buf, out result))
         {
            return result;
         }
         else
         {
            return 0;
         }
      }

      /// <summary>
      /// Zwraca liczbę przed slash'em pobraną z ciągu znaków
      /// Jeżeli błąd analizy lub brak wartości zwraca=0
      /// </summary>
      /// <param name="numberZIO"></param>
      /// <returns></returns>
      private int GetDocumentForeginDB(string numberZIO)
      {
         if (string.IsNullOrEmpty(numberZIO))
         {
            return 0;
         }

         // Only the text before the first slash counts: "1234/AB" gives 1234, "/12" gives 0
         // because the slash is at index 0, and text with no slash gives 0.
         int sptind = numberZIO.IndexOf('/');
         int result;

         if (sptind > 0 && int.TryParse(numberZIO.Substring(0, sptind).Trim(), out result))
         {
            return result;
         }
         else
         {
            return 0;
         }
      }

      private string GetAnnotationXML(BaseImportRecord rec)
      {
         // The result looks like <annotation><typeList><type
         // count="2">name</type></typeList><sorce>…</sorce></annotation>; InnerXml has no XML
         // declaration, and text nodes are escaped when written.
         XmlDocument doc = new XmlDocument();

           XmlElement anno = doc.CreateElement(string.Empty, "annotation", string.Empty);
         doc.AppendChild(anno);
         // The typeList element is left out when the record has no ingredients.
         if (rec.Ingredients != null && rec.Ingredients.Count > 0)
         {
            XmlElement typeList = doc.CreateElement(string.Empty, "typeList", string.Empty);
            anno.AppendChild(typeList);

            foreach (OrderIngredient ind in rec.Ingredients)
            {
               XmlElement type = doc.CreateElement(string.Empty, "type", string.Empty);
               type.SetAttribute("count", ind.Count.ToString());

               XmlText txt;
               // Ingredient types missing from the category map are written as "Nieznany".
               if (ImportCategory.CategoryName.ContainsKey(ind.TypeNameZIO))
               {
                  txt = doc.CreateTextNode(ImportCategory.CategoryName[ind.TypeNameZIO]);
               }
               else
               {
                  txt = doc.CreateTextNode("Nieznany");
               }

               type.AppendChild(txt);

               typeList.AppendChild(type);
            }
         }

         // Each of these elements is omitted when its value is null or empty.
         AddTextNode(doc, anno, "addressAnnotation", rec.AddrAnnotation);
         AddTextNode(doc, anno, "creatDate", rec.CreatDateStr);
         AddTextNode(doc, anno, "receptDate", rec.ReceiptDateStr);
         AddTextNode(doc, anno, "receptDateInfo", rec.ReceiptDateInfo);
         AddTextNode(doc, anno, "role", rec.OperatorRole);
         AddTextNode(doc, anno, "orderAnnotation", rec.OrderAnnotation);
         AddTextNode(doc,anno, "placeZSEE",rec.PlaceZSEE);
         AddTextNode(doc, anno, "sorce", mSorce);


         return doc.InnerXml;
      }

      /// <summary>
      /// tworzy node tekstowy podlączony pod parent wewnąrz którego tworzy elelem element tekstu
      /// </summary>
      /// <param name="doc"></param>
      /// <param name="parent"></param>
      /// <param name="name"></param>
      /// <param name="text"></param>
      private void AddTextNode(XmlDocument doc, XmlElement parent, string name, string text)
      {
         // Null or empty text adds nothing, so absent fields leave no empty elements.
         if (!string.IsNullOrEmpty(text))
         {
            XmlElement xNode = doc.CreateElement(string.Empty, name, string.Empty);

            XmlText vText = doc.CreateTextNode(text);
            xNode.AppendChild(vText);

            parent.AppendChild(xNode);
         }
      }
      /// <summary>
      /// Builds "City, Street Number/Flat", e.g. "Kraków, Długa 5/3"; the comma, space and slash
      /// appear only before non-empty parts, so a missing street gives "Kraków 5/3".
      /// </summary>
      private string GetNameP2(BaseAddress addr)
      {
         if (addr == null)
         {
            return "";
         }

         string city = addr.City;
         string street = addr.Street ?? "";
         string coma = street.Length > 0 ? ", " : "";
         string street_ = addr.StreetNumber ?? "";
         string space = street_.Length > 0 ? " " : "";
         string lok_ = addr.FlatNumber ?? "";
         string slash = lok_.Length > 0 ? "/" : ""; ;

         return string.Format("{0}{1}{2}{3}{4}{5}{6}", city, coma, street, space, street_, slash, lok_);
      }


      /// <summary>
      /// Same as Trim but returns an empty string for null or all-whitespace input, so the ISNULL
      /// comparisons in the lookup treat absent values as ''.
      /// </summary>
      private string GetDbStr(string str, int max)
      {
         string val = Trim(str, max);

         if (!string.IsNullOrEmpty(val))
         {
            return val;
         }
         else
         {
            return string.Empty;
         }
      }


      // Łączy niepuste parametry separatorem
      // np. GetSeparateStr(sep, val1, val2)
      private string GetSeparateStr(string separator, params string[] values)
      {
         // Each non-empty value is followed by the separator, including the last, so the result
         // ends with it unless every value is empty.
         string result = string.Empty;

         foreach (string val in values)
         {
            if (!string.IsNullOrEmpty(val))
            {
               result = result + val + separator;
            }
         }

         return result;
      }


      #endregion

      #region Obsługa pól tekstowych

      /// <summary>
      /// Removes leading and trailing whitespace before cutting to maxCnt characters, e.g. "  ABCD
      /// " with maxCnt 3 gives "ABC"; null stays null.
      /// </summary>
      public string Trim(string val, int maxCnt)
      {
         if (val == null)
         {
            return null;
         }

         val = val.Trim();

         if (val.Length > maxCnt)
         {
            val = val.Substring(0, maxCnt);
         }

         return val;
      }


      #endregion


   }
}
