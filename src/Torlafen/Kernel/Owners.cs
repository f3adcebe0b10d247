/*
 * Loads an owner record by id into a flat set of public fields. BaseJO only carries the values.
 * BaseJORead.ReadRecord runs one query that joins the owner with its stamp, country and region
 * rows, then copies each column into a field by its position. On a SQL error it logs the
 * exception, shows a localized message box and returns false.
 */
namespace Torlafen.Kernel
{
    using Torlafen.DBTools;
    using Torlafen.LangTools;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Windows.Forms;
    using FentaTo.Log;

    public class BaseJO
    {
        public SqlInt32 IdOwner;
        public SqlInt16 OwnerType;
        public SqlInt32 IdOwnerParent;
        public string Name;
        public string NameL1;
        public string NameL2;
        public string CountryCode;
        public string Country;
        public string State;
        public string City;
        public string PostCode;
        public string Post;
        public string Street;
        public string Nip;
        public string Regon;
        public string Phone;
        public string Fax;
        public string Email;
        public string Url;
        public string RegInfo;
        public string IdExternalSys;
        public SqlInt32 IdCountry;
        public SqlInt32 IdState;
        public SqlByte Archived;
        public SqlInt32 IdArea;
        public SqlInt32 IdMPK;
    }

    public class BaseJORead : BaseJO
    {
        public bool ReadRecord(int id)
        {
            // IdOwner is set from the argument before the query, so it holds the requested id even
            // when no row is found.
            this.IdOwner = (SqlInt32)id;
            SqlStmt sqlQ = null;
            try
            {
                sqlQ = new SqlStmt(AGS.SqlConn);
                sqlQ.InitQuery();
                sqlQ.Append("SELECT nameL1, nameL2, c.Code, c.name, d.name, city, postCode, ");
                sqlQ.Append("       post, streetAddr, nip, regon, phone, fax, email, url, registerInfo, b.name, ");
                sqlQ.Append("       idOwnerParent, OwnerType, a.idCountry, a.idState, b.archived, a.idArea, idExternalSys, idMPK ");
                // The LEFT JOINs keep the owner row even when it has no stamp, country or region;
                // the missing columns then come back NULL and are read as "" or as SQL null.
                sqlQ.Append("  FROM Owners b LEFT JOIN OwnerStamp a ON b.idOwner = a.idOwner ");
                sqlQ.Append("  LEFT JOIN Countries c ON a.idCountry = c.idCountry ");
                sqlQ.Append("  LEFT JOIN Regions d ON a.idState = d.idState ");
                sqlQ.Append(" WHERE b.idOwner = @ownerID ");
                // The parameter is declared here without a value and is filled by SetValue at
                // position 0 after PrepareQuery.
                sqlQ.AddParameter("@ownerID", SqlDbType.Int);
                sqlQ.PrepareQuery();
                sqlQ.SetValue(0, id);
                sqlQ.Execute();
                // With no matching row, only IdOwner changes and the method still returns true, so
                // the result alone does not show whether the owner was found.
                if (sqlQ.Read())
                {
                    // Column indexes follow the order of the SELECT list, so inserting a column
                    // there shifts every index below it. Each text column is read with an
                    // empty-string fallback and then trimmed.
                    this.NameL1 = sqlQ.GetString(0, "").Trim();
                    this.NameL2 = sqlQ.GetString(1, "").Trim();
                    this.CountryCode = sqlQ.GetString(2, "").Trim();
                    this.Country = sqlQ.GetString(3, "").Trim();
                    this.State = sqlQ.GetString(4, "").Trim();
                    this.City = sqlQ.GetString(5, "").Trim();
                    this.PostCode = sqlQ.GetString(6, "").Trim();
                    this.Post = sqlQ.GetString(7, "").Trim();
                    this.Street = sqlQ.GetString(8, "").Trim();
                    this.Nip = sqlQ.GetString(9, "").Trim();
                    this.Regon = sqlQ.GetString(10, "").Trim();
                    this.Phone = sqlQ.GetString(11, "").Trim();
                    this.Fax = sqlQ.GetString(12, "").Trim();
                    this.Email = sqlQ.GetString(13, "").Trim();
                    this.Url = sqlQ.GetString(14, "").Trim();
                    // registerInfo is read as XML text, not as a plain string.
                    this.RegInfo = sqlQ.GetXmlString(15, "").Trim();
                    // Index 16 is b.name from Owners, the only name column qualified with that
                    // table; nameL1 and nameL2 at indexes 0 and 1 are unqualified.
                    this.Name = sqlQ.GetString(16, "").Trim();
                    this.IdOwnerParent = sqlQ.GetSqlInt32(17);
                    this.OwnerType = sqlQ.GetSqlInt16(18);
                    this.IdCountry = sqlQ.GetSqlInt32(19);
                    this.IdState = sqlQ.GetSqlInt32(20);
                    this.Archived = sqlQ.GetSqlByte(21);
                    this.IdArea = sqlQ.GetSqlInt32(22);
                    this.IdExternalSys = sqlQ.GetString(23, "").Trim();
                    this.IdMPK = sqlQ.GetSqlInt32(24);
                }
                sqlQ.Close();
            }
            catch (SqlException exc)
            {
                if (sqlQ != null) sqlQ.Close();
                Logs.Log(Logs.LogLevel.Error, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlQ != null)
                {
                    sqlQ.Close();
                }
            }
            return true;
        }
    }
}
