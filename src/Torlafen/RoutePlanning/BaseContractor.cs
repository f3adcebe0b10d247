namespace Torlafen.RoutePlanning {
  //Baza danych generalna - formatki
  using System;         // Exceptions
  using System.Collections.Generic;
  using FentaTo.Log;    // Logs

  // Kernel specyfic
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.MapControl;
  using Torlafen.DBTools;
  // A  Contractor to nam powinna dostarczyc baza.
  // Jest ona dokalniana na stacjach klienckich i z serwera aktualizowana (zwracamy besezklad niestety)
  /// <summary>
  /// Klasa przechowuje dane bazowe klienta z generalnej bazy
  /// </summary>


  public class BaseContractor {
    // id kontrahenta w 'klienckiej' bazie
    public System.Data.SqlTypes.SqlInt64 IdClientForeignDB;

    public System.Data.SqlTypes.SqlInt32 IdContractor = -1;
    public string NameP1 = "";
    public string NameP2 = "";
    public string Nip = "";
    public string Regon = "";
    public string City = "";
    public string PostCode = "";
    public string StreetAdr = "";
    public System.Data.SqlTypes.SqlInt32 IdCountry = -1;
    public System.Data.SqlTypes.SqlInt32 IdState = -1;
    public string Phone = "";
    public string Info = "";
    public string StreetNumber = "";
    public string LocalNumber = "";
    public System.Data.SqlTypes.SqlInt32 AreasCnt = 0;

    /// <summary>
    /// Parts are joined only when present, e.g. PostCode "00-001", City "Town", StreetAdr "Main"
    /// gives "00-001 Town, ul. Main". With PostCode empty, the result starts with a space, as in "
    /// Town, ul. Main".
    /// </summary>
    public string Address {
      get {
        string adr = "";
        if (!String.IsNullOrEmpty(PostCode))
          adr = PostCode;
        if (!String.IsNullOrEmpty(City))
          adr = adr + " " + City;
        if (!String.IsNullOrEmpty(StreetAdr))
          adr = adr + ", ul. " + StreetAdr;
        return adr;
      }
    }

    // obszary kontrahenta;
    // te powinny być w kartotece i obsługa/serwer będzie je zmieniał
    // my je tylko wczytujemy (jeżeli zajdzie potrzeba), 
    // dlatego też jest to po prostu lista ze zwykłymi strukturami zawierającymi
    // podstawowe dane obszaru (BaseArea)
    public List<BaseArea> AreasLst = new List<BaseArea>();
    // czy załadowane?
    public bool AreasLoaded {
      // A contractor with no areas in the database never counts as loaded, so callers that test
      // this will read again each time.
      get {
        return (AreasLst.Count > 0);
      }
    }

    public bool AddressChanged;
    public bool Changed;

    /// <summary>
    /// Wczytuje dane klienta i obszar do którego jest przypisany klient
    /// </summary>
    /// <param name="idContractor">Idetyfikator klienta</param>
    /// <returns>True, gdy ruterator wczytal dane klienta i obszar</returns>
    public bool Read(System.Data.SqlTypes.SqlInt32 idContractor) {
      SqlStmt SE = null;
      try {
        // inicjalizacja zapytania 
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@"select idContractor, idClientForeignDB, RTRIM(nameP1), RTRIM(nameP2), nip, regon, city,
                      postCode, streetAddr, idCountry, idState, phone, info, streetNumber, localNumber
                      from Contractors where idContractor = @id");
        SE.AddParameter("@id", System.Data.SqlDbType.Int, idContractor);

        // query preparation
        SE.PrepareQuery();

        // wykonujemy zapytanie 
        SE.Execute();


        // czy czytanie się powiodło
        if (SE.Read()) {
          // All string columns default to "" on NULL. The id columns default to -1 to match the
          // field initialisers.
          IdContractor = SE.GetInt32(0);
          IdClientForeignDB = SE.GetInt64(1);
          // The name columns are already trimmed by RTRIM in the query, so only a default is
          // applied here.
          NameP1 = SE.GetString(2, "");
          NameP2 = SE.GetString(3, "");
          Nip = SE.GetString(4, "").Trim();
          Regon = SE.GetString(5, "").Trim();
          City = SE.GetString(6, "").Trim();
          PostCode = SE.GetString(7, "").Trim();
          StreetAdr = SE.GetString(8, "").Trim();
          IdCountry = SE.GetInt32(9, -1);
          IdState = SE.GetInt32(10, -1);
          Phone = SE.GetString(11, "").Trim();
          Info = SE.GetString(12, "").Trim();
          StreetNumber = SE.GetString(13, "").Trim();
          LocalNumber = SE.GetString(14, "").Trim();

          // The area query runs only when the contractor row exists. For an unknown id the method
          // still returns true but leaves the fields and AreasLst unchanged.
          SE.Reset();
          SE.InitQuery();

          // Rows come ordered by idContrAreaType, so AreasLst keeps that order.
          SE.Append(
@"SELECT rc.idArea, a.name, a.info, a.idAreaType FROM RelContractors rc, Areas a
                      WHERE rc.idContractor = @id and rc.idArea = a.idArea ORDER BY idContrAreaType ");
          SE.AddParameter("@id", System.Data.SqlDbType.Int, idContractor);


          SE.PrepareQuery();
          SE.Execute();
          // Areas are appended to AreasLst, and any entries already there are kept.
          while (SE.Read()) {
            BaseArea ba = new BaseArea();
            ba.IdArea = SE.GetInt32(0);
            ba.Name = SE.GetString(1).Trim();
            ba.Info = SE.GetString(2).Trim();
            // This uses .Value, so a NULL idAreaType throws instead of falling back to a default.
            ba.AreaType = (Torlafen.DataTypes.AreaTypes)SE.GetSqlInt16(3).Value;
            AreasLst.Add(ba);
          }
        }
        // zamknij zapytanie 
        SE.Close();
        // zapytanie mogłoby nie zostać zwolnione przy wyjściu z funkcji.
        // poprzez ustawienie zmiennej lokalnej SE w NULL powodujemy jawne zniszczenie obiektu
        // SQLStmt.Close powoduje zwolnienie większości zasobów, ale nie wszystkich (np. SqlCommand)
        SE = null;
      } catch (System.Data.SqlClient.SqlException e) {
        // Only SqlException is caught here. Any other exception passes to the caller after finally
        // closes the statement.
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK,
                 MessageBoxIconA.WARNING);
        return false;
      } finally {
        // SE is set to null after the normal Close, so this branch only runs when an exception
        // left the statement open.
        if (SE != null) {
          // zamknij zapytanie 
          SE.Close();
        }
      }
      // True also covers the case where no contractor row matched.
      return true;
    }


    /// <summary>
    /// Wczytuje obszary klienta
    /// </summary>
    /// <returns>True, gdy funkcja powiodła się</returns>
    public bool ReadAreas() {
      SqlStmt SE = null;
      try {
        // inicjalizacja zapytania 
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@"SELECT rc.idArea, a.name, a.info, a.idAreaType FROM RelContractors rc, Areas a
                      WHERE rc.idContractor = @id and rc.idArea = a.idArea ORDER BY idContrAreaType ");
        // This uses the IdContractor already loaded. With the default -1, the query returns no
        // rows.
        SE.AddParameter("@id", System.Data.SqlDbType.Int, IdContractor);


        SE.PrepareQuery();
        SE.Execute();
        // Rows are added to whatever AreasLst already holds.
        while (SE.Read()) {
          BaseArea ba = new BaseArea();
          ba.IdArea = SE.GetInt32(0);
          ba.Name = SE.GetString(1).Trim();
          ba.Info = SE.GetString(2).Trim();
          ba.AreaType = (Torlafen.DataTypes.AreaTypes)SE.GetSqlInt16(3).Value;
          AreasLst.Add(ba);
        }

        // zamknij zapytanie 
        SE.Close();
        // zapytanie mogłoby nie zostać zwolnione przy wyjściu z funkcji.
        // poprzez ustawienie zmiennej lokalnej SE w NULL powodujemy jawne zniszczenie obiektu
        // SQLStmt.Close powoduje zwolnienie większości zasobów, ale nie wszystkich (np. SqlCommand)
        SE = null;
      } catch (System.Data.SqlClient.SqlException e) {
        Logs.Log(Logs.LogLevel.Warning, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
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


    /// <summary>
    /// Returns null on a database error and an empty list when the table has no rows. Each
    /// contractor carries at most one area, the first one found with idContrAreaType 1.
    /// </summary>
    public static List<BaseContractor> LoadList() {
      List<BaseContractor> ret = new List<BaseContractor>();

      // statement
      SqlStmt SE = null;
      try {
        // inicjalizacja zapytania 
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@"select c.idContractor, idClientForeignDB, RTRIM(nameP1), RTRIM(nameP2), nip, regon, city,
                postCode, streetAddr, idCountry, idState, phone, info, streetNumber, localNumber,
                (select TOP 1 rc.idArea from RelContractors rc where rc.idContractor = c.idContractor and rc.idContrAreaType = @areaType) as idArea
                from Contractors c ");

        SE.AddParameter("@areaType", System.Data.SqlDbType.Int, 1);

        // query preparation
        SE.PrepareQuery();

        // wykonujemy zapytanie 
        SE.Execute();


        // czy czytanie się powiodło
        while (SE.Read()) {
          BaseContractor bc = new BaseContractor();
          bc.IdContractor = SE.GetInt32(0);
          bc.IdClientForeignDB = SE.GetInt64(1);
          bc.NameP1 = SE.GetString(2, "");
          bc.NameP2 = SE.GetString(3, "");
          bc.Nip = SE.GetString(4, "").Trim();
          bc.Regon = SE.GetString(5, "").Trim();
          bc.City = SE.GetString(6, "").Trim();
          bc.PostCode = SE.GetString(7, "").Trim();
          bc.StreetAdr = SE.GetString(8, "").Trim();
          bc.IdCountry = SE.GetInt32(9, -1);
          bc.IdState = SE.GetInt32(10, -1);
          bc.Phone = SE.GetString(11, "").Trim();
          bc.Info = SE.GetString(12, "").Trim();
          bc.StreetNumber = SE.GetString(13, "").Trim();
          bc.LocalNumber = SE.GetString(14, "").Trim();
          // A NULL here means the contractor has no type 1 relation. AreasLst then stays empty, so
          // AreasLoaded is false.
          if (!SE.IsNull(15)) {
            BaseArea ba = new BaseArea();
            ba.IdArea = SE.GetInt32(15);
            // Only the id is known from this query. The name and info stay empty and the type is
            // set to TOURE without reading Areas.
            ba.Name = "";
            ba.Info = "";
            ba.AreaType = Torlafen.DataTypes.AreaTypes.TOURE;
            bc.AreasLst.Add(ba);
          }
          ret.Add(bc);
        }
      } catch (System.Data.SqlClient.SqlException e) {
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
  }
}
