/*
 * Loads application users with their person names, owner, grants and organisational units, and
 * reads per-user access data. ReadUsers builds one object per Users row and calls ReadOrgUnits on
 * each, so every returned user already has OrgUnits, OrgUnitsCnt and OrgUnitList filled.
 * ReadOrgUnitsView refills only the name list, from OwnersList, for directly linked, non-archived
 * owners. ReadForms fills FormRights from RelUserForm. SQL errors are logged and shown, then
 * returned as null or false.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo.Log;
using System.Windows.Forms;


namespace Torlafen.CardFiles
{
    public class BaseUsersReadEx : BaseUsersRead
    {
        /// <summary>
        /// Owner names. ReadOrgUnits keeps this list in step with OrgUnits; ReadOrgUnitsView
        /// replaces it with names only.
        /// </summary>
        public List<string> OrgUnitList = new List<string>(10);

        #region Public methods

        /// <summary>
        /// Returns every Users row as a user object, or null after a SQL error. An empty list means
        /// the table had no rows.
        /// </summary>
        public static List<BaseUsersReadEx> ReadUsers()
        {
            SqlStmt stmt = null;
            List<BaseUsersReadEx> usersList = new List<BaseUsersReadEx>();

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                stmt.Append("SELECT u.userName, u.login, u.rightLevel, u.idUser, ");
                stmt.Append("       RTRIM(p.name), RTRIM(p.lastName), RTRIM(p.acronym), w.idOwner, u.grants, u.idDbUser ");
                // The LEFT JOINs keep users that have no Persons or Workers row. Their columns
                // come back NULL and are replaced with defaults below.
                stmt.Append("FROM Users u LEFT JOIN Persons p ON u.idUser = p.idUser ");
                stmt.Append("LEFT JOIN Workers w ON u.idUser = w.idUser ");
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    BaseUsersReadEx user = new BaseUsersReadEx();

                    user.UserName = stmt.GetSqlString(0);
                    user.Login = stmt.GetSqlString(1);
                    user.RightLevel = stmt.GetSqlInt16(2);
                    user.IdUser = stmt.GetSqlInt32(3);
                    // Missing person names become empty strings.
                    user.Name = !stmt.IsNull(4) ? (SqlString)stmt.GetString(4) : "";
                    user.LastName = !stmt.IsNull(5) ? (SqlString)stmt.GetString(5) : "";
                    user.Acronym = !stmt.IsNull(6) ? stmt.GetSqlString(6) : "";
                    user.IdOwner = !stmt.IsNull(7) ? stmt.GetInt32(7) : 0;
                    // Without stored grants, the defaults for the user's right level apply. For
                    // example, a NULL grants column with rightLevel 2 takes GetUserDefGrants for
                    // level 2.
                    user.Grants = !stmt.IsNull(8) ? (uint)stmt.GetInt32(8) : AGS.Glob.User.GetUserDefGrants((EUserRightLevel)(ushort)user.RightLevel.Value);
                    // A NULL idDbUser becomes 0, and ReadOrgUnits is still called with 0 for that
                    // user.
                    user.IdDbUser = !stmt.IsNull(9) ? stmt.GetInt32(9) : 0;
                    // Runs one more query for each user row, so reading N users costs N+1 queries.
                    user.ReadOrgUnits(user.IdDbUser.Value);

                    usersList.Add(user);
                }

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                {
                    stmt.Close();
                }

                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return null;
            }
            finally
            {
                if(stmt != null)
                {
                    stmt.Close();
                }
            }
            return usersList;
        }

        /// <summary>
        /// Fills OrgUnits, OrgUnitsCnt and OrgUnitList for idDbUser from two sources merged with
        /// UNION: the owner of the user's own Workers row and the owners in RelUserOwner. UNION
        /// drops repeated id and name pairs, so an owner present in both sources appears once.
        /// </summary>
        public bool ReadOrgUnits(
            int idDbUser
            )
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                
                stmt.InitQuery();
                stmt.Append(@"      SELECT a.idOwner, RTRIM(c.name) FROM dbo.Workers a ");
                stmt.Append(@"        JOIN dbo.Users b ON b.idUser = a.idUser ");
                stmt.AppendFormat(@"  JOIN dbo.Owners c ON a.idOwner = c.idOwner WHERE b.idDbUser = {0}", idDbUser);
                stmt.Append(@"      UNION ");
                stmt.Append(@"      SELECT e.idOwner, RTRIM(d.name) FROM RelUserOwner e ");
                stmt.AppendFormat(@"  JOIN Owners d ON e.idOwner = d.idOwner WHERE idDbUser = {0}", idDbUser);

                stmt.PrepareQuery();
                stmt.Execute();

                // The lists are reset only after Execute has succeeded, so a failing query leaves
                // the earlier values in place.
                OrgUnitList.Clear();
                const int numOrgUnits = 10;
                OrgUnitsCnt = 0;
                // OrgUnits gets a new list instead of being cleared, so a list obtained earlier
                // from this property is left unchanged.
                OrgUnits = new List<int>(numOrgUnits);

                while(stmt.Read())
                {
                    OrgUnits.Add(stmt.GetSqlInt32(0).Value);
                    // Counts rows, so OrgUnitsCnt equals OrgUnits.Count after the loop.
                    ++OrgUnitsCnt;
                    OrgUnitList.Add(stmt.GetSqlString(1).ToString());
                }

                stmt.Close();
            }
            catch(System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();

                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

                return false;
            }
            finally
            {
                if(stmt != null)
                {
                    stmt.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces OrgUnitList with owner names from OwnersList for idDbUser. Only rows with
        /// direct &gt; 0 are kept, and only owners whose archived is NULL or below 1. OrgUnits and
        /// OrgUnitsCnt are not touched.
        /// </summary>
        public bool ReadOrgUnitsView(
            int idDbUser, bool isNormalizedToGMarkupLabel = true)
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                stmt.AppendFormat(@"SELECT a.idOwner, RTRIM(c.name), a.direct FROM OwnersList({0}) a ", idDbUser);
                stmt.Append(@"        JOIN dbo.Owners c ON a.idOwner = c.idOwner ");
                stmt.Append(@"       WHERE (c.archived IS NULL OR c.archived < 1)  AND a.direct > 0 ");

                stmt.PrepareQuery();
                stmt.Execute();

                OrgUnitList.Clear();

                while (stmt.Read())
                {
                    string departmentName = stmt.GetSqlString(1).ToString();
                    if (isNormalizedToGMarkupLabel)
                    {
                        // With the default of true, each name passes through
                        // GMarkupLabel.Normalize before it is stored.
                        departmentName = GMarkupLabel.Normalize(departmentName);
                    }

                    OrgUnitList.Add(departmentName);
                }                

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();

                Logs.Log(Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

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
        #region Forms
        /// <summary>
        /// Fills FormRights with form id to rights for idDbUser from RelUserForm, reusing the
        /// existing dictionary when there is one.
        /// </summary>
        public bool ReadForms(int idDbUser)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                stmt.Append(@"      SELECT a.idForm, a.symbol, a.rights FROM RelUserForm a ");
                stmt.AppendFormat(@" WHERE a.idDbUser = {0} ", idDbUser);
                stmt.PrepareQuery();
                stmt.Execute();
                if (FormRights != null)
                {
                    FormRights.Clear();
                }
                else
                {
                    FormRights = new Dictionary<int, EObjectRights>();
                }
                // okreœlenie praw dostêpu dla oprogramowania
                while (stmt.Read())
                {
                    // Dictionary.Add throws ArgumentException on a repeated idForm, and the
                    // SqlException handler does not catch it.
                    FormRights.Add(stmt.GetSqlInt32(0).Value, (EObjectRights)stmt.GetInt8(2, (byte)EObjectRights.None));
                }

                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                if (stmt != null)
                    stmt.Close();

                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Stop);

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
        #endregion
        #endregion
    }
}
