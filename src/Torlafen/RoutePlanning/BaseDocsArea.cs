namespace Torlafen.RoutePlanning {
  //Baza danych generalna - formatki
  using System;         // Exceptions
  using System.Data.SqlTypes;
  using FentaTo.Log;    // Logs

  // Kernel specyfic
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.MapControl;
  using Torlafen.DBTools;

  // klasa towarzysząca mapie zawierająca dodatkową informację o liczbie dok. itp.
  public class BaseDocsArea : BaseArea {
    /// <summary>
    /// These totals are not read from the database in this class.
    /// </summary>
    public int DocsCount;
    public double Value;
    public int BoxesCount;
    public int IdOrderType;

    /// <summary>
    /// Returns true also when no area has this id, and in that case the fields are left unchanged.
    /// </summary>
    public bool Read(int idArea) {
      SqlStmt SE = null;
      try {
        // inicjalizacja zapytania 
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@"SELECT RTRIM(a.name), a.info, a.idAreaType from Areas a where a.idArea = @id ");
        SE.AddParameter("@id", System.Data.SqlDbType.Int, idArea);

        // query preparation
        SE.PrepareQuery();

        // wykonujemy zapytanie 
        SE.Execute();

        // czy czytanie się powiodło
        if (SE.Read()) {
          IdArea = idArea;
          // This read has no default, unlike Info, which falls back to "".
          Name = SE.GetString(0);
          Info = SE.GetString(1, "");
          AreaType = (Torlafen.DataTypes.AreaTypes)SE.GetInt16(2);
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


    // Funkcja statyczna, może wykonywana w threadzie później
    public static bool GetAreaNameInfo(out BaseArea ba, SqlInt32 id) {
      ba = new BaseArea();
      SqlStmt SE = null;
      bool ret = false;
      try {
        SE = new SqlStmt(AGS.SqlConn);
        SE.InitQuery();

        SE.Append(
@"SELECT a.name, a.info, a.idAreaType from Areas a
                      where a.idArea = @id ");
        SE.AddParameter("@id", System.Data.SqlDbType.Int, id);

        // query preparation
        SE.PrepareQuery();
        SE.Execute();
        if (SE.Read()) {
          ba.IdArea = id;
          ba.Name = SE.GetString(0, "").Trim();
          ba.Info = SE.GetString(1, "").Trim();
          // This uses .Value, so a NULL idAreaType throws instead of being defaulted.
          ba.AreaType = (Torlafen.DataTypes.AreaTypes)SE.GetSqlInt16(2).Value;
          ret = true;
        }
        SE.Close();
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
      return ret;
    }
  }
}
