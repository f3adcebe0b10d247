/*
 * Writes delimited text exports of vehicles or users to a file. EksportCars turns the chosen
 * column numbers into a per-column flag dictionary, reads the vehicles of the given owners from
 * the database, then writes a header line and one line per vehicle. The header and the records
 * test the flags in the same fixed column order, so the fields line up. EksportUsers ignores the
 * owner and column arguments, loads users through BaseUsersReadEx.ReadUsers and always writes five
 * fixed columns. Both overwrite the target file and write it as UTF-16.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;


namespace Torlafen.CardFiles
{
  public abstract class EksportCard
  {
    /// <summary>
    /// Default delimiter; EksportCars.SaveToFile replaces it with the caller's value, while
    /// EksportUsers keeps its own separate Delimiter field.
    /// </summary>
    protected char mDelimiter = ';';
    /// <summary>
    /// orgUnits are owner ids, d is the field delimiter and chCols holds the integer values of the
    /// columns to export; the result is true once the file has been written.
    /// </summary>
    public abstract bool SaveToFile(int[] orgUnits, string filePath, char d, List<int> chCols);

    /// <summary>
    /// Joins the ids with commas and no trailing comma, e.g. {3, 7, 12} gives "3,7,12"; an empty
    /// array gives an empty string.
    /// </summary>
    protected string OrgUnitsToStr(int[] tab)
    {
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < tab.Length; i++)
      {
        // Only the last element is written without a following comma.
        if (i == tab.Length - 1)
        {
          sb.AppendFormat("{0}", tab[i]);
        }
        else
        {
          sb.AppendFormat("{0},", tab[i]);
        }
      }

      return sb.ToString();
    }
  }

  public class EksportCars : EksportCard
  {
    /// <summary>
    /// Export flag for each CarColumns value; CheckColumnsDict refills it on every save, so
    /// HeaderLine and OneRecordLine read the same selection.
    /// </summary>
    Dictionary<CarColumns, bool> mColumnDict = new Dictionary<CarColumns, bool>();


    /// <summary>
    /// Clear is required because Add throws on a key that already exists when the dictionary is
    /// rebuilt for a later save.
    /// </summary>
    private void InitColumnDict(bool check)
    {
      mColumnDict.Clear();
      foreach (CarColumns cc in Enum.GetValues(typeof(CarColumns)))
      {
        mColumnDict.Add(cc, check);
      }
    }

    /// <summary>
    /// Each int is cast to CarColumns without a range check; a number with no named member becomes
    /// an extra key that HeaderLine and OneRecordLine never look up, and duplicates just set the
    /// same flag again.
    /// </summary>
    private void CheckColumnsDict(List<int> list, bool check)
    {
      // Resets every column to false, whatever check is, so only the listed columns end up on.
      InitColumnDict(false);

      foreach (int t in list)
      {
        CarColumns cc = (CarColumns)t;
        mColumnDict[cc] = check;
      }
    }

    public override bool SaveToFile(int[] orgUnits, string filePath, char d, List<int> chCols)
    {
      mDelimiter = d;
      // Must run before HeaderLine and OneRecordLine, which index mColumnDict for every named
      // column.
      CheckColumnsDict(chCols, true);

      string orgU = OrgUnitsToStr(orgUnits);

      // After a SqlException, ReadVehicles has already logged and shown the error and returns
      // null.
      List<BaseVehicles> vehicles = ReadVehicles(orgU);
      bool result = false;

      StreamWriter s = null;
      try
      {
        // FileMode.Create truncates an existing file; Encoding.Unicode writes UTF-16 little-endian
        // with a byte order mark.
        s = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write), Encoding.Unicode);
        s.WriteLine(HeaderLine());

        foreach (BaseVehicles v in vehicles)
        {
          s.WriteLine(OneRecordLine(v));
        }

        // Closing here flushes the data before result becomes true; the second Close in finally
        // has no further effect on a StreamWriter.
        s.Close();
        result = true;
      }
      catch (Exception e)
      {
        result = false;
        Logs.Log(Logs.LogLevel.Error, e);
        // The caller receives the exception after it is logged, not a false result.
        throw e;
      }
      finally
      {
        if (s != null)
          s.Close();
      }

      return result;
    }

    /// <summary>
    /// Emits the CarColumnsDict.Dict label of each selected column followed by the delimiter, so a
    /// non-empty line ends with the delimiter, as record lines do.
    /// </summary>
    string HeaderLine()
    {
      char d = mDelimiter;
      StringBuilder sb = new StringBuilder();

      if (mColumnDict[CarColumns.UniqName])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.UniqName], d);
      if (mColumnDict[CarColumns.ProdYear])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.ProdYear], d);
      if (mColumnDict[CarColumns.RegistrationCard])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.RegistrationCard], d);
      if (mColumnDict[CarColumns.RegistrationNr])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.RegistrationNr], d);
      if (mColumnDict[CarColumns.Info])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.Info], d);
      if (mColumnDict[CarColumns.FuelTank])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.FuelTank], d);
      if (mColumnDict[CarColumns.Combustion])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.Combustion], d);
      if (mColumnDict[CarColumns.Vin])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.Vin], d);
      if (mColumnDict[CarColumns.EngineNr])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.EngineNr], d);
      if (mColumnDict[CarColumns.FuelCard])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.FuelCard], d);
      if (mColumnDict[CarColumns.WarrantyCard])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.WarrantyCard], d);
      if (mColumnDict[CarColumns.InsuranceNr])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.InsuranceNr], d);
      if (mColumnDict[CarColumns.MaxSpeed])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.MaxSpeed], d);
      if (mColumnDict[CarColumns.IdleEngSpeed])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.IdleEngSpeed], d);
      if (mColumnDict[CarColumns.MaxEngSpeed])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.MaxEngSpeed], d);
      if (mColumnDict[CarColumns.IdUser])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.IdUser], d);
      if (mColumnDict[CarColumns.TradeMark])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.TradeMark], d);
      if (mColumnDict[CarColumns.ModelName])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.ModelName], d);
      if (mColumnDict[CarColumns.OwnerName])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.OwnerName], d);
      if (mColumnDict[CarColumns.GlobalID])
        sb.AppendFormat("{0}{1}", CarColumnsDict.Dict[CarColumns.GlobalID], d);

      return sb.ToString();
    }

    /// <summary>
    /// SQL-null values become empty fields, so a row keeps its column count; e.g. with only
    /// UniqName and Vin selected, d = ';' and a null Vin, the line is "&lt;name&gt;;;".
    /// </summary>
    string OneRecordLine(BaseVehicles v)
    {
      char d = mDelimiter;
      StringBuilder sb = new StringBuilder();

      if (mColumnDict[CarColumns.UniqName])
        sb.AppendFormat("{0}{1}", v.UniqName, d);
      if (mColumnDict[CarColumns.ProdYear])
        sb.AppendFormat("{0}{1}", v.ProdYear.IsNull ? "" : v.ProdYear.ToString(), d);
      if (mColumnDict[CarColumns.RegistrationCard])
        sb.AppendFormat("{0}{1}", v.RegistrationCard.IsNull ? "" : v.RegistrationCard.Value, d);
      if (mColumnDict[CarColumns.RegistrationNr])
        sb.AppendFormat("{0}{1}", v.RegistrationNr.IsNull ? "" : v.RegistrationNr.Value, d);
      // Newlines are replaced by spaces so that a multi-line note cannot split one record across
      // several file lines.
      if (mColumnDict[CarColumns.Info])
        sb.AppendFormat("{0}{1}", v.Info.IsNull ? "" : v.Info.Value.Replace('\n', ' '), d);
      if (mColumnDict[CarColumns.FuelTank])
        sb.AppendFormat("{0}{1}", v.FuelTank.IsNull ? "" : v.FuelTank.ToString(), d);
      if (mColumnDict[CarColumns.Combustion])
        sb.AppendFormat("{0}{1}", v.Combustion.IsNull ? "" : v.Combustion.ToString(), d);
      if (mColumnDict[CarColumns.Vin])
        sb.AppendFormat("{0}{1}", v.Vin.IsNull ? "" : v.Vin.Value, d);
      if (mColumnDict[CarColumns.EngineNr])
        sb.AppendFormat("{0}{1}", v.EngineNr.IsNull ? "" : v.EngineNr.Value, d);
      if (mColumnDict[CarColumns.FuelCard])
        sb.AppendFormat("{0}{1}", v.FuelCard.IsNull ? "" : v.FuelCard.Value, d);
      if (mColumnDict[CarColumns.WarrantyCard])
        sb.AppendFormat("{0}{1}", v.WarrantyCard.IsNull ? "" : v.WarrantyCard.Value, d);
      if (mColumnDict[CarColumns.InsuranceNr])
        sb.AppendFormat("{0}{1}", v.InsuranceNr.IsNull ? "" : v.InsuranceNr.Value, d);
      if (mColumnDict[CarColumns.MaxSpeed])
        sb.AppendFormat("{0}{1}", v.MaxSpeed.IsNull ? "" : v.MaxSpeed.ToString(), d);
      if (mColumnDict[CarColumns.IdleEngSpeed])
        sb.AppendFormat("{0}{1}", v.IdleEngSpeed.IsNull ? "" : v.IdleEngSpeed.ToString(), d);
      if (mColumnDict[CarColumns.MaxEngSpeed])
        sb.AppendFormat("{0}{1}", v.MaxEngSpeed.IsNull ? "" : v.MaxEngSpeed.ToString(), d);
      // The user id is written as a worker name looked up through AGS.GetWorkerNameFromCache, not
      // as the number.
      if (mColumnDict[CarColumns.IdUser])
        sb.AppendFormat("{0}{1}", v.IdUser.IsNull ? "" : AGS.GetWorkerNameFromCache(v.IdUser), d);
      if (mColumnDict[CarColumns.TradeMark])
        sb.AppendFormat("{0}{1}", v.TradeMark.IsNull ? "" : v.TradeMark.Value, d);
      if (mColumnDict[CarColumns.ModelName])
        sb.AppendFormat("{0}{1}", v.ModelName.IsNull ? "" : v.ModelName.Value, d);
      if (mColumnDict[CarColumns.OwnerName])
        sb.AppendFormat("{0}{1}", v.OwnerName.IsNull ? "" : v.OwnerName.Value, d);
      if (mColumnDict[CarColumns.GlobalID])
        sb.AppendFormat("{0}{1}", v.GlobalID, d);

      return sb.ToString();
    }


    /// <summary>
    /// Owners is an inner join, so a vehicle needs a matching owner row; TradeMark and
    /// VehicleModels are left joins, so vehicles without a mark or model still appear with null
    /// names.
    /// </summary>
    List<BaseVehicles> ReadVehicles(string orgUnits)
    {
      List<BaseVehicles> vehicles = new List<BaseVehicles>();
      BaseVehicles v = null;

      SqlStmt s = null;
      try
      {
        s = new SqlStmt(AGS.SqlConn);

        s.InitQuery();
        s.Append("SELECT a.name, a.idOwner, b.globalID, b.idMark, b.idModel, b.prodYear, ");
        s.Append("RTRIM(b.registrationCard), RTRIM(b.registrationNr), b.info, b.idFuel, b.fuelTank, ");
        s.Append("b.fuelCalc, b.refuelCalcID, RTRIM(c.Name), RTRIM(d.Name), RTRIM(e.Name), b.combustion, ");
        s.Append("RTRIM(b.vin), RTRIM(b.engineNr), RTRIM(b.fuelCard), RTRIM(b.warrantyCard), b.maxSpeed, b.idleEngSpeed, b.maxEngSpeed, b.idUser, RTRIM(b.insuranceNr) ");
        s.Append("FROM MeasureObjects a JOIN MOVehicles b ON a.idMeasureObject = b.idMeasureObject ");
        s.Append("JOIN Owners e ON e.idOwner = a.idOwner ");
        s.Append("LEFT JOIN TradeMark c ON b.idMark = c.idMark ");
        s.Append("LEFT JOIN VehicleModels d ON b.idModel = d.idModel ");
        // The comma-separated id text from OrgUnitsToStr is placed directly inside the IN list.
        s.AppendFormat("WHERE a.idOwner in ({0}) ", orgUnits);
        // A null archived value counts as not archived.
        s.Append("  AND (a.archived = 0 OR a.archived IS NULL) ");

        s.PrepareQuery();
        s.Execute();

        // Fields are read by position and must follow the SELECT order, e.g. position 13 is
        // RTRIM(c.Name), the trade mark name, and position 15 is the owner name.
        while (s.Read())
        {
          v = new BaseVehicles();
          // Name and globalID are read as plain strings, not nullable Sql types, and trimmed.
          v.UniqName = s.GetString(0).Trim();
          v.IdOwner = s.GetInt32(1);
          v.GlobalID = s.GetString(2).Trim();
          v.IdMark = s.GetSqlInt32(3);
          v.IdModel = s.GetSqlInt32(4);
          v.ProdYear = s.GetSqlInt16(5);
          v.RegistrationCard = s.GetSqlString(6);
          v.RegistrationNr = s.GetSqlString(7);
          v.Info = s.GetSqlString(8);
          v.IdFuel = s.GetSqlInt16(9);
          v.FuelTank = s.GetSqlByte(10);
          v.FuelCalc = s.GetSqlByte(11);
          v.RefuelCalcID = s.GetSqlByte(12);
          v.TradeMark = s.GetSqlString(13);
          v.ModelName = s.GetSqlString(14);
          v.OwnerName = s.GetSqlString(15);
          v.Combustion = s.GetSqlDouble(16);
          v.Vin = s.GetSqlString(17);
          v.EngineNr = s.GetSqlString(18);
          v.FuelCard = s.GetSqlString(19);
          v.WarrantyCard = s.GetSqlString(20);
          v.MaxSpeed = s.GetSqlInt16(21);
          v.IdleEngSpeed = s.GetSqlInt32(22);
          v.MaxEngSpeed = s.GetSqlInt32(23);
          v.IdUser = s.GetSqlInt32(24);
          v.InsuranceNr = s.GetSqlString(25);
          vehicles.Add(v);
        }
        s.Close();
      }
      catch (SqlException sqle)
      {
        if (s != null)
          s.Close();
        Logs.Log(Logs.LogLevel.Error, sqle);
        // Shows the localized read-error text followed by the SQL message, then returns null
        // instead of a partial list.
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqle.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return null;
      }
      finally
      {
        if (s != null)
          s.Close();
      }

      return vehicles;
    }
  }

  /// <summary>
  /// Exports users: SaveToFile uses only filePath and the delimiter, and its output always has the
  /// same five columns.
  /// </summary>
  public class EksportUsers : EksportCard
  {
    /// <summary>
    /// Separate from the base class's mDelimiter, which this class does not use.
    /// </summary>
    private char Delimiter = ';';

    /// <summary>
    /// Every user returned by BaseUsersReadEx.ReadUsers is written, with no filter by orgUnits.
    /// </summary>
    public override bool SaveToFile(int[] orgUnits, string filePath, char delimiter, List<int> chCols)
    {
      Delimiter = delimiter;

      List<BaseUsersReadEx> users = BaseUsersReadEx.ReadUsers();
      bool result = false;

      StreamWriter s = null;
      try
      {
        s = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write), Encoding.Unicode);
        s.WriteLine(HeaderLine());

        foreach (BaseUsersReadEx u in users)
        {
          s.WriteLine(OneRecordLine(u));
        }

        s.Close();
        result = true;
      }
      catch (Exception e)
      {
        result = false;
        Logs.Log(Logs.LogLevel.Error, e);
        throw e;
      }
      finally
      {
        if (s != null)
          s.Close();
      }

      return result;
    }

    /// <summary>
    /// Each field ends with the delimiter; e.g. first name "A", last name "B" and delimiter ';'
    /// begin the line with "A B;", and a null first name gives " B;".
    /// </summary>
    string OneRecordLine(BaseUsersReadEx user)
    {
      char d = Delimiter;
      StringBuilder sb = new StringBuilder();

      sb.AppendFormat("{0} {1}{2}", user.Name.IsNull ? "" : user.Name.ToString(), user.LastName.IsNull ? "" : user.LastName.ToString(), d);
      // The login is written after AGS.RemPrefix has processed it.
      sb.AppendFormat("{0}{1}", user.Login.IsNull ? "" : AGS.RemPrefix(user.Login.ToString()), d);
      // The numeric right level is written as the text from FUsers.GetRightLevel.
      sb.AppendFormat("{0}{1}", user.RightLevel.IsNull ? "" : FUsers.GetRightLevel(user.RightLevel.Value), d);
      // Grants and organizational units are joined with commas inside one field, so a comma
      // delimiter would make their boundaries ambiguous.
      sb.AppendFormat("{0}{1}", FUsers.GetGrantsString(user.Grants, ","), d);
      sb.AppendFormat("{0}{1}", user.OrgUnitList != null ? string.Join(",", user.OrgUnitList.ToArray()) : "", d);

      return sb.ToString();
    }

    /// <summary>
    /// The five labels are fixed Polish text in the same order as OneRecordLine, with the delimiter
    /// only between them.
    /// </summary>
    string HeaderLine()
    {
      return string.Format("Imię i nazwisko{0}Login{0}Poziom uprawnień{0}Uprawnienia podstawowe{0}Jednostki organizacyjne", Delimiter);
    }
  }
}
