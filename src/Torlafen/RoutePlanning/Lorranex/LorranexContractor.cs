/*
 * Loads contractor rows, each with the area it is linked to, into LorranexContractor objects, and
 * builds place, team and day choice lists from the dash-separated regon codes. Both LoadList
 * overloads run the same select, left-joining RelContractors for area type 1 and Areas for its
 * colour. One narrows the rows by a regon pattern; the other keeps only contractors whose area
 * colour equals AGS.Const.ErrAreaColor. Each row's Info text goes to SetOp, which reads Box20 and
 * Box24 from it as XML. On a SqlException each query method logs the error, shows a localized
 * message box and returns null or false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.MapControl;
using FentaTo;
using FentaTo.Log;

namespace Torlafen.RoutePlanning.Lorranex
{
    class PlanData
    {
        public DateTime PlanDateTime;
        public int BreakTime;
        public List<int> CarsLst = new List<int>();
    }

    public class LorranexContractor : BaseContractor
    {
        /// <summary>
        /// Box20 and Box24 are set by SetOp from the Info/Op20 and Info/Op24 elements of the Info
        /// XML, with 0 passed to GetInt as the default; they stay at their previous value when Info
        /// is empty or does not parse.
        /// </summary>
        public int Box20;
        public int Box24;
        

        /// <summary>
        /// placeTeamDay must not be null, since its Length is read outside the SqlException
        /// handler; an empty string adds no WHERE clause, so every contractor is returned.
        /// </summary>
        public static List<LorranexContractor> LoadList(string placeTeamDay)
        {
            List<LorranexContractor> contractorLst = new List<LorranexContractor>();
            SqlStmt objSql = null;

            try
            {
                objSql = new SqlStmt(AGS.SqlConn);
                objSql.InitQuery();
                objSql.Append(@" select c.idContractor, c.idClientForeignDB, RTRIM(c.nameP1), RTRIM(c.nameP2), c.nip, c.regon, c.city,
                       c.postCode, c.streetAddr, c.idCountry, c.idState, c.phone, c.info, c.streetNumber, c.localNumber,
				       rc.idArea, a.Color
                       from Contractors c	
				       LEFT OUTER JOIN RelContractors rc ON (rc.idContractor = c.idContractor AND rc.idContrAreaType = @areaType)
				       LEFT OUTER JOIN Areas a ON (a.IdArea = rc.idArea) ");
                if (placeTeamDay.Length > 0)
                {
                    // A three-character code matches anywhere in regon, e.g. "WAR" becomes LIKE
                    // '%WAR%'.
                    if (placeTeamDay.Length == 3)
                    {
                        objSql.Append(" WHERE c.regon like @regon  ");
                        objSql.AddParameter("@regon", System.Data.SqlDbType.NVarChar, 20, "%" + placeTeamDay + "%");
                    }
                    else
                        if (placeTeamDay.Length == 7 && placeTeamDay.IndexOf('-') > 1 && placeTeamDay.IndexOf('-') <5)
                        {
                            string[] arAllTypes = placeTeamDay.Split('-');
                            objSql.Append(" WHERE c.regon like @regon ");
                            // Only the first two split parts go into the pattern: for "AB-C-DE"
                            // the pattern is '%AB%C%' and "DE" is not used.
                            objSql.AddParameter("@regon", System.Data.SqlDbType.NVarChar, 20, "%" + arAllTypes[0] + "%" + arAllTypes[1] + "%");
                        }
                        else
                        {
                            // Any other length is compared for exact equality with regon.
                            objSql.Append(" WHERE c.regon = @regon ");
                            objSql.AddParameter("@regon", System.Data.SqlDbType.NVarChar, 20, placeTeamDay);
                        }
                }

                 // Area type 1 sits in the join's ON clause, not in WHERE, so contractors with no
                 // type-1 relation still come back, with NULL in columns 15 and 16.
                 objSql.AddParameter("@areaType", System.Data.SqlDbType.Int, 1);

                 objSql.PrepareQuery();
                objSql.Execute();

                while (objSql.Read())
                {
                    LorranexContractor contractor = new LorranexContractor();

                    // Read indices follow the select list order; adding or moving a column there
                    // shifts every index below.
                    contractor.IdContractor = objSql.GetInt32(0);

                    contractor.IdClientForeignDB = objSql.GetInt64(1);
                    contractor.NameP1 = objSql.GetString(2, "");
                    contractor.NameP2 = objSql.GetString(3, "");
                    contractor.Nip = objSql.GetString(4, "").Trim();
                    contractor.Regon = objSql.GetString(5, "").Trim();
                    contractor.City = objSql.GetString(6, "").Trim();
                    contractor.PostCode = objSql.GetString(7, "").Trim();
                    contractor.StreetAdr = objSql.GetString(8, "").Trim();
                    contractor.IdCountry = objSql.GetInt32(9, -1);
                    contractor.IdState = objSql.GetInt32(10, -1);
                    contractor.Phone = objSql.GetString(11, "").Trim();
                    contractor.Info = objSql.GetString(12, "").Trim();
                    contractor.StreetNumber = objSql.GetString(13, "").Trim();
                    contractor.LocalNumber = objSql.GetString(14, "").Trim();
                    // SetOp must run after Info is assigned, because it parses that text to fill
                    // Box20 and Box24.
                    contractor.SetOp(contractor.Info);
                    // Column 15 is NULL when the contractor has no type-1 relation; AreasLst then
                    // gets no entry from this row.
                    if (!objSql.IsNull(15))
                    {
                        BaseArea area = new BaseArea();

                        area.IdArea = objSql.GetInt32(15);
                        // The colour starts as SqlInt32.Null and is replaced only when Areas
                        // supplied a non-NULL Color.
                        area.AreaColor = SqlInt32.Null;
                        if (!objSql.IsNull(16))
                            area.AreaColor = objSql.GetInt32(16);
                        area.Name = "";
                        area.Info = "";
                        area.AreaType = AreaTypes.SALE;
                        contractor.AreasLst.Add(area);
                    }

                    contractorLst.Add(contractor);
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                // Returning null instead of an empty list lets callers tell a read failure from an
                // empty result.
                return null;
            }
            finally
            {
                // The statement is closed on both the success and the error path; objSql is null
                // only if its constructor threw.
                if (objSql != null)
                    objSql.Close();
            }
            return contractorLst;
        }

      

        /// <summary>
        /// The WHERE clause on rc.idArea and a.Color drops every row where either left join found
        /// nothing, so each result has exactly the area whose colour equals AGS.Const.ErrAreaColor.
        /// </summary>
        public static List<LorranexContractor> LoadList()
        {
            List<LorranexContractor> contractorLst = new List<LorranexContractor>();
            SqlStmt objSql = null;
            try
            {
                objSql = new SqlStmt(AGS.SqlConn);
                objSql.InitQuery();
                objSql.Append(@" select c.idContractor, c.idClientForeignDB, RTRIM(c.nameP1), RTRIM(c.nameP2), c.nip, c.regon, c.city,
                       c.postCode, c.streetAddr, c.idCountry, c.idState, c.phone, c.info, c.streetNumber, c.localNumber,
				       rc.idArea, a.Color
                       from Contractors c	
				       LEFT OUTER JOIN RelContractors rc ON (rc.idContractor = c.idContractor AND rc.idContrAreaType = @areaType)
				       LEFT OUTER JOIN Areas a ON (a.IdArea = rc.idArea) 
                       WHERE rc.idArea is not null AND a.Color = @RedColor ");

                objSql.AddParameter("@areaType", System.Data.SqlDbType.Int, 1);
                // The colour parameter takes AGS.Const.ErrAreaColor, so the area colour read back
                // in column 16 equals that value.
                objSql.AddParameter("@RedColor", System.Data.SqlDbType.Int, AGS.Const.ErrAreaColor);
                objSql.PrepareQuery();
                objSql.Execute();

                while (objSql.Read())
                {
                    LorranexContractor contractor = new LorranexContractor();

                    contractor.IdContractor = objSql.GetInt32(0);

                    contractor.IdClientForeignDB = objSql.GetInt64(1);
                    contractor.NameP1 = objSql.GetString(2, "");
                    contractor.NameP2 = objSql.GetString(3, "");
                    contractor.Nip = objSql.GetString(4, "").Trim();
                    contractor.Regon = objSql.GetString(5, "").Trim();
                    contractor.City = objSql.GetString(6, "").Trim();
                    contractor.PostCode = objSql.GetString(7, "").Trim();
                    contractor.StreetAdr = objSql.GetString(8, "").Trim();
                    contractor.IdCountry = objSql.GetInt32(9, -1);
                    contractor.IdState = objSql.GetInt32(10, -1);
                    contractor.Phone = objSql.GetString(11, "").Trim();
                    contractor.Info = objSql.GetString(12, "").Trim();
                    contractor.StreetNumber = objSql.GetString(13, "").Trim();
                    contractor.LocalNumber = objSql.GetString(14, "").Trim();
                    contractor.SetOp(contractor.Info);
                    if (!objSql.IsNull(15))
                    {
                        BaseArea area = new BaseArea();

                        area.IdArea = objSql.GetInt32(15);
                        area.AreaColor = SqlInt32.Null;
                        if (!objSql.IsNull(16))
                            area.AreaColor = objSql.GetInt32(16);
                        area.Name = "";
                        area.Info = "";
                        area.AreaType = AreaTypes.SALE;
                        contractor.AreasLst.Add(area);
                    }

                    contractorLst.Add(contractor);
                }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return null;
            }
            finally
            {
                if (objSql != null)
                    objSql.Close();
            }
            return contractorLst;
        }
        /// <summary>
        /// Parses info as XML and takes Op20 and Op24 under the Info root; any parse exception is
        /// logged and leaves both fields as they were.
        /// </summary>
        public  void SetOp( string info)
        {

            // Empty or null Info skips parsing entirely, which keeps the fields at their defaults.
            if (string.IsNullOrEmpty(info))
                return;
            XmlDocument doc = new XmlDocument();

    
                 try
                {
                    doc.LoadXml(info);
                }
                catch (Exception exc)
                {
                    Logs.Log(Logs.LogLevel.Error, exc);
                    return;
                }
                XmlHelper xHelper = new XmlHelper(doc);
                this.Box20 = xHelper.GetInt("Info/Op20",0);
                this.Box24 = xHelper.GetInt("Info/Op24", 0);
               
               
            }


        /// <summary>
        /// Reads the distinct regon codes and splits each "place-team-day" code into three choice
        /// lists, plus per-place lists of teams and days; every list begins with an empty string
        /// ahead of the found values.
        /// </summary>
        public  static bool GetPTDLists(out List<string> place, out List<string> team, out List<string> day,
                            out Dictionary<string, List<string>> placeTems, out Dictionary<string, List<string>> placeDays)
        {
            SqlStmt objSql = null;
            string wRegon ="" ;
            // All out parameters are assigned before the query, so on a SqlException the caller
            // gets lists holding only the empty entry, along with false.
            placeTems = new Dictionary<string, List<string>>();
            placeDays = new Dictionary<string, List<string>>();


            place = new List<string>();
            place.Add("");
            team = new List<string>();
            team.Add("");
            day = new List<string>();
            day.Add("");
            List<string> regonLst = new List<string>();

            try
            {
                objSql = new SqlStmt(AGS.SqlConn);
                objSql.InitQuery();
                objSql.Append(@" SELECT DISTINCT RTRIM(c.regon) from Contractors c ");

                objSql.PrepareQuery();
                objSql.Execute();

                while (objSql.Read())
                {
                    // A NULL row leaves wRegon at the previous value, which the Contains check
                    // then skips as a duplicate.
                    if (!objSql.IsNull(0))
                        wRegon = objSql.GetString(0, "").Trim();
                  
                    // Empty codes are skipped, and Contains removes codes that differ only in
                    // whitespace trimmed after DISTINCT.
                    if (!string.IsNullOrEmpty(wRegon) && (!regonLst.Contains(wRegon)))
                        regonLst.Add(wRegon);
                 }
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            finally
            {
                if (objSql != null)
                    objSql.Close();
            }

            foreach (string s in regonLst)
            {
                // The first dash must be past index 2, and IndexOf from 4 returns -1 or a value of
                // at least 4, so a dash at or after index 4 is required too; e.g. "WAR-T01-MON"
                // has dashes at 3 and 7. The short-circuit keeps the second IndexOf from running
                // on strings shorter than 4 characters.
                if ((s.IndexOf("-") > 2) && s.IndexOf("-", 4) > 1)
                {

                    string[] types = s.Split('-');
                    // Parts after the third are ignored, so "WAR-T01-MON-X" counts the same as
                    // "WAR-T01-MON".
                    if (types.Length > 2)
                    {
                        if (!place.Contains(types[0]))
                            place.Add(types[0]);

                        if (!team.Contains(types[1]))
                            team.Add(types[1]);

                        if (!day.Contains(types[2]))
                            day.Add(types[2]);
                        // A new place gets a list holding "" and its first team; after
                        // "WAR-T01-MON" and "WAR-T02-TUE", placeTems["WAR"] is ["", "T01", "T02"]
                        // and placeDays["WAR"] is ["", "MON", "TUE"].
                        if (!placeTems.ContainsKey(types[0]))
                            placeTems.Add(types[0], new List<string>() { "", types[1] });
                        else
                        {
                            List<string> teams = placeTems[types[0]];
                            if (!teams.Contains(types[1]))
                                teams.Add(types[1]);
                        }
                        if (!placeDays.ContainsKey(types[0]))
                            placeDays.Add(types[0], new List<string>() { "", types[2] });
                        else
                        {
                            List<string> types2 = placeDays[types[0]];
                            if (!types2.Contains(types[2]))
                                types2.Add(types[2]);
                        }


                    }
                }
            }
            // True is returned even when no code had the place-team-day form, leaving only the
            // empty entries.
            return true;
        }
    }
}
